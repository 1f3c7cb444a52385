// Stand-in for the engine's networking library. There is one process, so an Rpc runs where it is
// called and sends nothing.
namespace Unity.Netcode
{
    public class NetworkBehaviour : UnityEngine.MonoBehaviour
    {
        /// <summary>Set by the host's side.</summary>
        public bool IsOwner { get; set; }
        public bool IsServer { get; set; }
        public virtual void OnNetworkSpawn() { }
    }

    public enum SendTo { Everyone, Server, NotServer }

    public class RpcAttribute : System.Attribute { public RpcAttribute(SendTo target) { } }
}
