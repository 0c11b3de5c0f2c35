/*
 * A Manager subclass in LuaFramework with no members of its own.
 */
namespace LuaFramework
{
    public class ObjectPoolManager : Manager
    {
    }
}
