/*
 * Passes the given resource path and this assembly's resource manager to the shared display-name
 * attribute base.
 */
using Jalbeno.Framework;

namespace Jalbeno.Dispo
{
    public class LocalizedDisplayNameAttribute : LocalizedDisplayNameAttributeBase
    {
        public LocalizedDisplayNameAttribute(string path) : base(path, Properties.Resources.ResourceManager)
        {
            
        }
    }
}
