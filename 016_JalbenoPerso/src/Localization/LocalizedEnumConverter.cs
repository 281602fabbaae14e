using System;
using Jalbeno.Framework.Localization;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.Localization
{
    /// <summary>
    /// Shows enum values of type t with captions taken from this assembly's resources.
    /// </summary>
    internal class LocalizedEnumConverter : ResourceEnumConverter
    {
        #region Constructors

        /// <summary>
        /// Creates new instance of LocalizedEnumConverter class.
        /// </summary>
        /// <param name="t"></param>
        public LocalizedEnumConverter( Type t )
            : base( t, Resources.ResourceManager )
        {
        }

        #endregion 
    }
}
