/*
 * Adds nothing beyond Manager; only the type itself is declared here.
 */
namespace LuaFramework
{
    public class ThreadManager : Manager
    {
    }
}
