using LuaInterface;

/// <summary>
/// msg stays null until assigned.
/// </summary>
public class TipsHandler : IECMessage {
    public string msg;
}
