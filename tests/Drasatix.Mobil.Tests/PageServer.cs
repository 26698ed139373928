using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Drasatix.Mobil.Tests
{
    /// <summary>
    /// Pages of the test's own on a free loopback port: it counts the requests and answers each,
    /// on a thread of its own, with what the test's function gives, so a test can hold an answer
    /// back until the app has moved on.
    /// </summary>
    internal sealed class PageServer : IDisposable
    {
        private readonly HttpListener Listener = new HttpListener();
        private int requests;

        public PageServer(Func<HttpListenerRequest, string> answer)
        {
            Url = "http://127.0.0.1:" + AppFixture.FreePort() + "/";
            Listener.Prefixes.Add(Url);
            Listener.Start();
            Task.Run(async () =>
            {
                while (Listener.IsListening)
                {
                    HttpListenerContext context = await Listener.GetContextAsync();
                    Interlocked.Increment(ref requests);
                    _ = Task.Run(() =>
                    {
                        byte[] body = Encoding.UTF8.GetBytes(answer(context.Request));
                        context.Response.ContentType = "text/html; charset=utf-8";
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    });
                }
            });
        }

        public string Url { get; }

        public int Requests
        {
            get { return Volatile.Read(ref requests); }
        }

        public void Dispose()
        {
            Listener.Close();
        }
    }
}
