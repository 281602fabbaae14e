/*
 * Display-name attribute that hands its resource path, together with this assembly's
 * Resources.ResourceManager, to the framework base class for lookup.
 */
using Jalbeno.Framework;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.Localization
{
    public class LocalizedDisplayNameAttribute : LocalizedDisplayNameAttributeBase
    {
        #region Constructors

        public LocalizedDisplayNameAttribute(string path)
            : base(path, Resources.ResourceManager)
        {
        }

        #endregion 
    }
}
