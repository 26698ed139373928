// Stands in for the service's backend: the teleconsultation WebSocket (who is logged in, conference requests).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace Server
{
    public class ConsultSocket
    {
        private class Peer
        {
            public string Name;
            public WebSocket Socket;
            public readonly SemaphoreSlim Sending = new SemaphoreSlim(1, 1);
        }

        private readonly Data Data;
        private readonly CancellationToken Stopping;
        private readonly Dictionary<string, Peer> Peers = new Dictionary<string, Peer>(StringComparer.OrdinalIgnoreCase);

        public ConsultSocket(Data data, CancellationToken stopping)
        {
            Data = data;
            Stopping = stopping;
        }

        public void Map(WebApplication app, string path)
        {
            app.Map(path, Run);
        }

        private List<string> Expertises(string name) => Data.UserNamed(name)?.Expertises ?? new List<string>();

        private object Entry(Peer peer) => new { Username = peer.Name, Expertises = Expertises(peer.Name), ResponseType = "onUserLogin" };

        /// <summary>
        /// ?username=U joins: U gets onUserLogin with the others, the others onNewUserLogin with U;
        /// when U leaves, the rest get onLogoutUser with the new list.
        /// </summary>
        private async Task Run(HttpContext context)
        {
            string name = context.Request.Query["username"];
            if (!context.WebSockets.IsWebSocketRequest || string.IsNullOrEmpty(name))
            {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                return;
            }
            var me = new Peer { Name = name, Socket = await context.WebSockets.AcceptWebSocketAsync() };
            Peer old;
            List<Peer> others;
            lock (Peers)
            {
                Peers.TryGetValue(name, out old);
                Peers[name] = me;
                others = Peers.Values.Where(p => p != me).ToList();
            }
            old?.Socket.Abort();
            await Send(me, new { ResponseType = "onUserLogin", LoginUsers = others.Select(Entry) });
            foreach (Peer other in others)
            {
                await Send(other, new { ResponseType = "onNewUserLogin", Username = name, Expertises = Expertises(name) });
            }
            string origin = Api.Origin(context);
            try
            {
                for (string text = await Receive(me.Socket); text != null; text = await Receive(me.Socket))
                {
                    await Route(me, text, origin);
                }
            }
            catch (Exception e) when (e is WebSocketException || e is OperationCanceledException)
            {
            }
            List<Peer> rest = null;
            lock (Peers)
            {
                if (Peers.TryGetValue(name, out Peer current) && current == me)
                {
                    Peers.Remove(name);
                    rest = Peers.Values.ToList();
                }
            }
            foreach (Peer peer in rest ?? new List<Peer>())
            {
                await Send(peer, new { ResponseType = "onLogoutUser", LoginUsers = rest.Where(p => p != peer).Select(Entry) });
            }
            if (me.Socket.State == WebSocketState.Open || me.Socket.State == WebSocketState.CloseReceived)
            {
                await me.Socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
            }
        }

        /// <summary>One whole text message, or null when the client closes.</summary>
        private async Task<string> Receive(WebSocket socket)
        {
            var buffer = new byte[4096];
            using var text = new MemoryStream();
            WebSocketReceiveResult result;
            do
            {
                result = await socket.ReceiveAsync(buffer, Stopping);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    return null;
                }
                text.Write(buffer, 0, result.Count);
            }
            while (!result.EndOfMessage);
            return Encoding.UTF8.GetString(text.ToArray());
        }

        /// <summary>
        /// onConferanceRequest and onRejectConferanceRequest go to To; onAcceptConferanceRequest
        /// sends a new room URL to both. Frames that are not JSON are ignored.
        /// </summary>
        private async Task Route(Peer sender, string text, string origin)
        {
            JsonNode message;
            try
            {
                message = JsonNode.Parse(text);
            }
            catch (JsonException)
            {
                return;
            }
            string type = message?["ResponseType"]?.ToString(), to = message?["To"]?.ToString();
            Peer target;
            lock (Peers)
            {
                Peers.TryGetValue(to ?? "", out target);
            }
            if (type == "onAcceptConferanceRequest")
            {
                var accept = new { To = to, From = sender.Name, ResponseType = type, Message = origin + "/room/" + Guid.NewGuid() };
                await Send(target, accept);
                await Send(sender, accept);
            }
            else if (type == "onConferanceRequest" || type == "onRejectConferanceRequest")
            {
                await Send(target, new { To = to, From = sender.Name, ResponseType = type, Message = message["Message"]?.ToString() });
            }
        }

        private static async Task Send(Peer peer, object message)
        {
            if (peer == null)
            {
                return;
            }
            byte[] bytes = JsonSerializer.SerializeToUtf8Bytes(message, Data.Json);
            await peer.Sending.WaitAsync();
            try
            {
                await peer.Socket.SendAsync(bytes, WebSocketMessageType.Text, true, CancellationToken.None);
            }
            catch (Exception e) when (e is WebSocketException || e is ObjectDisposedException)
            {
            }
            finally
            {
                peer.Sending.Release();
            }
        }
    }
}
