/*
 * Holds a protocol number and an empty virtual fill2c hook that takes a ByteArray.
 */
using LuaInterface;

public class IncommingBase
{
    public int protocol;

    public IncommingBase()
    {
    }

    public virtual void fill2c(ByteArray byteArray)
    {
    }
}
