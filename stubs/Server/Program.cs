// Stands in for the service's backend: starts the replacement server on 127.0.0.1.
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http.Json;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Server
{
    public static class Program
    {
        /// <summary>Crash logs posted by the app, oldest first, for tests to read.</summary>
        public static readonly ConcurrentQueue<CrashLog> CrashLogs = new ConcurrentQueue<CrashLog>();

        /// <summary>Usage: Server [port] (default 5080).</summary>
        public static void Main(string[] args)
        {
            Build(args.Length > 0 ? int.Parse(args[0]) : 5080).Run();
        }

        /// <summary>The server on http://127.0.0.1:port, started; stop it with StopAsync or DisposeAsync.</summary>
        public static async Task<WebApplication> StartAsync(int port)
        {
            WebApplication app = Build(port);
            await app.StartAsync();
            return app;
        }

        private static WebApplication Build(int port)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.Configure<JsonOptions>(options =>
            {
                options.SerializerOptions.PropertyNamingPolicy = null;
                options.SerializerOptions.Encoder = Data.Json.Encoder;
            });
            WebApplication app = builder.Build();
            app.UseWebSockets();
            var data = Data.Load();
            new Api(data).Map(app);
            new Hub(data, app.Lifetime.ApplicationStopping).Map(app, "/signaling/signalr");
            new ConsultSocket(data, app.Lifetime.ApplicationStopping).Map(app, "/viewerbackend/viewerapi/");
            return app;
        }
    }
}
