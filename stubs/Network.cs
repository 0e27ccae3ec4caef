// Stand-in for Unity's legacy networking (Network, NetworkView, [RPC], NetworkServer), not Unity:
// it carries the game between two running copies of the start on this machine, over TCP on
// loopback. A call or connection event that arrives is handed out by the player loop in the next
// frame, as an engine message by name.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public enum RPCMode { Others }

    public enum NetworkConnectionError { NoError, ConnectionFailed, CreateSocketOrThreadFailure }

    public enum NetworkDisconnection { LostConnection, Disconnected }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RPC : Attribute { }

    public struct NetworkPlayer
    {
        static readonly string id = Guid.NewGuid().ToString("N");
        /// <summary>These machines have no network but loopback.</summary>
        public string ipAddress { get { return "127.0.0.1"; } }
        public string guid { get { return id; } }
    }

    public class NetworkView : Component
    {
        /// <summary>Runs the [RPC] method of that name on the other side; the arguments are strings and int[].</summary>
        public void RPC(string name, RPCMode mode, params object[] args)
        {
            // Only strings and int arrays can be sent in this stub, and on the other side the call
            // reaches every NetworkView's behaviours, whereas Unity delivers it to the view with
            // the same view ID.
            Network.Send(name + string.Concat(args.Select(a => "\t" + (a is int[] ? "i" + string.Join(",", (int[])a) : "s" + Uri.EscapeDataString((string)a)))));
        }
    }

    public static class Network
    {
        static TcpListener listener;
        static TcpClient peer;
        public static bool isServer { get; private set; }
        public static bool isClient { get; private set; }
        public static NetworkPlayer player { get { return new NetworkPlayer(); } }

        /// <summary>
        /// Empty in this stub; Unity's InitializeSecurity sets up the security layer for the
        /// server.
        /// </summary>
        public static void InitializeSecurity() { }

        /// <summary>Listens on loopback; OnServerInitialized follows, then OnPlayerConnected for the guest.</summary>
        public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
        {
            // connections and useNat are ignored here, and a second guest is closed while one is
            // connected, whereas Unity's InitializeServer accepts up to that many incoming
            // connections.
            TcpListener server = new TcpListener(IPAddress.Loopback, listenPort);
            try { server.Start(); }
            catch (SocketException e)
            {
                Debug.Log("InitializeServer: " + e.Message);
                return NetworkConnectionError.CreateSocketOrThreadFailure;
            }
            listener = server;
            isServer = true;
            Post(() => Engine.SendMessage("OnServerInitialized"));
            Background(() =>
            {
                while (true)
                {
                    TcpClient guest = server.AcceptTcpClient();
                    Post(() =>
                    {
                        if (listener != server || peer != null) { guest.Close(); return; }
                        Read(guest);
                        Engine.SendMessage("OnPlayerConnected");
                    });
                }
            });
            return NetworkConnectionError.NoError;
        }

        /// <summary>OnConnectedToServer or OnFailedToConnect follows; an address off this machine fails without a try.</summary>
        public static NetworkConnectionError Connect(string ip, int remotePort)
        {
            IPAddress address;
            TcpClient host = new TcpClient();
            try
            {
                if (!IPAddress.TryParse(ip, out address) || !IPAddress.IsLoopback(address)) throw new SocketException();
                host.Connect(address, remotePort);
            }
            catch (SocketException)
            {
                host.Close();
                Post(() => Engine.SendMessage("OnFailedToConnect", NetworkConnectionError.ConnectionFailed));
                return NetworkConnectionError.NoError;
            }
            Post(() =>
            {
                isClient = true;
                Read(host);
                Engine.SendMessage("OnConnectedToServer");
            });
            return NetworkConnectionError.NoError;
        }

        /// <summary>Closes the connection and stops listening; this side gets OnDisconnectedFromServer.</summary>
        public static void Disconnect()
        {
            bool wasConnected = isServer || isClient;
            Close();
            if (wasConnected) Post(() => Engine.SendMessage("OnDisconnectedFromServer", NetworkDisconnection.Disconnected));
        }

        internal static void Close()
        {
            if (listener != null) listener.Stop();
            if (peer != null) peer.Close();
            listener = null;
            peer = null;
            isServer = isClient = false;
        }

        internal static void Send(string line)
        {
            try
            {
                if (peer == null) return;
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(line + "\n");
                peer.GetStream().Write(bytes, 0, bytes.Length);
            }
            catch (IOException e) { Debug.Log("RPC: " + e.Message); }
        }

        static void Read(TcpClient connection)
        {
            peer = connection;
            StreamReader reader = new StreamReader(connection.GetStream());
            Background(() =>
            {
                string line;
                try { while ((line = reader.ReadLine()) != null) { string call = line; Post(() => Receive(call)); } }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
                Post(() =>
                {
                    if (peer != connection) return;
                    bool server = isServer;
                    peer = null;
                    isClient = false;
                    if (server) Engine.SendMessage("OnPlayerDisconnected");
                    else Engine.SendMessage("OnDisconnectedFromServer", NetworkDisconnection.LostConnection);
                });
            });
        }

        static void Receive(string line)
        {
            string[] parts = line.Split('\t');
            object[] args = parts.Skip(1).Select(p => p[0] == 'i'
                ? (object)(p.Length == 1 ? new int[0] : p.Substring(1).Split(',').Select(int.Parse).ToArray())
                : Uri.UnescapeDataString(p.Substring(1))).ToArray();
            foreach (NetworkView view in Engine.objects.Select(o => o.GetComponent<NetworkView>()).Where(v => v != null).ToList())
                foreach (MonoBehaviour b in view.gameObject.Components.OfType<MonoBehaviour>())
                {
                    MethodInfo m = b.GetType().GetMethod(parts[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (m != null && m.IsDefined(typeof(RPC))) Engine.Call(b, parts[0], args);
                }
        }

        static void Post(Action action) { Engine.inbox.Enqueue(action); }

        static void Background(Action action)
        {
            new Thread(() => { try { action(); } catch (SocketException) { } catch (ObjectDisposedException) { } }) { IsBackground = true }.Start();
        }
    }
}

namespace UnityEngine.Networking
{
    public static class NetworkServer
    {
        /// <summary>
        /// Empty in this stub; Unity's Reset clears the NetworkServer's static state.
        /// </summary>
        public static void Reset() { }
    }
}
