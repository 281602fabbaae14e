/*
 * Passes the given resource path and this assembly's resource manager to the shared description
 * attribute base.
 */
using Jalbeno.Framework;

namespace Jalbeno.Dispo
{
    public class LocalizedDescriptionAttribute : LocalizedDescriptionAttributeBase
    {
        public LocalizedDescriptionAttribute(string path) : base(path, Properties.Resources.ResourceManager)
        {
            
        }
    }
}
