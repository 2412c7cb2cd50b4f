// Stand-in for Unity Netcode for GameObjects (Unity.Netcode): the members the scripts call. No sockets, as there is
// no other machine to talk to: starting as host or client spawns the scene's player object as the local player.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Unity.Netcode
{
    public class NetworkBehaviour : MonoBehaviour
    {
        public bool IsOwner { get; internal set; }
        public bool IsLocalPlayer { get; internal set; }
        public ulong OwnerClientId { get; internal set; }
        public virtual void OnNetworkSpawn() { }
    }

    public class NetworkTransport : MonoBehaviour { }

    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager Singleton { get; private set; }
        // Netcode's NetworkConfig.PlayerPrefab: here the scene's inactive player object.
        public GameObject PlayerPrefab;
        public bool IsServer { get; private set; }
        public bool IsHost { get; private set; }
        public bool IsClient { get; private set; }

        void Awake() => Singleton = this;

        public bool StartServer()
        {
            SetMode(true, false, false);
            // Always true here. Netcode's start methods return false when they cannot start, such
            // as when one is already running.
            return true;
        }

        public bool StartHost()
        {
            SetMode(true, true, true);
            Spawn(true, 0);
            return true;
        }

        public bool StartClient()
        {
            SetMode(false, false, true);
            Spawn(true, 1);
            return true;
        }

        public void Shutdown()
        {
            Spawn(false, 0);
            SetMode(false, false, false);
        }

        void SetMode(bool server, bool host, bool client) => (IsServer, IsHost, IsClient) = (server, host, client);

        // Activates the player, or deactivates it, and gives each NetworkBehaviour on it and its children to the local client.
        void Spawn(bool spawned, ulong clientId)
        {
            PlayerPrefab.SetActive(spawned);
            var player = Scene.objects.Where(o => IsUnder(o.transform, PlayerPrefab.transform));
            foreach (var behaviour in player.SelectMany(o => o.components.OfType<NetworkBehaviour>()).ToList())
            {
                behaviour.IsOwner = behaviour.IsLocalPlayer = spawned;
                behaviour.OwnerClientId = clientId;
                if (spawned)
                {
                    behaviour.OnNetworkSpawn();
                }
            }
        }

        static bool IsUnder(Transform transform, Transform root) =>
            transform == root || (transform.parent != null && IsUnder(transform.parent, root));
    }
}
