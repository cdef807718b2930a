// Stand-in for the game's server: a plain TCP program on 127.0.0.1 that reads the client's requests, prints them and answers from a reply table with each account's own data (heroes and their levels, gold, gems, items...), charging the prices of what is bought.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;

namespace GameServer
{
    // Framing, both ways (as Message.Net): an Int32 length (little-endian) then that many bytes. A request is
    // Int16 1980 (head mark), Int16 request id, fields (as Message.Server writes them); a reply is Int16 message id,
    // fields (as Message.ClientHandle.OnMessage reads them).
    //
    // Two listeners: the main server (Port, the client's NetSingletonInit.Port setting) and the game server
    // (GamePort, listed by the ServerInfos reply). Each has its reply table: request id -> the replies to send.
    // The row Stand.Connected is sent when a client connects. Rows live in the Rows*() methods of Stand
    // (Rows.*.cs files, one per job); every method whose name starts with "Rows" is called once.
    public partial class Stand
    {
        public const short HeadMark = 1980;
        public const short Connected = -1;

        public readonly Dictionary<short, Func<Request, Reply[]>> Main = new Dictionary<short, Func<Request, Reply[]>>();
        public readonly Dictionary<short, Func<Request, Reply[]>> Game = new Dictionary<short, Func<Request, Reply[]>>();
        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public readonly List<string> Seen = new List<string>();
        public Action<string> Output = Console.WriteLine;

        // When set, a new account gets this display name (and the first hero) so login goes straight to town.
        public string GuestName = null;

        public int Port { get; private set; }
        public int GamePort { get; private set; }

        private TcpListener mMain;
        private TcpListener mGame;
        private readonly List<Session> mSessions = new List<Session>();
        private readonly HashSet<int> mClosedPorts = new HashSet<int>();
        private long mNextUserID = 10000;
        private volatile bool mRunning;

        public Stand()
        {
            // RowsLogin first: it sets the base rows (Connected, Login) that other jobs' rows may wrap; RowsMapBattles last:
            // it wraps the battle rows
            foreach (MethodInfo m in typeof(Stand).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .OrderBy(m => m.Name == "RowsLogin" ? 0 : m.Name == "RowsMapBattles" ? 2 : 1))
            {
                if (m.Name.StartsWith("Rows") && m.GetParameters().Length == 0)
                {
                    m.Invoke(this, null);
                }
            }
        }

        public void Start(int port)
        {
            mMain = new TcpListener(IPAddress.Loopback, port);
            mMain.Start();
            Port = ((IPEndPoint)mMain.LocalEndpoint).Port;
            mGame = new TcpListener(IPAddress.Loopback, port == 0 ? 0 : port + 1);
            mGame.Start();
            GamePort = ((IPEndPoint)mGame.LocalEndpoint).Port;
            mRunning = true;
            StartThread(() => Accept(mMain, "main", Main));
            StartThread(() => Accept(mGame, "game", Game));
            Print("listening on 127.0.0.1:" + Port + " (main) and 127.0.0.1:" + GamePort + " (game)");
        }

        public void Stop()
        {
            mRunning = false;
            mMain?.Stop();
            mGame?.Stop();
            lock (mSessions)
            {
                foreach (Session s in mSessions)
                {
                    s.Close();
                }
                mSessions.Clear();
            }
        }

        // True when the server has read and answered all that the client on that port wrote, and the client has taken in
        // all that was sent to it (a host that steps the frames itself may wait on it: each reply then comes within a frame).
        public bool Caught(int clientPort, long written, long taken)
        {
            lock (mSessions)
            {
                foreach (Session s in mSessions)
                {
                    if (s.ClientPort == clientPort)
                    {
                        lock (s)
                        {
                            return !s.Busy && s.Read == written && s.Sent == taken;
                        }
                    }
                }
                return mClosedPorts.Contains(clientPort);
            }
        }

        public Account NewAccount(string name, string password)
        {
            lock (Accounts)
            {
                long id = ++mNextUserID;
                Account account = new Account();
                account.UserID = id;
                account.Name = string.IsNullOrEmpty(name) ? "guest" + id : name;
                account.Password = string.IsNullOrEmpty(password) ? "pw" + id : password;
                account.DisName = GuestName == null ? string.Empty : GuestName + id;
                if (GuestName != null)
                {
                    account.AddHero(1);
                }
                Accounts[account.Name] = account;
                return account;
            }
        }

        public Account FindAccount(string name)
        {
            lock (Accounts)
            {
                Account account;
                return name != null && Accounts.TryGetValue(name, out account) ? account : null;
            }
        }

        public Account FindAccount(long userID)
        {
            lock (Accounts)
            {
                foreach (Account account in Accounts.Values)
                {
                    if (account.UserID == userID)
                    {
                        return account;
                    }
                }
                return null;
            }
        }

        private void Accept(TcpListener listener, string role, Dictionary<short, Func<Request, Reply[]>> table)
        {
            while (mRunning)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Session session = new Session(client, role);
                lock (mSessions)
                {
                    mSessions.Add(session);
                    mClosedPorts.Remove(session.ClientPort);
                }
                StartThread(() => Serve(session, table));
            }
        }

        private void Serve(Session session, Dictionary<short, Func<Request, Reply[]>> table)
        {
            Print("[" + session.Role + "] client connected");
            try
            {
                Answer(session, table, new Request(this, session, Connected, new byte[0], 0));
                NetworkStream stream = session.Client.GetStream();
                byte[] head = new byte[4];
                session.SetBusy(false, 0);
                while (ReadAll(stream, head))
                {
                    session.SetBusy(true, 0);
                    int len = BitConverter.ToInt32(head, 0);
                    if (len < 4 || len > 1 << 24)
                    {
                        break;
                    }
                    byte[] body = new byte[len];
                    if (!ReadAll(stream, body))
                    {
                        break;
                    }
                    short mark = BitConverter.ToInt16(body, 0);
                    short id = BitConverter.ToInt16(body, 2);
                    if (mark != HeadMark)
                    {
                        Print("[" + session.Role + "] bad head mark " + mark);
                        break;
                    }
                    Answer(session, table, new Request(this, session, id, body, 4));
                    session.SetBusy(false, 4 + len);
                }
            }
            catch (Exception e)
            {
                if (mRunning)
                {
                    Print("[" + session.Role + "] " + e.GetType().Name + ": " + e.Message);
                }
            }
            Print("[" + session.Role + "] client closed");
            session.Close();
            if (table == Game)
            {
                // a game closed leaves its map and battle as a player who quits them (clickEndBattle)
                Game[BattleId.clickEndBattle](new Request(this, session, BattleId.clickEndBattle, new byte[0], 0));
            }
            lock (mSessions)
            {
                mSessions.Remove(session);
                mClosedPorts.Add(session.ClientPort);
            }
        }

        private void Answer(Session session, Dictionary<short, Func<Request, Reply[]>> table, Request request)
        {
            Func<Request, Reply[]> row;
            bool found = table.TryGetValue(request.Id, out row);
            if (request.Id != Connected)
            {
                string line = "[" + session.Role + "] <- " + request.Id + " " + request.Name + " (" + request.Length + " bytes)";
                Print(found ? line : line + ", no reply row");
                lock (Seen)
                {
                    Seen.Add(session.Role + ":" + request.Name);
                }
            }
            if (!found)
            {
                return;
            }
            Reply[] replies = row(request);
            if (replies == null)
            {
                return;
            }
            foreach (Reply reply in replies)
            {
                session.Send(reply);
                Print("[" + session.Role + "] -> " + reply.Id);
            }
        }

        private static bool ReadAll(NetworkStream stream, byte[] buffer)
        {
            int count = 0;
            while (count < buffer.Length)
            {
                int n = stream.Read(buffer, count, buffer.Length - count);
                if (n <= 0)
                {
                    return false;
                }
                count += n;
            }
            return true;
        }

        private static void StartThread(ThreadStart start)
        {
            Thread thread = new Thread(start);
            thread.IsBackground = true;
            thread.Start();
        }

        private void Print(string line)
        {
            Action<string> output = Output;
            if (output != null)
            {
                lock (this)
                {
                    output(line);
                }
            }
        }
    }

    // One connection: its role ("main" or "game"), the account logged in on it, the client's port, the bytes read
    // and answered, the bytes sent, and whether a request (or the greeting) is being answered.
    public class Session
    {
        public readonly TcpClient Client;
        public readonly string Role;
        public Account Account;
        public Account DataSentTo;   // the account whose data after login (RequestExtraData) was sent
        public readonly int ClientPort;
        public long Read;
        public long Sent;
        public bool Busy = true;

        public Session(TcpClient client, string role)
        {
            Client = client;
            Client.NoDelay = true;
            Role = role;
            ClientPort = ((IPEndPoint)client.Client.RemoteEndPoint).Port;
        }

        public void SetBusy(bool busy, int answered)
        {
            lock (this)
            {
                Busy = busy;
                Read += answered;
            }
        }

        public void Send(Reply reply)
        {
            byte[] body = reply.ToArray();
            byte[] data = new byte[body.Length + 4];
            BitConverter.GetBytes(body.Length).CopyTo(data, 0);
            body.CopyTo(data, 4);
            lock (this)
            {
                Client.GetStream().Write(data, 0, data.Length);
                Sent += data.Length;
            }
        }

        public void Close()
        {
            Client.Close();
        }
    }

    // What the stand-in keeps of a player between logins: names and what the replies gave.
    public class Account
    {
        public long UserID;
        public string Name;
        public string Password;
        public string DisName;
        public readonly List<int> Heroes = new List<int>();
        public readonly List<int> EquipIDs = new List<int>();      // player equip ids (one weapon per hero)
        public readonly List<int> EquipCfgs = new List<int>();     // their config ids
        public int LootSlots = 20, PetSlots = 10;                  // storage and pet slots (LoginAck), more when bought
        public readonly Dictionary<int, int> Exps = new Dictionary<int, int>();   // hero id -> experience on its level (Rows.Battle.cs)
        public int Hero;                                            // the hero selected (0: the first)
        public readonly Dictionary<int, int[]> Worn = new Dictionary<int, int[]>();   // hero id -> equip1..4, once changed (Rows.Storage.cs)
        public readonly Dictionary<int, int[]> PowerItems = new Dictionary<int, int[]>();   // hero id -> battleItem1..2 (Rows.Storage.cs)
        public readonly List<int> Gone = new List<int>();           // player equip ids sold, destroyed or abandoned

        public int AddHero(int heroID)
        {
            int equip = 100 + EquipIDs.Count + 1;
            Heroes.Add(heroID);
            EquipIDs.Add(equip);
            EquipCfgs.Add(heroID);
            return equip;
        }
    }

    // A request read from the client; the readers mirror Message.BaseServer's writers.
    public class Request
    {
        public readonly Stand Stand;
        public readonly Session Session;
        public readonly short Id;
        private readonly byte[] mBody;
        private readonly int mStart;
        private int mPos;

        public Request(Stand stand, Session session, short id, byte[] body, int pos)
        {
            Stand = stand;
            Session = session;
            Id = id;
            mBody = body;
            mStart = mPos = pos;
        }

        // the same request, its fields to be read again from the first (a row that wraps another reads them too)
        public Request Again() { return new Request(Stand, Session, Id, mBody, mStart); }

        public string Name { get { return Stand.RequestName(Id); } }
        public int Length { get { return mBody.Length; } }

        public byte Byte() { return mBody[mPos++]; }
        public bool Boolean() { return mBody[mPos++] > 0; }
        public short Int16() { short v = BitConverter.ToInt16(mBody, mPos); mPos += 2; return v; }
        public int Int32() { int v = BitConverter.ToInt32(mBody, mPos); mPos += 4; return v; }
        public long Int64() { long v = BitConverter.ToInt64(mBody, mPos); mPos += 8; return v; }
        public float Single() { return Int32() / 100f; }

        public string String()
        {
            short len = Int16();
            string v = Encoding.UTF8.GetString(mBody, mPos, len);
            mPos += len;
            return v;
        }
    }

    // A message to the client: Int16 id, then fields the way Message.BaseHandle reads them; arrays are an Int16 count then the items.
    public class Reply
    {
        public readonly short Id;
        private readonly MemoryStream mStream = new MemoryStream();

        public Reply(short id)
        {
            Id = id;
            Int16(id);
        }

        public Reply Byte(byte v) { mStream.WriteByte(v); return this; }
        public Reply Boolean(bool v) { return Byte(v ? (byte)1 : (byte)0); }
        public Reply Int16(short v) { return Put(BitConverter.GetBytes(v)); }
        public Reply Int32(int v) { return Put(BitConverter.GetBytes(v)); }
        public Reply Int64(long v) { return Put(BitConverter.GetBytes(v)); }
        public Reply Single(float v) { return Int32((int)Math.Round(v * 100f)); }

        public Reply String(string v)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(v ?? string.Empty);
            Int16((short)bytes.Length);
            return Put(bytes);
        }

        public Reply Bytes(params byte[] v) { Int16((short)v.Length); foreach (byte x in v) Byte(x); return this; }
        public Reply Int16s(params short[] v) { Int16((short)v.Length); foreach (short x in v) Int16(x); return this; }
        public Reply Int32s(params int[] v) { Int16((short)v.Length); foreach (int x in v) Int32(x); return this; }
        public Reply Int64s(params long[] v) { Int16((short)v.Length); foreach (long x in v) Int64(x); return this; }
        public Reply Singles(params float[] v) { Int16((short)v.Length); foreach (float x in v) Single(x); return this; }
        public Reply Strings(params string[] v) { Int16((short)v.Length); foreach (string x in v) String(x); return this; }

        public byte[] ToArray() { return mStream.ToArray(); }

        private Reply Put(byte[] bytes)
        {
            mStream.Write(bytes, 0, bytes.Length);
            return this;
        }
    }
}
