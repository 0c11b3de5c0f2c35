using LuaFramework;
using UnityEngine;


public class StartUpCommand : ControllerCommand
{

    public StartUpCommand()
    {
    }

    public override void Execute(IMessage message)
    {
        // Startup stops here if the environment check fails.
        if (!Util.CheckEnvironment()) return;
        // A scene object named GameManager is required; the components below are attached to it.
        GameObject view = GameObject.Find("GameManager");
        if (view != null)
        {
            var appview = view.AddComponent<AppView>();
            // Also a GameManager object, add TimerManager and CoroutineManager and GameNetManager as components
            view.AddComponent<TimerManager>();
            view.AddComponent<CoroutineManager>();
            view.AddComponent<GameNetManager>();
        }
        // add AppFacade.AddManager() mean add all kinds of Manager in gamemanger obj to AppFacade
        // namely call gameManger dont need getComponent methold but call AppFacade.GetManager
        AppFacade.Instance.AddManager<SDKManager>(ManagerName.Sdk);
        // Each manager goes in under its ManagerName key. Other code gets it back through
        // AppFacade.GetManager with the same string.
        AppFacade.Instance.AddManager<LuaManager>(ManagerName.Lua);
        AppFacade.Instance.AddManager<SoundManager>(ManagerName.Sound);
        AppFacade.Instance.AddManager<ThreadManager>(ManagerName.Thread);
        AppFacade.Instance.AddManager<ObjectPoolManager>(ManagerName.ObjectPool);
        AppFacade.Instance.AddManager<GameManager>(ManagerName.Game);
    }
}
