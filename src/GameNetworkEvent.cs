/*
 * Relays each connection event from the network layer to TcpNetWorkManager.CallMethod under the
 * event's own method name, passing the session's integer name.
 */
using DG.Tweening;
using Game.Network;

public class GameNetworkEvent : NetEventBase
{
    public GameNetworkEvent()
    {
    }

    public override void OnConnect(int name)
    {
        MonoSingleton<TcpNetWorkManager>.Instance.CallMethod("OnConnect",name);
    }

    public override void OnReConnect(int name)
    {
        MonoSingleton<TcpNetWorkManager>.Instance.CallMethod("OnReConnect", name);
    }

    public override void OnDisconnect(int name)
    {
        MonoSingleton<TcpNetWorkManager>.Instance.CallMethod("OnDisconnect", name);
    }

    public override void OnConnectError(int name)
    {
        MonoSingleton<TcpNetWorkManager>.Instance.CallMethod("OnConnectError", name);
    }

    public override void OnConnectTimeOut(int name)
    {
        MonoSingleton<TcpNetWorkManager>.Instance.CallMethod("OnConnectTimeOut", name);
    }

    public override void OnRequireError(int name,REQUIRE_RESULT state)
    {
        // The result enum is cast to int, so the handler receives a plain number after the session
        // name.
        MonoSingleton<TcpNetWorkManager>.Instance.CallMethod("OnRequireError", name, (int)state);

    }

   
}
