// Stand-in for the game's time server (not its code): GET /Home/GetNowTime answers DateTime.Now.ToString(), as LoginEveryDay parses it.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class TimeServer
{
    static HttpListener listener;
    static string url;

    // Starts on a free port of 127.0.0.1 and returns the base URL, e.g. "http://127.0.0.1:5123".
    public static string Start()
    {
        if (listener != null)
            return url;
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        url = "http://127.0.0.1:" + port;
        listener = new HttpListener();
        listener.Prefixes.Add(url + "/");
        listener.Start();
        HttpListener l = listener;
        new Thread(() => Serve(l)) { IsBackground = true }.Start();
        return url;
    }

    static void Serve(HttpListener l)
    {
        while (l.IsListening)
        {
            HttpListenerContext ctx;
            try
            {
                ctx = l.GetContext();
            }
            catch (Exception)
            {
                return; // stopped
            }
            bool known = ctx.Request.HttpMethod == "GET" && ctx.Request.Url.AbsolutePath == "/Home/GetNowTime";
            byte[] body = Encoding.UTF8.GetBytes(known ? DateTime.Now.ToString() : "not found");
            ctx.Response.StatusCode = known ? 200 : 404;
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }
    }

    public static void Stop()
    {
        if (listener == null)
            return;
        listener.Close();
        listener = null;
        url = null;
    }
}
