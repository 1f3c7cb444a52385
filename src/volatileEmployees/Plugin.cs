/*
 * BepInEx entry point that, on Awake, runs each non-public method in its own assembly that is
 * marked with RuntimeInitializeOnLoadMethod.
 */
using BepInEx;
using System.Reflection;
using UnityEngine;

namespace volatileEmployees
{
    /// <summary>
    /// The constants below give BepInEx the plugin's GUID, name and version.
    /// </summary>
    [BepInPlugin(modGUID, modName, modVersion)]
    public class Plugin : BaseUnityPlugin
    {
        public const string modGUID = "jalmedex.SigurdsScrap";
        public const string modName = "SigurdsScrap";
        public const string modVersion = "1.0.0";

        private void Awake()
        {
            NetcodePatcher();
        }

        private void NetcodePatcher()
        {
            var types = Assembly.GetExecutingAssembly().GetTypes();
            foreach (var type in types)
            {
                // Only non-public instance and static methods are scanned; public ones are
                // skipped.
                var methods = type.GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
                foreach (var method in methods)
                {
                    var attributes = method.GetCustomAttributes(typeof(RuntimeInitializeOnLoadMethodAttribute), false);
                    if (attributes.Length > 0)
                    {
                        // Called with a null target and no arguments.
                        method.Invoke(null, null);
                    }
                }
            }
        }
    }
}
