// Stand-in for the SmartFox game server: on loopback, one JSON message a line. It logs users in, puts each
// into a game room with a free place, or a new one, with player ids 1, 2, ..., and passes a room's public
// messages to every user in it, the sender too.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;

public class GameServer
{
    private class Client
    {
        public StreamWriter writer;
        public int id, pid;
        public string name;
        public Room room;
        public void Send(JsonObject m) => writer.WriteLine(m.ToJsonString());
    }

    private class Room
    {
        public string name, group;
        public int max;
        public bool game;
        public readonly List<Client> users = new List<Client>();
    }

    private readonly TcpListener listener;
    private readonly List<Client> clients = new List<Client>();
    private readonly List<Room> rooms = new List<Room>();
    private int nextId = 1;

    /// <summary>Port 0 takes a free port.</summary>
    public GameServer(int port) => listener = new TcpListener(IPAddress.Loopback, port);

    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

    public static void Main(string[] args)
    {
        GameServer server = new GameServer(args.Length > 0 ? int.Parse(args[0]) : 9933);
        server.Start();
        Console.WriteLine("game server stand-in on port " + server.Port);
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start()
    {
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                TcpClient tcp = listener.AcceptTcpClient();
                new Thread(() => Serve(tcp)) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
    }

    private void Serve(TcpClient tcp)
    {
        Client c = new Client { writer = new StreamWriter(tcp.GetStream()) { AutoFlush = true } };
        StreamReader reader = new StreamReader(tcp.GetStream());
        try
        {
            for (string line; (line = reader.ReadLine()) != null;)
            {
                lock (clients) Handle(c, JsonNode.Parse(line).AsObject());
            }
        }
        catch (IOException)
        {
        }
        lock (clients)
        {
            clients.Remove(c);
            if (c.room != null)
            {
                // Leaving sends nothing to the users still in the room, while SmartFox tells them
                // that a user left.
                c.room.users.Remove(c);
                if (c.room.users.Count == 0) rooms.Remove(c.room);
            }
        }
        tcp.Close();
    }

    private void Handle(Client c, JsonObject m)
    {
        switch ((string)m["t"])
        {
            case "login":
                c.id = nextId++;
                c.name = (string)m["name"];
                clients.Add(c);
                c.Send(new JsonObject { ["t"] = "login", ["user"] = User(c) });
                break;
            case "quick":
                List<string> groups = m["groups"].AsArray().Select(g => (string)g).ToList();
                Room room = rooms.Find(r => r.game && groups.Contains(r.group) && r.users.Count < r.max);
                if (room == null)
                {
                    room = new Room { name = (string)m["name"], group = (string)m["group"], max = (int)m["max"], game = (bool)m["game"] };
                    rooms.Add(room);
                }
                Join(c, room);
                break;
            case "msg":
                foreach (Client u in c.room?.users ?? new List<Client>()) u.Send(new JsonObject { ["t"] = "msg", ["sender"] = User(c), ["text"] = (string)m["text"] });
                break;
        }
    }

    /// <summary>The joining user takes the lowest player id that is free in the room.</summary>
    private void Join(Client c, Room room)
    {
        c.pid = Enumerable.Range(1, room.max).First(id => room.users.All(u => u.pid != id));
        room.users.Add(c);
        c.room = room;
        c.Send(new JsonObject { ["t"] = "join", ["room"] = RoomJson(room) });
        foreach (Client u in room.users.Where(u => u != c)) u.Send(new JsonObject { ["t"] = "enter", ["room"] = RoomJson(room), ["user"] = User(c) });
    }

    private static JsonObject User(Client c) => new JsonObject { ["id"] = c.id, ["name"] = c.name, ["pid"] = c.pid };

    private static JsonObject RoomJson(Room r) =>
        new JsonObject { ["name"] = r.name, ["max"] = r.max, ["users"] = new JsonArray(r.users.Select(u => (JsonNode)User(u)).ToArray()) };
}
