namespace LuaFramework
{
    /// <summary>
    /// Added last by StartUpCommand, after LuaManager: starts Lua.
    /// </summary>
    public class GameManager : Manager
    {
        void Awake()
        {
            DontDestroyOnLoad(gameObject);
            LuaManager luaManager = AppFacade.Instance.GetManager<LuaManager>(ManagerName.Lua);
            if (luaManager != null)
            {
                luaManager.InitStart();
            }
        }
    }
}
