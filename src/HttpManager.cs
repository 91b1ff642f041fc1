/*
 * Keeps HTTP connections keyed by an integer name and routes every packet they receive. A packet
 * whose message ID has a handler registered through AddEvent goes to that handler. Any other
 * packet is wrapped in a ByteBuffer and handed to the Lua HttpNetwork.DispatchMsg, with its ID
 * passed as a decimal string.
 */
using System.Collections.Generic;
using Game.Network;
using Net;
using LuaFramework;

/// <summary>
///重新设计的网络模块
/// </summary>
public class HttpManager : Singleton<HttpManager>
{
    /// <summary>
    /// One connection per integer name, and each has its receive and error callbacks pointed at
    /// this class.
    /// </summary>
    private Dictionary<int, BastHttpNetWork> _httpNetWork = new Dictionary<int, BastHttpNetWork>();
    /// <summary>
    /// At most one handler per message ID; AddEvent replaces an existing one.
    /// </summary>
    private Dictionary<uint, PacketHandle> _eventList = new Dictionary<uint, PacketHandle>();


    #region 创建一个网络连接
    /// <summary>
    /// 创建一个网络连接
    /// </summary>
    public void CreateSession(int name, string address)
    {
        // A repeated name is ignored, so the first address stays in use.
        if (_httpNetWork.ContainsKey(name)) return;
        _httpNetWork.Add(name, new BastHttpNetWork(address));
        _httpNetWork[name].mEventProcessor = EnvntReceive;
        _httpNetWork[name].mErrorMsg = ErrorMsg;
    }
    #endregion

    #region 发送message
    public void SendMsg(int name, ByteBuffer buffer, string msgid, string sessionid)
    {
        // Both IDs are parsed before the name check, so non-numeric or negative strings throw even
        // for an unknown name. A known name is needed to send; an unknown one drops the message
        // silently.
        uint mid = uint.Parse(msgid);
        uint sid = uint.Parse(sessionid);
        if (_httpNetWork.ContainsKey(name))
        {
            _httpNetWork[name].SendMsg(buffer, mid, sid);
        }
    }

    #endregion

    /// <summary>
    /// 接受数据
    /// </summary>
    public void EnvntReceive(Game.Network.Packet data)
    {
        if (data == null) return;
        // Registered handlers take precedence, and a message handled here never reaches Lua.
        if (_eventList.ContainsKey(data.messageHeader.mMsgID))
        {
            _eventList[data.messageHeader.mMsgID](data);
        }
        else
        {
            var by = new ByteBuffer(data.buf.GetBuffer());
            CallMethod("DispatchMsg", data.messageHeader.mMsgID.ToString(), by);
        }

    }
    #region 存储委托
    public void AddEvent(uint msgID, PacketHandle eventReceive)
    {
        // Removing first lets Add succeed when the ID already has a handler, so the newest
        // registration wins.
        if (_eventList.ContainsKey(msgID))
        {
            _eventList.Remove(msgID);
        }
        _eventList.Add(msgID, eventReceive);
    }

    public void ErrorMsg(string error)
    {

    }

    public void RemoveEvent(uint msgID)
    {
        if (_eventList.ContainsKey(msgID))
        {
            _eventList.Remove(msgID);
        }
    }
    #endregion

    public void Uninitialize()
    {
        // Shuts down every connection but leaves both dictionaries filled.
        foreach (var item in _httpNetWork)
        {
            if (item.Value != null)
                item.Value.Uninitialize();
        }
    }

    #region 方法调用
    public object[] CallMethod(string func, params object[] args)
    {
        return Util.CallMethod("HttpNetwork", func, args);
    }
    #endregion
}
