/*
 * Empty marker attribute that may only be placed on a module.
 */
namespace SigurdsScrap.NetcodePatcher
{
    [System.AttributeUsage(System.AttributeTargets.Module)]
    internal class NetcodePatchedAssemblyAttribute : System.Attribute
    {
    }
}
