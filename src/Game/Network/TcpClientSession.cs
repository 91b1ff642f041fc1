/*
 * Runs one TCP client connection. Connect opens a socket to the configured IPv4 address and port,
 * and Send writes framed packets. Update, called repeatedly, polls the socket, appends the
 * available bytes to a receive buffer and splits them into header-plus-body messages that go to
 * mMessageDispatch. Status changes go through ChangeStatus, which reports connect, reconnect,
 * disconnect and error events to the optional NetEventBase under this session's name. Packets come
 * from and return to a locked pool, and a send or receive error closes the socket and moves the
 * session to REQUIRE_ERROR.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using NetworkCommon;

namespace Game.Network
{
    public class TcpClientSession : IClientSession
    {
        /// <summary>
        /// Invoked once per complete message from ProcessPacket; the packet it receives is not
        /// recycled by this class.
        /// </summary>
        public delegate void MESSAGEDISPATCH(Packet data);
        ///<summary>message 运行循环里分派触发</summary>
        public MESSAGEDISPATCH mMessageDispatch;

        /// <summary>
        /// Holds reusable packets; every access goes through lock(_packetPool), so pool and recycle
        /// calls from other threads do not interleave.
        /// </summary>
        readonly Stack<Packet> _packetPool = null;

        Socket _socket;
        private string _address;
        private int _iport;
        private SESSION_STATUS _status;
        private StreamBuffer _receiveBuff;
        /// <summary>
        /// Header of the message being assembled; it is kept between Receive calls while the body
        /// is still incomplete.
        /// </summary>
        private MessageHeader _messageHdeader = new MessageHeader();
        private int _socketBuffCount;

        private NetEventBase _eventBase;
        private int _name;
        

        public TcpClientSession(string address,int port,int name,NetEventBase eventBase = null)
        {
            _address = address;
            _iport = port;
            _packetPool = new Stack<Packet>();
            _status = SESSION_STATUS.NO_CONNECT;
            _receiveBuff = new StreamBuffer();
            _socketBuffCount = 0;
            _eventBase = eventBase;
            _name = name;
        }
        /// <summary>
        /// The finalizer only clears the buffers and the pool; it does not close the socket.
        /// </summary>
        ~TcpClientSession()
        {
            ClearCacheData();
        }

        public override SESSION_STATUS GetStatus()
        {
            return _status;
        }

        /// <summary>
        /// Events are raised before _status is overwritten, so CONNECT_SUCCESS sees the previous
        /// status: after ReConnect set RE_CONNECT it raises OnReConnect, otherwise OnConnect.
        /// Statuses other than the four handled here only update _status, and with no event base
        /// nothing is reported.
        /// </summary>
        protected override void ChangeStatus(SESSION_STATUS status)
        {
            if (_eventBase != null && status == SESSION_STATUS.CONNECT_SUCCESS)
            {
                if (_status == SESSION_STATUS.RE_CONNECT)
                {
                    _eventBase.OnReConnect(_name);
                }else
                {
                    _eventBase.OnConnect(_name);
                }
            }
            if (_eventBase != null)
            {
                switch (status)
                {
                    case SESSION_STATUS.CONNECT_EXIT: _eventBase.OnDisconnect(_name); break;
                    case SESSION_STATUS.CONNECT_FAILED_CONNECT_ERROR: _eventBase.OnConnectError(_name); break;
                    case SESSION_STATUS.CONNECT_FAILED_TIME_OUT: _eventBase.OnConnectTimeOut(_name); break;

                }
            }
            _status = status;
        }

        /// <summary>
        /// Reports the kind of send or receive failure to the event base, if there is one.
        /// </summary>
        void ChangeRequireState(REQUIRE_RESULT state)
        {
            if (_eventBase != null)
            {

                _eventBase.OnRequireError(_name,state);
            }
        }

        public override void Connect()
        {
            try
            {

                // An already connected session is left as it is, so Connect does nothing until the
                // status changes.
                if (_status == SESSION_STATUS.CONNECT_SUCCESS) { return; }
                IPAddress addr = IPAddress.Parse(_address);
                IPEndPoint ip = new IPEndPoint(addr, _iport);

                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                if (_socket == null)
                {
                    throw new Exception("Socket create error");
                }
                // NoDelay turns off Nagle batching so small packets go out at once; the receive
                // buffer is 1048576 bytes, and ReceiveTimeout is 4 ms.
                _socket.NoDelay = true;
                _socket.ReceiveBufferSize = 1024 * 1024;
                _socket.ReceiveTimeout = 4;
                _socket.Connect(ip);

                  
                // Any exception sets CONNECT_FAILED_CONNECT_ERROR, which tells the event base.
                ChangeStatus(SESSION_STATUS.CONNECT_SUCCESS);

            }
            catch (Exception we)
            {
                UnityEngine.Debug.Log(we.Message);
                NetworkDebug.Debug.Log(LogerType.ERROR, we.Message);
                // The half-made socket is closed before the failure status is set.
                CloseConnect();
                ChangeStatus(SESSION_STATUS.CONNECT_FAILED_CONNECT_ERROR);
            }


        }

        public override void ReConnect()
        {
            try
            {
                // The old socket is closed, and status is set to RE_CONNECT so the later
                // CONNECT_SUCCESS raises OnReConnect instead of OnConnect.
                CloseConnect();
                ChangeStatus(SESSION_STATUS.RE_CONNECT);
                Connect();
            }
            catch (Exception e)
            {
                NetworkDebug.Debug.Log(LogerType.ERROR, e.StackTrace);
                // DisConnect here also raises OnDisconnect before the failure status is set.
                DisConnect();
                ChangeStatus(SESSION_STATUS.CONNECT_FAILED_CONNECT_ERROR);
            }
        }

        public override void DisConnect()
        {
            try
            {
                CloseConnect();
                ChangeStatus(SESSION_STATUS.CONNECT_EXIT);
            }
            catch (Exception e)
            {
                NetworkDebug.Debug.Log(LogerType.ERROR, e.StackTrace);
            }
        }

        void CloseConnect()
        {
            try
            {
                // Shutdown, for a socket that is connected, is followed by closing it and dropping
                // the reference; received bytes still buffered are discarded so a new connection
                // starts from a clean stream.
                if (_socket != null)
                {
                    if (_socket.Connected)
                        _socket.Shutdown(SocketShutdown.Both);
                    _socket.Close();
                    _socket = null;
                    _receiveBuff.Clear();
                }
            }
            catch (Exception e)
            {
                NetworkDebug.Debug.Log(LogerType.ERROR, e.StackTrace);
            }
        }


        /// <summary>
        /// Wraps the payload in a pooled packet with a filled header, then sends it.
        /// </summary>
        public void SendMsg(byte[] buffer,uint uMsgid, uint uSessionid)
        {
            var data = CreatPacketFromPool(buffer, uMsgid, uSessionid);
            Send(data);
        }

        public override void Send(Packet packet)
        {
            try
            {
                if (packet == null)
                {
                    return;
                }
                if (_socket == null)
                {
                    throw new Exception("The socket is null");
                }
                byte[] sendBytes = packet.ToBytes();
                if (sendBytes == null)
                {
                    throw new Exception("The the send buffer is null.");
                }
                _socket.Send(sendBytes);
                // Only a packet that was sent goes back to the pool; a packet whose send failed is
                // not recycled.
                Recycle(packet);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError(e.Message);
                NetworkDebug.Debug.Log(LogerType.ERROR, e.StackTrace);
                // A send failure tears down the socket, sets REQUIRE_ERROR and reports
                // REQUIRE_SEND_ERROR; later sends then fail on the null socket until Connect or
                // ReConnect creates a new one.
                CloseConnect();
                ChangeStatus(SESSION_STATUS.REQUIRE_ERROR);
                ChangeRequireState(REQUIRE_RESULT.REQUIRE_SEND_ERROR);
            }

        }
        /// <summary>
        /// A zero-timeout Poll is true when data is waiting and also when the peer has closed, so
        /// Receive checks Available as well.
        /// </summary>
        bool CanReceive()
        {
            //检查Socket的状态
            return _socket.Poll(0,SelectMode.SelectRead);
        }

        public bool IsConnected()
        {
            try
            {
                // A socket that is readable with no bytes available means the peer closed, which
                // counts as disconnected; a null or closed socket throws, and that also gives
                // false.
                return !(_socket.Poll(1, SelectMode.SelectRead) && _socket.Available == 0);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 接收
        /// </summary>
        public override void Receive()
        {
            try
            {
                if ((_socket == null)||(!CanReceive()))
                {
                    return;
                }
                // A readable socket with no bytes, as after the peer closes, returns here without
                // reading.
                _socketBuffCount = _socket.Available;
                if (_socketBuffCount <= 0)
                {
                    return;
                }

                // Reads at most the free space between WriteIndex and the end of the buffer, then
                // passes the count actually read to Write before parsing.
                _socketBuffCount = _socket.Receive(_receiveBuff.mLstBuffer, _receiveBuff.WriteIndex, _receiveBuff.GetLength() - _receiveBuff.WriteIndex, SocketFlags.None);
                _receiveBuff.Write(_socketBuffCount);
                ProcessPacket();

            }
            catch (Exception e)
            {
                CloseConnect();
                ChangeStatus(SESSION_STATUS.REQUIRE_ERROR);
                ChangeRequireState(REQUIRE_RESULT.REQUIRE_RECEIVE_ERROR);
                NetworkDebug.Debug.Log(LogerType.ERROR,e.Message);
                UnityEngine.Debug.LogError(e.Message);
            }
        }
        /// <summary>
        /// Called from the owner's loop; Receive already catches its own errors, so this catch
        /// handles only what escapes it.
        /// </summary>
        public override void Update()
        {
            try
            {
                Receive();
                //receive packet
            }
            catch (Exception e)
            {
                CloseConnect();
                ChangeStatus(SESSION_STATUS.REQUIRE_ERROR);
                ChangeRequireState(REQUIRE_RESULT.REQUIRE_RECEIVE_ERROR);
                NetworkDebug.Debug.Log(LogerType.ERROR, e.Message);
            }
        }

        /// <summary>
        /// Returns true when the buffer holds a whole body for the current header. A header is
        /// decoded only once per message; if the body is short, the decoded header stays in
        /// _messageHdeader and the next call checks only the body length. Example: with mPacketLen
        /// 20 and 12 body bytes buffered it returns false, and once 8 more bytes arrive it returns
        /// true without rereading a header.
        /// </summary>
        bool RcvCompleteMsg()
        {
            if (_messageHdeader.IsInitHeader)
            {
                if (_receiveBuff.Size < _messageHdeader.mPacketLen)
                {
                    return false;
                }
                return true;
            }
            if (_receiveBuff.Size < MessageHeader.Size)
            {
                return false;
            }
            byte[] mBuf = _receiveBuff.Read(MessageHeader.Size);
            _messageHdeader.BytesToMsgHeader(mBuf);
            if (_receiveBuff.Size < _messageHdeader.mPacketLen)
            {
                return false;
            }
            return true;
        }



        void ProcessPacket()
        {
            try
            {
                // Loops so that one Receive can dispatch several messages that arrived together; a
                // partial message stops the loop to wait for more bytes.
                while (_receiveBuff.Size > 0)
                {
                    if (RcvCompleteMsg() == false)
                    {
                        break;
                    }
                    // A zero-length body is logged and skipped, and parsing goes on with the next
                    // header.
                    if (_messageHdeader.mPacketLen == 0)
                    {
                        NetworkDebug.Debug.Log(LogerType.ERROR, "FMsgHeader.mPacketLen == 0  " + _messageHdeader.ToString());
                        _messageHdeader.Clear();
                        _receiveBuff.FormationBuffer();
                        continue;
                    }

                    //decode
                    Packet packet = CreatPacketFromPool();
                    packet.messageHeader.CopyTo(_messageHdeader);
                    // Exactly mPacketLen bytes are taken as the body, which leaves any following
                    // message in the buffer.
                    byte[] readBuffer = _receiveBuff.Read((int)_messageHdeader.mPacketLen);
                    packet.buf.Write(readBuffer, (int)_messageHdeader.mPacketLen);
                    //dispatch
                    if (mMessageDispatch != null)
                    {
                        mMessageDispatch(packet);
                    }

                    // Clearing the header makes the next pass of the loop decode a fresh one.
                    _messageHdeader.Clear();
                    _receiveBuff.FormationBuffer();
                }

            }
            catch (Exception e)
            {
                // A parse or dispatch error, including one thrown by the handler, closes the
                // connection the same way a receive error does.
                UnityEngine.Debug.LogError(e.Message);
                CloseConnect();
                ChangeStatus(SESSION_STATUS.REQUIRE_ERROR);
                ChangeRequireState(REQUIRE_RESULT.REQUIRE_RECEIVE_ERROR);
                NetworkDebug.Debug.Log(LogerType.ERROR, e.StackTrace);

            }
        }
        public uint Ping
        {
            set;
            get;
        }

        public void Destory()
        {
            ClearCacheData();
        }

        /// <summary>
        /// Empties the receive state and the pool; the socket and status are left untouched.
        /// </summary>
        public void ClearCacheData()
        {
            _receiveBuff.Clear();
            _messageHdeader.Clear();
            _packetPool.Clear();
            _socketBuffCount = 0;
        }

        public uint SetHeadType()
        {
            uint head = (uint)UnityEngine.Random.Range(1, 15);
            // Random.Range with ints excludes its upper bound, so the low bits are 1 to 14 and the
            // result is 17 to 30; for example, 3 | 0x10 gives 19.
            return head |= 0x10;
        }

        internal Packet CreatPacketFromPool(byte[] buffer, uint uMsgid, uint uSessionid)
        {
            Packet packet = null;
            lock (_packetPool)
            {
                if (_packetPool.Count > 0)
                {
                    packet = _packetPool.Pop();
                }
                else
                {
                    packet = new Packet();
                }
            }
            // The payload is appended to the pooled packet's buffer, which Recycle has cleared,
            // and mPacketLen is set to the body size.
            packet.buf.Write(buffer, buffer.Length);
            packet.messageHeader.mMsgID = uMsgid;
            packet.messageHeader.mType = SetHeadType();
            packet.messageHeader.mPacketLen = (uint)packet.buf.Size;
            packet.messageHeader.mAccountID = uSessionid;
            return packet;
        }

        internal Packet CreatPacketFromPool()
        {
            Packet packet = null;
            lock (_packetPool)
            {
                if (_packetPool.Count > 0)
                {
                    packet = _packetPool.Pop();
                }
                else
                {
                    packet = new Packet();
                }
            }
            return packet;
        }

        public void Recycle(Packet packet)
        {
            if (packet == null) { return; }
            // Clearing before the push means a reused packet starts with an empty buffer and
            // header.
            packet.buf.Clear();
            packet.messageHeader.Clear();
            lock (_packetPool)
            {
                _packetPool.Push(packet);
            }
        }
    }
}
