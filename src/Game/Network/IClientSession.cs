/*
 * Declares the session contract for game-server connections. SESSION_STATUS lists connection
 * states, and REQUIRE_RESULT tells whether a request failed on sending or on receiving.
 * NetEventBase gives a no-op virtual for each connection event, so listeners override only the
 * ones they need.
 */
namespace Game.Network
{
    public enum SESSION_STATUS
    {
        NO_CONNECT,
        CONNECT_SUCCESS,
        RE_CONNECT,
        CONNECT_EXIT,
        CONNECT_FAILED_CONNECT_ERROR,
        CONNECT_FAILED_TIME_OUT,
        REQUIRE_ERROR,
    }

    public enum REQUIRE_RESULT
    {
        /// <summary>
        /// The values start at 1, so 0 matches no named result.
        /// </summary>
        REQUIRE_SEND_ERROR = 1,
        REQUIRE_RECEIVE_ERROR = 2,
    }

    /// <summary>
    /// A connection to a game server.
    /// </summary>
    public abstract class IClientSession
    {
        public abstract SESSION_STATUS GetStatus();
        /// <summary>
        /// Protected, so only a session can move itself to another status.
        /// </summary>
        protected abstract void ChangeStatus(SESSION_STATUS status);
        public abstract void Connect();
        public abstract void ReConnect();
        public abstract void DisConnect();
        public abstract void Send(Packet packet);
        public abstract void Receive();
        public abstract void Update();
    }

    /// <summary>
    /// What a session tells about its connection; name is the session's name.
    /// </summary>
    public abstract class NetEventBase
    {
        /// <summary>
        /// name is an int that identifies the session.
        /// </summary>
        public virtual void OnConnect(int name) { }
        public virtual void OnReConnect(int name) { }
        public virtual void OnDisconnect(int name) { }
        public virtual void OnConnectError(int name) { }
        public virtual void OnConnectTimeOut(int name) { }
        public virtual void OnRequireError(int name, REQUIRE_RESULT state) { }
    }
}
