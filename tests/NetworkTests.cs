/*
 * Runs the TCP and HTTP clients against real loopback servers. Each test sends framed messages and
 * feeds frames back, then checks which ones go to C# handlers added with AddEvent and which reach
 * the Lua modules that the Helpers script reads. Every frame is a 16-byte MessageHeader followed
 * by the body whose length the header carries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Game.Network;
using LuaFramework;
using Net;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class NetworkTests
    {
        /// <summary>
        /// For example, id 2001, account 77 and body {1} give 16 header bytes and one body byte.
        /// </summary>
        static byte[] Frame(uint msgId, uint account, byte[] body)
        {
            var header = new MessageHeader { mMsgID = msgId, mAccountID = account, mPacketLen = (uint)body.Length };
            return header.ToBytes().Concat(body).ToArray();
        }

        static byte[] Read(Socket s, int count)
        {
            var data = new byte[count];
            // Receive may return fewer bytes than asked for, so it loops, blocking, until count
            // bytes are in.
            for (int read = 0; read < count;)
                read += s.Receive(data, read, count - read, SocketFlags.None);
            return data;
        }

        static object[] Last(string module) { return LuaManager.Instance.CallFunction("Last", module); }

        static TcpNetWorkManager Tcp { get { return MonoSingleton<TcpNetWorkManager>.Instance; } }

        static TcpListener Listen(out int port)
        {
            // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            return listener;
        }

        static void StartWithLua()
        {
            World.Start();
            World.RunLua("Helpers.lua", LuaTests.Helpers);
        }

        [Fact]
        public void TcpSessionSendsFramedMessagesAndDispatchesWhatComesBack()
        {
            StartWithLua();
            int port;
            var listener = Listen(out port);
            var handled = new List<byte[]>();
            Tcp.AddEvent(2001, data => handled.Add(data));

            Assert.True(Tcp.CreateSession(1, "127.0.0.1", port));
            Tcp.Connect(1);
            Socket server = listener.AcceptSocket();
            Assert.Equal(new object[] { "OnConnect", 1L }, Last("TcpNetwork"));

            // The id and account are passed as decimal strings. The header carries id 1001, length
            // 3 and account 77, with 0x10 in mType's high nibble.
            Tcp.SendMsg(1, new ByteBuffer(new byte[] { 5, 6, 7 }), "1001", "77");
            var header = new MessageHeader();
            header.BytesToMsgHeader(Read(server, 16));
            Assert.Equal(new uint[] { 1001, 3, 77 }, new[] { header.mMsgID, header.mPacketLen, header.mAccountID });
            Assert.Equal(0x10u, header.mType & 0xF0);
            Assert.Equal(new byte[] { 5, 6, 7 }, Read(server, 3));

            // The server sends two whole frames and then the first 10 bytes of a third, fewer than
            // its header, with the rest later. The client must join the parts: the 2001 handler
            // sees {1} and {9,9,9,9}, while 2002, which has no C# handler, goes to Lua with its id
            // as a string.
            byte[] two = Frame(2001, 77, new byte[] { 1 }).Concat(Frame(2002, 77, new byte[] { 2, 3 })).ToArray();
            byte[] split = Frame(2001, 77, new byte[] { 9, 9, 9, 9 });
            server.Send(two.Concat(split.Take(10)).ToArray());
            EngineHost.Frames(3);
            server.Send(split.Skip(10).ToArray());
            EngineHost.Frames(3);

            Assert.Equal(new[] { new byte[] { 1 }, new byte[] { 9, 9, 9, 9 } }, handled);
            object[] last = Last("TcpNetwork");
            Assert.Equal("2002", last[1]);
            Assert.Equal(new byte[] { 2, 3 }, ((ByteBuffer)last[2]).ToBytes());

            Tcp.DisConnect(1);
            Assert.Equal(new object[] { "OnDisconnect", 1L }, Last("TcpNetwork"));
            listener.Stop();
        }

        [Fact]
        public void TcpRulesZeroBodyRecreatedSessionReplacedHandlerAndBadIds()
        {
            StartWithLua();
            int port;
            var listener = Listen(out port);
            var first = new List<byte[]>();
            var second = new List<byte[]>();
            Tcp.AddEvent(2001, data => first.Add(data));
            // A second handler for the same id replaces the first, which then receives nothing.
            Tcp.AddEvent(2001, data => second.Add(data));

            Tcp.CreateSession(2, "127.0.0.1", port);
            Tcp.Connect(2);
            // The first connection is closed and disconnected so that the test can show the same
            // session id can be created again.
            listener.AcceptSocket().Close();
            Tcp.DisConnect(2);
            Assert.True(Tcp.CreateSession(2, "127.0.0.1", port));
            Tcp.Connect(2);
            Socket server = listener.AcceptSocket();
            // A zero-length frame must not disturb the parsing of the frame right after it.
            server.Send(Frame(2002, 1, new byte[0]).Concat(Frame(2001, 1, new byte[] { 4 })).ToArray());
            EngineHost.Frames(3);

            Assert.Empty(first);
            Assert.Equal(new[] { new byte[] { 4 } }, second);
            // An id string that is not a number makes SendMsg throw.
            Assert.Throws<FormatException>(() => Tcp.SendMsg(2, new ByteBuffer(new byte[1]), "login", "1"));
            listener.Stop();
        }

        [Fact]
        public void TcpFailuresReachLua()
        {
            StartWithLua();
            int port;
            var listener = Listen(out port);
            // With the listener stopped, the connection is refused, and Lua gets OnConnectError
            // with the session id, the directly built session's 5 included.
            listener.Stop();

            Tcp.CreateSession(3, "127.0.0.1", port);
            Tcp.Connect(3);
            Assert.Equal(new object[] { "OnConnectError", 3L }, Last("TcpNetwork"));
            new TcpClientSession("127.0.0.1", port, 5, new GameNetworkEvent()).ReConnect();
            Assert.Equal(new object[] { "OnConnectError", 5L }, Last("TcpNetwork"));

            listener = Listen(out port);
            Tcp.CreateSession(4, "127.0.0.1", port);
            Tcp.Connect(4);
            listener.AcceptSocket().Close();
            listener.Stop();
            // After the peer closes, early sends can still succeed locally. The test therefore
            // resends every 10 ms, up to 50 times, until Lua records OnRequireError with the send
            // error code.
            for (int i = 0; i < 50 && (string)Last("TcpNetwork")[0] != "OnRequireError"; i++)
            {
                Tcp.SendMsg(4, new ByteBuffer(new byte[] { 1 }), "1", "1");
                Thread.Sleep(10);
            }
            Assert.Equal(new object[] { "OnRequireError", 4L, (long)REQUIRE_RESULT.REQUIRE_SEND_ERROR }, Last("TcpNetwork"));
        }

        /// <summary>
        /// Answers each posted packet with one whose id is one more and whose body is reversed;
        /// any other path gives 404.
        /// </summary>
        static HttpListener GameApi(out string url)
        {
            return World.Http(request =>
            {
                var ms = new MemoryStream();
                request.InputStream.CopyTo(ms);
                byte[] req = ms.ToArray();
                // For example, id 3001 with body {1,2,3} is answered with id 3002 and body
                // {3,2,1}, and the account is kept.
                if (request.Url.AbsolutePath != "/api" || req.Length < 16)
                    return null;
                var h = new MessageHeader();
                h.BytesToMsgHeader(req.Take(16).ToArray());
                return Frame(h.mMsgID + 1, h.mAccountID, req.Skip(16).Reverse().ToArray());
            }, out url);
        }

        [Fact]
        public void HttpSessionPostsPacketsAndDispatchesTheAnswers()
        {
            StartWithLua();
            string url;
            var api = GameApi(out url);
            Packet handled = null;
            HttpManager.Instance.AddEvent(3002, p => handled = p);
            HttpManager.Instance.CreateSession(1, url + "api");

            // 3001 comes back as 3002, which the C# handler takes. 3004 comes back as 3005, which
            // has no handler and goes to Lua with its id as a string.
            HttpManager.Instance.SendMsg(1, new ByteBuffer(new byte[] { 1, 2, 3 }), "3001", "9");
            HttpManager.Instance.SendMsg(1, new ByteBuffer(new byte[] { 4 }), "3004", "9");
            EngineHost.RunUntil(() => handled != null && Last("HttpNetwork").Length > 1 && (string)Last("HttpNetwork")[1] == "3005", 300);

            Assert.Equal(new byte[] { 3, 2, 1 }, handled.buf.GetBuffer());
            Assert.Equal(9u, handled.messageHeader.mAccountID);
            Assert.Equal(new byte[] { 4 }, ((ByteBuffer)Last("HttpNetwork")[2]).ToBytes());

            handled = null;
            HttpManager.Instance.SendMsg(1, new ByteBuffer(new byte[] { 1 }), "3001", "9");
            // Uninitialize right after sending drops the pending answer, so the handler still has
            // not run after 30 frames.
            HttpManager.Instance.Uninitialize();
            EngineHost.Frames(30);
            Assert.Null(handled);
            api.Stop();
        }

        [Fact]
        public void HttpFailureReachesTheErrorHandler()
        {
            World.Start();
            string url;
            var api = GameApi(out url);
            string error = null;
            // The missing path gets a 404, and mErrorMsg receives text that contains that status.
            var session = new BastHttpNetWork(url + "missing");
            session.mErrorMsg = e => error = e;

            session.SendMsg(new ByteBuffer(new byte[] { 1 }), 1, 1);
            EngineHost.RunUntil(() => error != null, 300);

            Assert.Contains("404", error);
            api.Stop();
        }
    }
}
