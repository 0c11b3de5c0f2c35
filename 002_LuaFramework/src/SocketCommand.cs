/*
 * Unpacks a dispatched socket message, a KeyValuePair of command id and ByteBuffer, and passes
 * both to Util.CallMethod("Network", "OnSocket"); null bodies are ignored.
 */
using LuaFramework;
using System.Collections.Generic;

public class SocketCommand : ControllerCommand
{
    public override void Execute(IMessage message)
    {
        object data = message.Body;
        if (data == null) return;
        KeyValuePair<int, ByteBuffer> buffer = (KeyValuePair<int, ByteBuffer>)data;
        int cmd = buffer.Key;
        Util.CallMethod("Network", "OnSocket", cmd, buffer.Value);
    }
}
