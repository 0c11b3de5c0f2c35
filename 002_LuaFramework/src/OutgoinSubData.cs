/*
 * Base class with three empty virtual hooks, fill, fill2c and fill2s, each taking a ByteArray for
 * subclasses to override.
 */
using LuaInterface;

public class OutgoinSubData {
    public OutgoinSubData() {
    }

    public virtual void fill(ByteArray byteArray) {
    }

    public virtual void fill2c(ByteArray byteArray) {
    }

    public virtual void fill2s(ByteArray byteArray){
        
    }

}
