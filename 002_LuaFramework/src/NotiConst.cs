/// <summary>
/// Notification names. START_UP is mapped to StartUpCommand in AppFacade.InitFramework and dropped
/// after its one send.
/// </summary>
public class NotiConst
{

    /// <summary>
    /// 启动管理框架
    /// </summary>
    public const string START_UP = "StartUp";
    /// <summary>
    /// 分发Socket消息
    /// </summary>
    public const string DISPATCH_MESSAGE = "DispatchMessage";

    public const string UPDATE_MESSAGE = "UpdateMessage";
    /// <summary>
    /// 解压
    /// </summary>
    public const string UPDATE_EXTRACT = "UpdateExtract";
    /// <summary>
    /// 下载
    /// </summary>
    public const string UPDATE_DOWNLOAD = "UpdateDownload";
    /// <summary>
    /// 进度条
    /// </summary>
    public const string UPDATE_PROGRESS = "UpdateProgress";
    /// <summary>
    /// 进度条数字
    /// </summary>
    public const string UPDATE_PROGRESS_NUM = "UpdateProgressnum";

}
