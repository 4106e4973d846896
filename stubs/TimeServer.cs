// A plain stand-in of the time server that the hourly free coins ask: a small HTTP server on
// 127.0.0.1 at the port it is given, answering every GET with the current UTC time.
using System;
using System.Globalization;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public class TimeServer
{
    readonly HttpListener listener = new HttpListener();

    public TimeServer(int port)
    {
        url = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(url);
    }

    public string url { get; private set; }

    public void Start()
    {
        listener.Start();
        Task.Run(Serve);
    }

    public void Stop()
    {
        listener.Close();
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            string time = DateTime.UtcNow.ToString("MMMM d, yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            byte[] body = Encoding.UTF8.GetBytes("{\"time\":\"" + time + "\"}");
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
