using System;

namespace Game.Network
{
    /// <summary>
    /// Bytes written at WriteIndex and read from the front; FormationBuffer moves the unread bytes
    /// to the start. The buffer grows when it is full.
    /// </summary>
    public class StreamBuffer
    {
        public byte[] mLstBuffer = new byte[64 * 1024];
        private int _readIndex;
        public int WriteIndex { get; private set; }

        /// <summary>
        /// Bytes written and not yet read.
        /// </summary>
        public int Size
        {
            get { return WriteIndex - _readIndex; }
        }

        public int GetLength()
        {
            return mLstBuffer.Length;
        }

        /// <summary>
        /// Counts bytes that were put into mLstBuffer at WriteIndex.
        /// </summary>
        public void Write(int count)
        {
            WriteIndex += count;
            if (WriteIndex == mLstBuffer.Length)
                Array.Resize(ref mLstBuffer, mLstBuffer.Length * 2);
        }

        public void Write(byte[] data, int length)
        {
            if (WriteIndex + length > mLstBuffer.Length)
                Array.Resize(ref mLstBuffer, Math.Max(mLstBuffer.Length * 2, WriteIndex + length));
            Array.Copy(data, 0, mLstBuffer, WriteIndex, length);
            Write(length);
        }

        public byte[] Read(int count)
        {
            byte[] bytes = new byte[count];
            Array.Copy(mLstBuffer, _readIndex, bytes, 0, count);
            _readIndex += count;
            return bytes;
        }

        public void FormationBuffer()
        {
            int size = Size;
            Array.Copy(mLstBuffer, _readIndex, mLstBuffer, 0, size);
            _readIndex = 0;
            WriteIndex = size;
        }

        /// <summary>
        /// The unread bytes.
        /// </summary>
        public byte[] GetBuffer()
        {
            byte[] bytes = new byte[Size];
            Array.Copy(mLstBuffer, _readIndex, bytes, 0, bytes.Length);
            return bytes;
        }

        public void Clear()
        {
            _readIndex = 0;
            WriteIndex = 0;
        }
    }
}
