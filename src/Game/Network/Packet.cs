/*
 * Lays out the network frame. MessageHeader turns its four uint32 fields into 16 bytes at offsets
 * 0, 4, 8 and 12 and reads them back. Packet puts that header in front of its buffer's unread
 * bytes to form one frame.
 */
using System;

namespace Game.Network
{
    public delegate void PacketHandle(Packet data);

    /// <summary>
    /// The 16-byte header: four little-endian uint32, type, message id, body length, account id.
    /// </summary>
    public class MessageHeader
    {
        public const int Size = 16;
        public uint mType;
        public uint mMsgID;
        public uint mPacketLen;
        public uint mAccountID;
        public bool IsInitHeader { get; private set; }

        /// <summary>
        /// Needs at least 16 bytes. Once this has run, IsInitHeader is true.
        /// </summary>
        public void BytesToMsgHeader(byte[] bytes)
        {
            mType = BitConverter.ToUInt32(bytes, 0);
            mMsgID = BitConverter.ToUInt32(bytes, 4);
            mPacketLen = BitConverter.ToUInt32(bytes, 8);
            mAccountID = BitConverter.ToUInt32(bytes, 12);
            IsInitHeader = true;
        }

        public byte[] ToBytes()
        {
            byte[] bytes = new byte[Size];
            // BitConverter uses the machine's byte order.
            BitConverter.GetBytes(mType).CopyTo(bytes, 0);
            BitConverter.GetBytes(mMsgID).CopyTo(bytes, 4);
            BitConverter.GetBytes(mPacketLen).CopyTo(bytes, 8);
            BitConverter.GetBytes(mAccountID).CopyTo(bytes, 12);
            return bytes;
        }

        /// <summary>
        /// Copies the other header's fields into this one.
        /// </summary>
        public void CopyTo(MessageHeader other)
        {
            mType = other.mType;
            mMsgID = other.mMsgID;
            mPacketLen = other.mPacketLen;
            mAccountID = other.mAccountID;
            // The initialized flag is copied too, so this header counts as read exactly when the
            // other one does.
            IsInitHeader = other.IsInitHeader;
        }

        public void Clear()
        {
            mType = mMsgID = mPacketLen = mAccountID = 0;
            // After Clear the header counts as not read again.
            IsInitHeader = false;
        }

        public override string ToString()
        {
            return string.Format("type:{0} msg:{1} len:{2} account:{3}", mType, mMsgID, mPacketLen, mAccountID);
        }
    }

    /// <summary>
    /// A header and its body.
    /// </summary>
    public class Packet
    {
        public MessageHeader messageHeader = new MessageHeader();
        public StreamBuffer buf = new StreamBuffer();

        /// <summary>
        /// The header is written as it stands. mPacketLen is not set from the body here, so callers
        /// set it. For example, a 10-byte body gives 26 bytes, with the body at offset 16.
        /// </summary>
        public byte[] ToBytes()
        {
            // Only the buffer's unread bytes become the body.
            byte[] body = buf.GetBuffer();
            byte[] bytes = new byte[MessageHeader.Size + body.Length];
            messageHeader.ToBytes().CopyTo(bytes, 0);
            body.CopyTo(bytes, MessageHeader.Size);
            return bytes;
        }
    }
}
