/*
 * Keeps TCP sessions keyed by an integer name and ticks those added by Connect once a frame.
 * Received packets go either to a C# handler registered for the message id or to the Lua function
 * DispatchMsg. Sessions report connection events through GameNetworkEvent.
 */
using System;
using System.Collections.Generic;
using Game.Network;
using LuaFramework;

/// <summary>
/// TCP网络管理
/// </summary>
public class TcpNetWorkManager : MonoSingleton<TcpNetWorkManager>
{
    /// <summary>
    /// 分发消息到Lua的方法名
    /// </summary>
    public const string CALLLUADISPATCHMSG = "DispatchMsg";
    /// <summary>
    /// DisConnect leaves the key with a null value, which CreateSession may fill again.
    /// </summary>
    private Dictionary<int, TcpClientSession> _tcpClient = new Dictionary<int, TcpClientSession>();  // 参数1:Session的定义名;参数2:Session
    private Dictionary<uint, PacketHandle> _eventList = new Dictionary<uint, PacketHandle>();  // 参数1:消息码(可以用协议名MD5后的uint部分)   参数2:消息委托     C#接收到消息时方便注册C#的委托(如：视频播放结束的事件)
    /// <summary>
    /// Filled by Connect and emptied by DisConnect; Update ticks only these.
    /// </summary>
    private List<TcpClientSession> _tcpClients = new List<TcpClientSession>();     // 需要update的TcpCient

    public delegate void PacketHandle(byte[] packetdata);

    public TcpNetWorkManager()
    {
    }


    /// <summary>
    /// 创建Session
    /// </summary>
    /// <param name="name"><Session定义名/param>
    /// <param name="address">IP地址</param>
    /// <param name="port">端口</param>
    /// <returns></returns>
    public bool CreateSession(int name, string address, int port)
    {
        // Refuses only when the session under this name is connected. A missing, null or
        // unconnected one is replaced without DisConnect being called on it.
        if( _tcpClient.ContainsKey(name) && _tcpClient[name] !=  null && _tcpClient[name].GetStatus() == SESSION_STATUS.CONNECT_SUCCESS)    // 定义名已经存在，且Session有效（指针不为空）
        {
            return false;
        }

        // 创建新的Session
        _tcpClient[name] = new TcpClientSession(address, port,name,new GameNetworkEvent());
        // Received packets of the new session flow into DispatchMessage.
        _tcpClient[name].mMessageDispatch = DispatchMessage;
        return true;
    }

    /// <summary>
    /// 链接某个Session
    /// </summary>
    /// <param name="name"></param>
    public void Connect(int name)
    {
        if(!_tcpClient.ContainsKey(name))
        {
            return;
        }
        if(_tcpClient[name] == null)
        {
            return;
        }
        _tcpClient[name].Connect();
        // A session connected again is updated once a frame, and DisConnect drops it for good.
        if (!_tcpClients.Contains(_tcpClient[name]))
            _tcpClients.Add(_tcpClient[name]);
    }

    /// <summary>
    /// 断开某个Session
    /// </summary>
    /// <param name="name"></param>
    public void DisConnect(int define)
    {
        if (!_tcpClient.ContainsKey(define))
        {
            return;
        }
        if (_tcpClient[define] == null)
        {
            return;
        }
        // Taken off the update list and then nulled, so later Connect and SendMsg calls for this
        // name do nothing.
        _tcpClients.Remove(_tcpClient[define]);
        _tcpClient[define].DisConnect();
        _tcpClient[define] = null;
    }

    /// <summary>
    /// 发送消息
    /// </summary>
    /// <param name="msgId"></param>
    /// <param name="msg"></param>
    public void SendMsg(int define, ByteBuffer buffer, string msgid,string sessionid)
    {
        if (!_tcpClient.ContainsKey(define))
        {
            return;
        }
        if (_tcpClient[define] == null)
        {
            return;
        }
        // Both ids arrive as decimal strings; UInt32.Parse throws on text that is not a number in
        // the uint range.
        UInt32 msgID = UInt32.Parse(msgid);
        UInt32 sessionID = UInt32.Parse(sessionid);

        _tcpClient[define].SendMsg(buffer.ToBytes(),msgID,sessionID);
    }

   
    /// <summary>
    /// 添加接受消息事件
    /// </summary>
    /// <param name="msgID"></param>
    /// <param name="PacketHandle"></param>
    public void AddEvent(uint msgID, PacketHandle eventReceive)
    {
        // One handler per id: a new registration replaces the old one.
        if (_eventList.ContainsKey(msgID))
        {
            _eventList.Remove(msgID);
        }

        _eventList.Add(msgID, eventReceive);
    }
 


    public void RemoveEvent(uint msgID)
    {
        if (_eventList.ContainsKey(msgID))
        {
            _eventList.Remove(msgID);
        }
    }

    /// <summary>
    /// 分发消息
    /// </summary>
    /// <param name="data"></param>
    public void DispatchMessage(Packet data)
    {
        // A registered C# handler wins and receives the raw bytes; otherwise Lua gets the id as a
        // string plus a ByteBuffer over the same bytes.
        if (_eventList.ContainsKey(data.messageHeader.mMsgID))
        {
            _eventList[data.messageHeader.mMsgID](data.buf.GetBuffer());
        }
        else
        {
            ByteBuffer buffer = new ByteBuffer(data.buf.GetBuffer());
            CallMethod(CALLLUADISPATCHMSG, data.messageHeader.mMsgID.ToString(), buffer);
        }       
    }

    public void Update()
    {
        for (int i =0; i < _tcpClients.Count;++i )
        {
            if(_tcpClients[i] != null)
            {
                _tcpClients[i].Update();
            }
        }
    }
    #region LuaCall
    public object[] CallMethod(string func, params object[] args)
    {
        // Every Lua call from this class, including the one from GameNetworkEvent, goes through
        // the fixed name TcpNetwork.
        return Util.CallMethod("TcpNetwork", func, args);
    }
    #endregion
}
