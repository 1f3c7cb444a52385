// Stand-in for the plug-in loader.
namespace BepInEx
{
    public class BepInPlugin : System.Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = Version;
        }

        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }
    }

    /// <summary>
    /// Unlike BepInEx's class, this gives no Logger or Config.
    /// </summary>
    public class BaseUnityPlugin : UnityEngine.MonoBehaviour { }
}
