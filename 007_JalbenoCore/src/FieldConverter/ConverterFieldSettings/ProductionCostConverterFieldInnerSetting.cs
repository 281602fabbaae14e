/*
 * Holds the Name that ProductionCostConverterFieldSetting copies from
 * FieldConverterParameters.Item.
 */
namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    public class ProductionCostConverterFieldInnerSetting
    {
        public string Name { get; set; }
    }
}
