// Stands in for the service's backend: the SignalR 2 hub TeleconsultationServerHub, its wire protocol written out (long polling).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;

namespace Server
{
    public class Hub
    {
        private const string HubName = "TeleconsultationServerHub";
        private static readonly string[] StatusNames = { "Online", "Offline", "Busy" };
        private static readonly string[] ActionNames = { "RejectCall", "AnswerCall", "HangUp", "SendMessage", "SendData" };
        private static readonly TimeSpan PollTimeout = TimeSpan.FromSeconds(20);

        /// <summary>One SignalR connection: its user, status and the messages waiting for its next poll.</summary>
        private class Client
        {
            public string Token, Id;
            public User User;
            public int Status;
            public int Cursor;
            public readonly Channel<object> Outbox = Channel.CreateUnbounded<object>();
        }

        private class Call
        {
            public string Id;
            public int Caller, Callee;
        }

        private readonly Data Data;
        private readonly CancellationToken Stopping;
        private readonly object Gate = new object();
        private string Root;
        private readonly Dictionary<string, Client> Clients = new Dictionary<string, Client>();
        private readonly Dictionary<int, Client> Online = new Dictionary<int, Client>();
        private readonly Dictionary<string, Call> Calls = new Dictionary<string, Call>();

        public Hub(Data data, CancellationToken stopping)
        {
            Data = data;
            Stopping = stopping;
        }

        public void Map(WebApplication app, string root)
        {
            Root = root;
            app.MapGet(root + "/negotiate", (HttpContext c) => Negotiate(c));
            app.MapMethods(root + "/connect", new[] { "GET", "POST" }, (HttpContext c) => Connect(c));
            app.MapGet(root + "/start", (HttpContext c) => Find(c) == null ? Results.NotFound() : Results.Json(new { Response = "started" }));
            app.MapPost(root + "/poll", Api.Async(Poll));
            app.MapPost(root + "/reconnect", Api.Async(Poll));
            app.MapPost(root + "/send", Api.Async(Send));
            app.MapPost(root + "/abort", (HttpContext c) => Abort(c));
        }

        private IResult Negotiate(HttpContext context)
        {
            User user = Tokens.Validate(context.Request.Headers.Authorization, Data);
            if (user == null)
            {
                return Results.Unauthorized();
            }
            var client = new Client { Token = Guid.NewGuid().ToString("N"), Id = Guid.NewGuid().ToString(), User = user };
            lock (Gate)
            {
                Clients[client.Token] = client;
            }
            // SignalR 2's own negotiate sets TryWebSockets from whether the server supports
            // WebSockets, but this stub always sends false, so the client never attempts a
            // WebSocket transport and moves on to the other transports.
            return Results.Json(new
            {
                Url = Root,
                ConnectionToken = client.Token,
                ConnectionId = client.Id,
                KeepAliveTimeout = 20.0,
                DisconnectTimeout = 30.0,
                ConnectionTimeout = 110.0,
                TryWebSockets = false,
                ProtocolVersion = context.Request.Query["clientProtocol"].ToString(),
                TransportConnectTimeout = 5.0,
                LongPollDelay = 0.0
            });
        }

        private Client Find(HttpContext context)
        {
            lock (Gate)
            {
                Clients.TryGetValue(context.Request.Query["connectionToken"].ToString(), out Client client);
                return client;
            }
        }

        /// <summary>
        /// Long polling only (server-sent events get 400, so the client falls back). The user goes
        /// online: an older connection of the same user gets onForceDisconnect, this one
        /// onConnectSuccess(userId), and everyone the new online list.
        /// </summary>
        private IResult Connect(HttpContext context)
        {
            Client client = Find(context);
            if (context.Request.Query["transport"] != "longPolling" || client == null)
            {
                return Results.BadRequest();
            }
            lock (Gate)
            {
                if (Online.TryGetValue(client.User.Id, out Client old) && old != client)
                {
                    Push(old, "onForceDisconnect");
                }
                Online[client.User.Id] = client;
                Push(client, "onConnectSuccess", client.User.Id);
                PushOnlineList(Online.Values);
            }
            return Results.Json(new { C = Cursor(client), S = 1, M = Array.Empty<object>() });
        }

        private static string Cursor(Client client) => Interlocked.Increment(ref client.Cursor).ToString();

        private async Task<IResult> Poll(HttpContext context)
        {
            Client client = Find(context);
            if (client == null)
            {
                return Results.NotFound();
            }
            using var wait = CancellationTokenSource.CreateLinkedTokenSource(context.RequestAborted, Stopping);
            // SignalR 2 holds a long poll open for up to ConnectionTimeout (110 seconds by
            // default, the value negotiate advertises here), whereas this stub ends every poll
            // after 20 seconds, returning whatever has queued by then, possibly nothing.
            wait.CancelAfter(PollTimeout);
            try
            {
                await client.Outbox.Reader.WaitToReadAsync(wait.Token);
            }
            catch (OperationCanceledException)
            {
            }
            var messages = new List<object>();
            while (client.Outbox.Reader.TryRead(out object message))
            {
                messages.Add(message);
            }
            return Results.Json(new { C = Cursor(client), M = messages });
        }

        private IResult Abort(HttpContext context)
        {
            Client client = Find(context);
            if (client != null)
            {
                lock (Gate)
                {
                    Clients.Remove(client.Token);
                    if (Online.TryGetValue(client.User.Id, out Client current) && current == client)
                    {
                        Online.Remove(client.User.Id);
                        foreach (Call call in Calls.Values.Where(c => c.Caller == client.User.Id || c.Callee == client.User.Id).ToList())
                        {
                            Calls.Remove(call.Id);
                            Push(Peer(call, client.User.Id), "onCallResponse", CallResponse(call, "HangedUp", client.User.FullName + " bağlantısı kesildi."));
                        }
                        PushOnlineList(Online.Values);
                    }
                }
                client.Outbox.Writer.TryComplete();
            }
            return Results.Empty;
        }

        /// <summary>A hub call: form field data = {"I","H","M","A"}; the reply carries the call id.</summary>
        private async Task<IResult> Send(HttpContext context)
        {
            Client client = Find(context);
            if (client == null)
            {
                return Results.BadRequest();
            }
            // The client posts "data=..." form-encoded but without a Content-Type.
            string body = await new StreamReader(context.Request.Body).ReadToEndAsync();
            string data = QueryHelpers.ParseQuery(body)["data"];
            JsonNode invocation = JsonNode.Parse(data);
            string id = invocation["I"]?.ToString();
            JsonNode argument = invocation["A"]?.AsArray().FirstOrDefault();
            string origin = Api.Origin(context);
            lock (Gate)
            {
                switch (invocation["M"]?.ToString())
                {
                    case "GetOnlineUserList":
                        PushOnlineList(new[] { client });
                        break;
                    case "StatusUpdate":
                        client.Status = EnumValue(argument?["Status"], StatusNames);
                        PushOnlineList(Online.Values);
                        break;
                    case "InitiateCall":
                        InitiateCall(client, (int)argument["UserId"], argument["Speciality"]?.ToString());
                        break;
                    case "CallAction":
                        CallAction(client, argument["CallId"]?.ToString(), EnumValue(argument["CallActionType"], ActionNames), argument["Message"]?.ToString(), origin);
                        break;
                    default:
                        return Results.Json(new { I = id, E = "'" + invocation["M"] + "' method could not be resolved." });
                }
            }
            return Results.Json(new { I = id });
        }

        /// <summary>An enum sent as a number or by name.</summary>
        private static int EnumValue(JsonNode node, string[] names)
        {
            string text = node?.ToString() ?? "0";
            int index = Array.FindIndex(names, n => string.Equals(n, text, StringComparison.OrdinalIgnoreCase));
            return index >= 0 ? index : int.Parse(text);
        }

        private static void Push(Client client, string method, params object[] arguments)
        {
            client?.Outbox.Writer.TryWrite(new { H = HubName, M = method, A = arguments });
        }

        /// <summary>onGetOnlineUserList: every online user under each of its specialities.</summary>
        private void PushOnlineList(IEnumerable<Client> recipients)
        {
            var groups = new SortedDictionary<string, List<object>>();
            foreach (Client client in Online.Values.OrderBy(c => c.User.Id))
            {
                foreach (string speciality in client.User.Specialities)
                {
                    if (!groups.TryGetValue(speciality, out List<object> users))
                    {
                        groups[speciality] = users = new List<object>();
                    }
                    users.Add(new
                    {
                        client.User.Id,
                        UserName = client.User.FullName,
                        UserKey = new Guid(MD5.HashData(Encoding.UTF8.GetBytes(client.User.UserName))),
                        client.User.Expertises,
                        ActiveConnectionId = client.Id,
                        Status = StatusNames[client.Status]
                    });
                }
            }
            var list = new { OnlineUserDictionary = groups };
            foreach (Client recipient in recipients.ToList())
            {
                Push(recipient, "onGetOnlineUserList", list);
            }
        }

        private static object CallResponse(Call call, string status, string message, string roomUrl = null) =>
            new { Message = message, CallId = call.Id, Status = status, RoomUrl = roomUrl };

        private Client Peer(Call call, int userId)
        {
            Online.TryGetValue(userId == call.Caller ? call.Callee : call.Caller, out Client peer);
            return peer;
        }

        private void InitiateCall(Client caller, int userId, string speciality)
        {
            var call = new Call { Id = Guid.NewGuid().ToString(), Caller = caller.User.Id, Callee = userId };
            if (userId == caller.User.Id || !Online.TryGetValue(userId, out Client callee))
            {
                Push(caller, "onCallResponse", CallResponse(call, "Rejected", "Kullanıcı çevrimiçi değil."));
                return;
            }
            Calls[call.Id] = call;
            Push(callee, "onCallResponse", CallResponse(call, "Ringing", caller.User.FullName + " sizi arıyor (" + speciality + ")."));
            Push(caller, "onCallResponse", CallResponse(call, "Initiating", callee.User.FullName + " aranıyor..."));
        }

        /// <summary>
        /// Reject: Rejected to the caller. Answer: Established with a room URL to both. Hang up:
        /// HangedUp to both. SendMessage/SendData: relayed to the other party as Chat/Data.
        /// </summary>
        private void CallAction(Client sender, string callId, int action, string message, string origin)
        {
            if (callId == null || !Calls.TryGetValue(callId, out Call call) || (sender.User.Id != call.Caller && sender.User.Id != call.Callee))
            {
                return;
            }
            Online.TryGetValue(call.Caller, out Client caller);
            Online.TryGetValue(call.Callee, out Client callee);
            switch (ActionNames[action])
            {
                case "RejectCall":
                    Calls.Remove(callId);
                    Push(caller, "onCallResponse", CallResponse(call, "Rejected", sender.User.FullName + " aramayı reddetti."));
                    break;
                case "AnswerCall":
                    object established = CallResponse(call, "Established", "Görüşme başladı.", origin + "/room/" + call.Id);
                    Push(caller, "onCallResponse", established);
                    Push(callee, "onCallResponse", established);
                    break;
                case "HangUp":
                    Calls.Remove(callId);
                    object hangedUp = CallResponse(call, "HangedUp", sender.User.FullName + " görüşmeyi sonlandırdı.");
                    Push(caller, "onCallResponse", hangedUp);
                    Push(callee, "onCallResponse", hangedUp);
                    break;
                default:
                    Push(Peer(call, sender.User.Id), "onMessageResponse", new
                    {
                        MessageType = ActionNames[action] == "SendData" ? "Data" : "Chat",
                        Message = message,
                        SenderUserId = sender.User.Id
                    });
                    break;
            }
        }
    }
}
