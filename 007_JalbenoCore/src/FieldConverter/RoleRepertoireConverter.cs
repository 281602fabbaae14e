/*
 * Declares a class that has only a public parameterless constructor and no other members.
 */
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    public class RoleRepertoireConverter
    {
        #region Constructors

        public RoleRepertoireConverter()
        {
        }
        #endregion
    }
}
