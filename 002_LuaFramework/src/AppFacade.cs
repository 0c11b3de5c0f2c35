/*
 * Lazily created singleton facade. InitFramework runs the base setup first, then maps START_UP to
 * StartUpCommand and DISPATCH_MESSAGE to SocketCommand. StartUp sends START_UP with no body and
 * then passes START_UP to RemoveMultiCommand.
 */
using LuaFramework;
using UnityEngine;
public class AppFacade : Facade
{
    private static AppFacade _instance;    //单例
    public static AppFacade Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AppFacade();
            }
            return _instance;
        }
    }
    /// <summary>
    /// 初始化方法
    /// </summary>
    protected override void InitFramework()
    {
        base.InitFramework();

        RegisterCommand(NotiConst.START_UP, typeof(StartUpCommand));
        RegisterCommand(NotiConst.DISPATCH_MESSAGE, typeof(SocketCommand));
    }
    /// <summary>
    /// 启动命令
    /// </summary>
    public void StartUp()
    {
        SendMessageCommand(NotiConst.START_UP, null);
        RemoveMultiCommand(NotiConst.START_UP);
    }
}
