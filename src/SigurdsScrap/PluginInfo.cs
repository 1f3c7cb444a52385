/*
 * Compile-time constants holding the plugin's identifier, display name and version string.
 */
namespace SigurdsScrap
{
    public static class PluginInfo
    {
        public const string PLUGIN_GUID = "SigurdsScrap";
        public const string PLUGIN_NAME = "SigurdsScrap";
        public const string PLUGIN_VERSION = "0.1.0";
    }
}
