// Stand-in for the SmartFox client library, under its names: talks to stubs/SfsServer over TCP, one JSON
// message a line, and hands the queued events to the listeners when ProcessEvents is called.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Match;
using Sfs2X.Requests;

namespace Sfs2X
{
    public class SmartFox
    {
        private readonly ConcurrentQueue<JsonObject> inbox = new ConcurrentQueue<JsonObject>();
        private readonly Dictionary<string, List<EventListenerDelegate>> listeners = new Dictionary<string, List<EventListenerDelegate>>();
        private TcpClient client;
        private StreamWriter writer;

        public bool IsConnected { get; private set; }
        public User MySelf { get; private set; }
        public Room LastJoinedRoom { get; private set; }

        public void Connect(string host, int port)
        {
            new Thread(() =>
            {
                try
                {
                    client = new TcpClient(host, port);
                    writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
                    inbox.Enqueue(new JsonObject { ["t"] = "connection", ["success"] = true });
                    StreamReader reader = new StreamReader(client.GetStream());
                    for (string line; (line = reader.ReadLine()) != null;) inbox.Enqueue(JsonNode.Parse(line).AsObject());
                    inbox.Enqueue(new JsonObject { ["t"] = "lost" });
                }
                catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
                {
                    inbox.Enqueue(writer == null ? new JsonObject { ["t"] = "connection", ["success"] = false } : new JsonObject { ["t"] = "lost" });
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Because IsConnected is cleared before the socket closes, the reader's later "lost"
        /// message is dropped and no CONNECTION_LOST event fires in this stub, unlike the SmartFox
        /// library, which dispatches CONNECTION_LOST after a manual disconnect.
        /// </summary>
        public void Disconnect()
        {
            IsConnected = false;
            client?.Close();
        }

        public void Send(IRequest request)
        {
            lock (this) writer.WriteLine(request.Message.ToJsonString());
        }

        public void AddEventListener(string eventType, EventListenerDelegate listener)
        {
            if (!listeners.ContainsKey(eventType)) listeners[eventType] = new List<EventListenerDelegate>();
            listeners[eventType].Add(listener);
        }

        public void RemoveEventListener(string eventType, EventListenerDelegate listener)
        {
            if (listeners.ContainsKey(eventType)) listeners[eventType].Remove(listener);
        }

        public void RemoveAllEventListeners()
        {
            listeners.Clear();
        }

        /// <summary>Hands the events that came in to their listeners, on the caller's thread.</summary>
        public void ProcessEvents()
        {
            while (inbox.TryDequeue(out JsonObject m))
            {
                Dictionary<string, object> p = new Dictionary<string, object>();
                string type = null;
                switch ((string)m["t"])
                {
                    case "connection":
                        IsConnected = (bool)m["success"];
                        type = SFSEvent.CONNECTION;
                        p["success"] = IsConnected;
                        break;
                    case "lost":
                        if (!IsConnected) break;
                        IsConnected = false;
                        // This stub's CONNECTION_LOST event carries no parameters, where the
                        // SmartFox library passes a "reason".
                        type = SFSEvent.CONNECTION_LOST;
                        break;
                    case "login":
                        MySelf = ReadUser(m["user"]);
                        type = SFSEvent.LOGIN;
                        p["user"] = MySelf;
                        break;
                    case "join":
                        LastJoinedRoom = ReadRoom(m["room"]);
                        MySelf = LastJoinedRoom.UserList.First(u => u.IsItMe);
                        type = SFSEvent.ROOM_JOIN;
                        p["room"] = LastJoinedRoom;
                        break;
                    case "enter":
                        LastJoinedRoom = ReadRoom(m["room"]);
                        type = SFSEvent.USER_ENTER_ROOM;
                        p["room"] = LastJoinedRoom;
                        p["user"] = ReadUser(m["user"]);
                        break;
                    case "msg":
                        type = SFSEvent.PUBLIC_MESSAGE;
                        p["room"] = LastJoinedRoom;
                        p["sender"] = ReadUser(m["sender"]);
                        p["message"] = (string)m["text"];
                        break;
                }
                if (type == null || !listeners.ContainsKey(type)) continue;
                foreach (EventListenerDelegate listener in listeners[type].ToList()) listener(new BaseEvent(p));
            }
        }

        private User ReadUser(JsonNode n)
        {
            int id = (int)n["id"];
            return new User(id, (string)n["name"], (int)n["pid"], MySelf == null || MySelf.Id == id);
        }

        private Room ReadRoom(JsonNode n)
        {
            return new Room((string)n["name"], (short)(int)n["max"], n["users"].AsArray().Select(ReadUser).ToList());
        }
    }
}

namespace Sfs2X.Core
{
    public delegate void EventListenerDelegate(BaseEvent evt);

    public class BaseEvent
    {
        public BaseEvent(IDictionary<string, object> parameters) => Params = parameters;

        public IDictionary<string, object> Params { get; }
    }

    public static class SFSEvent
    {
        public const string CONNECTION = "connection";
        public const string CONNECTION_LOST = "connectionLost";
        public const string LOGIN = "login";
        public const string ROOM_JOIN = "roomJoin";
        public const string USER_ENTER_ROOM = "userEnterRoom";
        public const string PUBLIC_MESSAGE = "publicMessage";
    }
}

namespace Sfs2X.Entities
{
    public class User
    {
        public User(int id, string name, int playerId, bool isItMe)
        {
            Id = id;
            Name = name;
            PlayerId = playerId;
            IsItMe = isItMe;
        }

        public int Id { get; }
        public string Name { get; }
        public int PlayerId { get; }
        public bool IsItMe { get; }
    }

    public class Room
    {
        public Room(string name, short maxUsers, List<User> users)
        {
            Name = name;
            MaxUsers = maxUsers;
            UserList = users;
        }

        public string Name { get; }
        public short MaxUsers { get; }
        public List<User> UserList { get; }
        public int UserCount => UserList.Count;
    }
}

namespace Sfs2X.Requests
{
    public interface IRequest
    {
        JsonObject Message { get; }
    }

    public class LoginRequest : IRequest
    {
        public LoginRequest(string userName) => Message = new JsonObject { ["t"] = "login", ["name"] = userName };
        public JsonObject Message { get; }
    }

    public class RoomSettings
    {
        public RoomSettings(string name) => Name = name;
        public string Name { get; set; }
        public short MaxUsers { get; set; }
        public bool IsGame { get; set; }
        public string GroupId { get; set; } = "default";
    }

    /// <summary>Joins a game room of the groups that has a free place, or makes one from settings, in one step.</summary>
    public class QuickJoinOrCreateRoomRequest : IRequest
    {
        /// <summary>
        /// The match expression is ignored in this stub, so the server gets only the groups and
        /// room settings, unlike the SmartFox library, which uses it to filter the rooms it joins.
        /// </summary>
        public QuickJoinOrCreateRoomRequest(MatchExpression matchExpression, List<string> groupList, RoomSettings settings) =>
            Message = new JsonObject
            {
                ["t"] = "quick", ["groups"] = new JsonArray(groupList.Select(g => (JsonNode)g).ToArray()),
                ["name"] = settings.Name, ["max"] = (int)settings.MaxUsers, ["game"] = settings.IsGame, ["group"] = settings.GroupId
            };
        public JsonObject Message { get; }
    }

    public class PublicMessageRequest : IRequest
    {
        public PublicMessageRequest(string message) => Message = new JsonObject { ["t"] = "msg", ["text"] = message };
        public JsonObject Message { get; }
    }
}

namespace Sfs2X.Entities.Match
{
    /// <summary>A filter on the rooms to join; null matches any.</summary>
    public class MatchExpression { }
}

// Imported by netScript; nothing in them is called.
namespace Sfs2X.Entities.Data
{
    internal interface ISFSObject { }
}

namespace Sfs2X.Entities.Variables
{
    internal interface UserVariable { }
}
