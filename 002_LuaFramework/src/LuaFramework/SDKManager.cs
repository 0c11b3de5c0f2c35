/*
 * Declares the SDK manager as a Manager that adds no members.
 */
namespace LuaFramework
{
    public class SDKManager : Manager
    {
    }
}
