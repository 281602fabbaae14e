/*
 * Category attribute that hands its value, together with this assembly's
 * Resources.ResourceManager, to the framework base class for lookup.
 */
using Jalbeno.Framework;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.Localization
{
    public class LocalizedCategoryAttribute : LocalizedCategoryAttributeBase
    {
        #region Constructors

        public LocalizedCategoryAttribute(string value)
            : base(value, Resources.ResourceManager)
        {
        }

        #endregion 
    }
}
