/*
 * Builds a ResourceObjectConverter for either one resource object or a sequence of them, passing
 * the argument unchanged to the matching constructor.
 */
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.FieldConverter
{
    public class ResourceObjectConverterFactory : Jalbeno.Framework.Converter.Interfaces.IConverterFactory<ts_DataResourceObject, ResourceObjectConverter>
    {
        public ResourceObjectConverter CreateConverter(ts_DataResourceObject data)
        {
            return new ResourceObjectConverter(data);
        }

        public ResourceObjectConverter CreateConverter(IEnumerable<ts_DataResourceObject> data)
        {
            return new ResourceObjectConverter(data);
        }
    }
}
