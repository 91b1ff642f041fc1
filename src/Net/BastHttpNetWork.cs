/*
 * Sends each message to one HTTP address and polls for the replies. The constructor registers
 * Update with the Scheduler, and SendMsg starts a POST of a framed packet. On each Update,
 * finished requests are removed and disposed, and each one goes either to mErrorMsg or, parsed, to
 * mEventProcessor. Uninitialize stops the polling and disposes any request still pending.
 */
using System.Collections.Generic;
using Assets.Common;
using Game.Network;
using LuaFramework;
using UnityEngine;

namespace Net
{
    /// <summary>
    /// Posts framed packets to an HTTP address; each response is a packet handed to mEventProcessor,
    /// and a failed request's error goes to mErrorMsg. Replies are checked on the scheduler's update.
    /// </summary>
    public class BastHttpNetWork
    {
        public delegate void EventProcessor(Packet data);
        public delegate void ErrorMsg(string error);
        public EventProcessor mEventProcessor;
        public ErrorMsg mErrorMsg;
        private readonly string _address;
        private readonly List<WWW> _requests = new List<WWW>();

        public BastHttpNetWork(string address)
        {
            _address = address;
            // Replies are noticed only while this updator stays registered.
            Scheduler.Instance.AddUpdator(Update);
        }

        public void SendMsg(ByteBuffer buffer, uint msgId, uint sessionId)
        {
            Packet packet = new Packet();
            byte[] body = buffer.ToBytes();
            packet.buf.Write(body, body.Length);
            packet.messageHeader.mMsgID = msgId;
            // The length matches the body; mType is left at 0.
            packet.messageHeader.mPacketLen = (uint)body.Length;
            packet.messageHeader.mAccountID = sessionId;
            // Giving WWW a body makes it a POST; the request starts here and is tracked until
            // Update sees it done.
            _requests.Add(new WWW(_address, packet.ToBytes()));
        }

        private void Update()
        {
            // Loops over a copy, so removing items, or a callback sending more, does not break the
            // loop.
            foreach (var www in _requests.ToArray())
            {
                if (!www.isDone)
                    continue;
                _requests.Remove(www);
                if (!string.IsNullOrEmpty(www.error))
                {
                    if (mErrorMsg != null)
                        mErrorMsg(www.error);
                }
                else if (mEventProcessor != null)
                {
                    // ToPacket returns null for a reply shorter than 16 bytes, so the handler can
                    // get null.
                    mEventProcessor(ToPacket(www.bytes));
                }
                www.Dispose();
            }
        }

        private static Packet ToPacket(byte[] bytes)
        {
            if (bytes.Length < MessageHeader.Size)
                return null;
            Packet packet = new Packet();
            byte[] header = new byte[MessageHeader.Size];
            System.Array.Copy(bytes, header, header.Length);
            packet.messageHeader.BytesToMsgHeader(header);
            // The body is capped at the bytes that arrived: a header that claims 100 with only 40
            // body bytes gives 40.
            int length = System.Math.Min((int)packet.messageHeader.mPacketLen, bytes.Length - MessageHeader.Size);
            byte[] body = new byte[length];
            System.Array.Copy(bytes, MessageHeader.Size, body, 0, length);
            packet.buf.Write(body, length);
            return packet;
        }

        public void Uninitialize()
        {
            // Unregistered first, so no Update runs while the list is cleared.
            Scheduler.Instance.RemoveUpdator(Update);
            foreach (var www in _requests)
                www.Dispose();
            _requests.Clear();
        }
    }
}
