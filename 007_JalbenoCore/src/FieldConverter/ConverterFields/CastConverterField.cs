/*
 * Sets up a DynamicCastConverterField over ts_DataActivity named "cast", taking its entries from
 * GetCastWithoutCanceled and passing the activity itself through as the second selector.
 */
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public class CastConverterField : DynamicCastConverterField<ts_DataActivity>
    {
        public CastConverterField()
            : base(
                (a, b) => a.GetCastWithoutCanceled(),
                a => a,
                "cast",
                Resources.CastConverterField_Description)
        {
        }
    }
}
