/*
 * Holds a protocol number and an empty virtual fill2s hook that takes a ByteArray.
 */
using LuaInterface;

public class OutgoingBase
{
    public int protocol;

    public OutgoingBase()
    {
    }

    public virtual void fill2s(ByteArray byteArray)
    {
    }
}
