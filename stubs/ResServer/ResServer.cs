// Stand-in for the game's resource server: serves the files of a folder over HTTP on 127.0.0.1
// (HttpListener) and records the paths asked for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ResServer
{
    public class StaticFileServer : IDisposable
    {
        readonly string _root;
        readonly HttpListener _listener = new HttpListener();
        public readonly List<string> requests = new List<string>();
        public string url { get; private set; }

        public StaticFileServer(string root) { _root = Path.GetFullPath(root); }

        /// <summary>Starts on a free port and gives the base URL, ending in '/'.</summary>
        public string Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            url = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(url);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            return url;
        }

        void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) { return; }
                string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath.TrimStart('/'));
                lock (requests) requests.Add(path);
                string file = Path.GetFullPath(Path.Combine(_root, path));
                if (file.StartsWith(_root) && File.Exists(file))
                {
                    byte[] data = File.ReadAllBytes(file);
                    ctx.Response.ContentLength64 = data.Length;
                    ctx.Response.OutputStream.Write(data, 0, data.Length);
                }
                else ctx.Response.StatusCode = 404;
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            if (_listener.IsListening) _listener.Stop();
            _listener.Close();
        }
    }
}
