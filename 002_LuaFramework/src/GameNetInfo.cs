/*
 * Message base class with empty virtual fill2c and fill2s hooks that take a ByteArray.
 */
using LuaInterface;

public class GameNetInfo : IECMessage {
    public GameNetInfo() {
    }

    public virtual void fill2c(ByteArray byteArray) {
    }

    public virtual void fill2s(ByteArray byteArray) {
    }
}
