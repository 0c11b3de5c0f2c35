namespace LuaFramework
{
    /// <summary>
    /// One received packet handed to Lua (SocketCommand: Network.OnSocket(cmd, buffer)).
    /// </summary>
    public class ByteBuffer
    {
        private readonly byte[] m_data;

        public ByteBuffer(byte[] data)
        {
            m_data = data ?? new byte[0];
        }

        public int Length
        {
            get { return m_data.Length; }
        }

        public byte[] ToBytes()
        {
            return (byte[])m_data.Clone();
        }
    }
}
