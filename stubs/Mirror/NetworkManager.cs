// Stand-in for Mirror's NetworkManager: StartHost makes this process server and local client, StartClient reaches no other machine, ServerChangeScene loads the scene through SceneManager, and the virtual callbacks run as Mirror runs them.
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Mirror
{
    public class NetworkManager : MonoBehaviour
    {
        enum NetworkMode { Offline, ServerOnly, ClientOnly, Host }

        public static NetworkManager singleton { get; internal set; }
        public static string networkSceneName = "";

        public bool dontDestroyOnLoad = true;
        public bool autoCreatePlayer = true;
        public string networkAddress = "localhost";
        public int maxConnections = 100;
        public GameObject playerPrefab;
        public Transport transport;
        [Scene] public string offlineScene = "";
        [Scene] public string onlineScene = "";

        NetworkMode networkMode;
        string loadingSceneName;
        bool startHostClientAfterLoading;

        /// <summary>Connections that have a player object.</summary>
        public int numPlayers { get { return NetworkServer.connections.Values.Count(c => c.identity != null); } }

        public virtual void Awake()
        {
            if (singleton != null && singleton != this)
            {
                Debug.LogWarning("A NetworkManager exists already; the new one destroys itself");
                Destroy(gameObject);
                return;
            }
            singleton = this;
            if (transport == null) transport = GetComponent<Transport>();
            Transport.active = transport;
            if (dontDestroyOnLoad) DontDestroyOnLoad(gameObject);
        }

        public virtual void OnDestroy()
        {
            if (loadingSceneName != null) SceneManager.sceneLoaded -= OnSceneLoaded;
            if (singleton == this) singleton = null;
        }

        public void StartServer()
        {
            if (NetworkServer.active)
            {
                Debug.LogWarning("The server is running already");
                return;
            }
            networkMode = NetworkMode.ServerOnly;
            // Mirror's NetworkServer.Listen takes maxConnections as a limit, but this call passes
            // none.
            NetworkServer.Listen();
            OnStartServer();
            if (!LoadOnlineScene()) NetworkServer.SpawnObjects();
        }

        /// <summary>Starts the server and joins it with this process's own client as connection 0.</summary>
        public void StartHost()
        {
            if (NetworkServer.active || NetworkClient.active)
            {
                Debug.LogWarning("Server or client is running already");
                return;
            }
            networkMode = NetworkMode.Host;
            NetworkServer.Listen();
            OnStartServer();
            if (LoadOnlineScene())
            {
                startHostClientAfterLoading = true;
                return;
            }
            NetworkServer.SpawnObjects();
            StartHostClient();
        }

        bool LoadOnlineScene()
        {
            if (string.IsNullOrWhiteSpace(onlineScene) || Utils.IsSceneActive(onlineScene)) return false;
            ServerChangeScene(onlineScene);
            return true;
        }

        void StartHostClient()
        {
            NetworkClient.active = true;
            NetworkConnectionToClient conn = NetworkServer.AddLocalConnection();
            foreach (NetworkIdentity identity in NetworkServer.spawned.Values) NetworkClient.QueueHostSpawn(identity);
            OnStartClient();
            OnServerConnect(conn);
            OnClientConnect();
        }

        /// <summary>The transport reaches no other machine, so the connection attempt fails on the next frame.</summary>
        public void StartClient()
        {
            if (NetworkClient.active)
            {
                Debug.LogWarning("The client is running already");
                return;
            }
            networkMode = NetworkMode.ClientOnly;
            NetworkClient.active = true;
            OnStartClient();
            Debug.Log("Connecting to " + networkAddress + ": no other machine can be reached");
            StartCoroutine(FailConnectionNextFrame());
        }

        IEnumerator FailConnectionNextFrame()
        {
            yield return null;
            NetworkClient.Disconnect();
        }

        public void StopHost()
        {
            StopClient();
            StopServer();
        }

        public void StopServer()
        {
            if (!NetworkServer.active) return;
            OnStopServer();
            NetworkServer.Shutdown();
            networkMode = NetworkMode.Offline;
            networkSceneName = "";
            if (!string.IsNullOrWhiteSpace(offlineScene)) SceneManager.LoadScene(offlineScene);
        }

        public void StopClient()
        {
            if (networkMode == NetworkMode.Offline || networkMode == NetworkMode.ServerOnly) return;
            networkMode = networkMode == NetworkMode.Host ? NetworkMode.ServerOnly : NetworkMode.Offline;
            NetworkClient.Disconnect();
            OnStopClient();
            NetworkClient.Shutdown();
            if (networkMode == NetworkMode.Offline && !string.IsNullOrWhiteSpace(offlineScene) && !Utils.IsSceneActive(offlineScene))
            {
                SceneManager.LoadScene(offlineScene);
            }
        }

        /// <summary>
        /// Loads the scene for the server and the host client. Once it is loaded, its scene objects
        /// are spawned, OnServerSceneChanged runs, and the host client becomes ready again
        /// (OnClientSceneChanged).
        /// </summary>
        public virtual void ServerChangeScene(string newSceneName)
        {
            if (string.IsNullOrWhiteSpace(newSceneName))
            {
                Debug.LogError("ServerChangeScene needs a scene name");
                return;
            }
            NetworkServer.SetAllClientsNotReady();
            networkSceneName = newSceneName;
            OnServerChangeScene(newSceneName);
            if (NetworkClient.active) OnClientChangeScene(newSceneName, SceneOperation.Normal, false);
            if (loadingSceneName == null) SceneManager.sceneLoaded += OnSceneLoaded;
            loadingSceneName = newSceneName;
            // Mirror loads the scene with SceneManager.LoadSceneAsync and sends a scene message to
            // the clients. This stub uses SceneManager.LoadScene and sends nothing, so
            // OnSceneLoaded runs once Unity finishes that load.
            SceneManager.LoadScene(newSceneName);
        }

        void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
        {
            if (loadingSceneName == null || !Utils.IsSceneActive(loadingSceneName)) return;
            SceneManager.sceneLoaded -= OnSceneLoaded;
            loadingSceneName = null;
            if (NetworkServer.active)
            {
                NetworkServer.SpawnObjects();
                OnServerSceneChanged(networkSceneName);
            }
            if (startHostClientAfterLoading)
            {
                startHostClientAfterLoading = false;
                if (NetworkServer.active) StartHostClient();
            }
            else if (NetworkClient.active)
            {
                OnClientSceneChanged();
            }
        }

        /// <summary>Stops server and client and clears the static state, so a new manager starts clean.</summary>
        public static void ResetStatics()
        {
            if (singleton != null) singleton.StopHost();
            NetworkClient.Shutdown();
            NetworkServer.Shutdown();
            singleton = null;
            networkSceneName = "";
        }

        public virtual void OnStartServer() { }
        public virtual void OnStopServer() { }
        public virtual void OnStartClient() { }
        public virtual void OnStopClient() { }
        public virtual void OnServerConnect(NetworkConnectionToClient conn) { }

        /// <summary>Destroys the objects of the connection that left.</summary>
        public virtual void OnServerDisconnect(NetworkConnectionToClient conn) { NetworkServer.DestroyPlayerForConnection(conn); }

        /// <summary>
        /// Mirror calls NetworkServer.SetClientReady here, which also spawns the server's objects
        /// for that connection. This stub only sets the flag.
        /// </summary>
        public virtual void OnServerReady(NetworkConnectionToClient conn) { conn.isReady = true; }

        public virtual void OnServerAddPlayer(NetworkConnectionToClient conn)
        {
            // Mirror places the player at the GetStartPosition transform when there is one and
            // renames it with the connection id. This stub instantiates the prefab as it is.
            NetworkServer.AddPlayerForConnection(conn, Instantiate(playerPrefab));
        }

        public virtual void OnServerChangeScene(string newSceneName) { }
        public virtual void OnServerSceneChanged(string sceneName) { }

        public virtual void OnClientConnect()
        {
            // Mirror skips both calls once the client has loaded a scene and calls Ready only when
            // not ready. This stub always calls both.
            NetworkClient.Ready();
            if (autoCreatePlayer) NetworkClient.AddPlayer();
        }

        public virtual void OnClientDisconnect() { StopClient(); }
        public virtual void OnClientChangeScene(string newSceneName, SceneOperation sceneOperation, bool customHandling) { }

        public virtual void OnClientSceneChanged()
        {
            // Mirror calls Ready only while connected and not ready, and AddPlayer only when there
            // is no local player. This stub calls both each time.
            NetworkClient.Ready();
            if (autoCreatePlayer) NetworkClient.AddPlayer();
        }
    }
}
