/*
 * Base class with empty virtual fill2c and fill2s hooks that take a ByteArray.
 */
using LuaInterface;

public class IncommingSubData {
    public IncommingSubData() {
    }

    public virtual void fill2c(ByteArray byteArray) {
    }

    public virtual void fill2s(ByteArray byteArray) {
    }
}
