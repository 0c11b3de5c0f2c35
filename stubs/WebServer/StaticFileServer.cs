// Stand-in of the game's web server and CDN (server list, static files, downloads) for this build:
// serves the files of one folder over HTTP on a loopback port, until stopped.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace WebServer
{
    public class StaticFileServer : IDisposable
    {
        private readonly string root;
        private readonly HttpListener listener = new HttpListener();

        public int Port { get; private set; }
        public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

        /// <summary>Serves folder on 127.0.0.1:port; port 0 takes a free one.</summary>
        public StaticFileServer(string folder, int port = 0)
        {
            root = Path.GetFullPath(folder);
            Port = port != 0 ? port : FreePort();
            listener.Prefixes.Add(Url);
            listener.Start();
            Task.Run(Serve);
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    string rel = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).TrimStart('/');
                    string file = Path.GetFullPath(Path.Combine(root, rel));
                    if (file.StartsWith(root) && File.Exists(file))
                    {
                        byte[] body = File.ReadAllBytes(file);
                        ctx.Response.ContentLength64 = body.Length;
                        ctx.Response.OutputStream.Write(body, 0, body.Length);
                    }
                    else
                    {
                        ctx.Response.StatusCode = 404;
                    }
                    ctx.Response.Close();
                }
                catch (Exception)
                {
                    ctx.Response.Abort();
                }
            }
        }

        public void Dispose()
        {
            if (listener.IsListening)
            {
                listener.Stop();
            }
            listener.Close();
        }
    }
}
