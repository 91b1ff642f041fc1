namespace LuaFramework
{
    /// <summary>
    /// A message body passed between C# and Lua.
    /// </summary>
    public class ByteBuffer
    {
        private readonly byte[] _bytes;

        public ByteBuffer(byte[] data)
        {
            _bytes = data ?? new byte[0];
        }

        public byte[] ToBytes()
        {
            return (byte[])_bytes.Clone();
        }
    }
}
