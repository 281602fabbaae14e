using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter;

/// <summary>
/// Converter für Zuschläge
/// </summary>
public class BonusConverter : ConverterBase<ts_DataBonus>
{
    /// <summary>
    /// Dictionary mit allen Zuschlag-Feldern
    /// </summary>
    private static readonly Dictionary<string, IConverterField> ConverterFieldDictionary = new IConverterField[]
    {
        new DynamicConverterField<ts_DataBonus>("name", (bonus, setting) => bonus.Name),
        new DynamicConverterField<ts_DataBonus>("shortName", (bonus, setting) => bonus.ShortName),
        new DynamicConverterField<ts_DataBonus>("longName", (bonus, setting) => bonus.LongName),
        new DynamicConverterField<ts_DataBonus>("unit", (bonus, setting) => bonus.Unit),
        new DynamicConverterField<ts_DataBonus>("isPresenceBonus", (bonus, setting) => bonus.IsPresenceBonus ? "1" : "0"),
        new DynamicConverterField<ts_DataBonus>("isostunitasignable", (bonus, setting) => bonus.IsCostUnitAssignable == ts_DataBonus.CostUnitAssignableMode.NotAssignable ? "0" : "1"),
        new DynamicConverterField<ts_DataBonus>("isCostunitAssignable", (bonus, setting) => bonus.IsCostUnitAssignable == ts_DataBonus.CostUnitAssignableMode.NotAssignable ? "0" : "1"),
        new DynamicConverterField<ts_DataBonus>("module", (bonus, setting) => bonus.Module.ToString()),
        new DynamicConverterField<ts_DataBonus>("multiplier", (bonus, setting) => bonus.Multiplier.ToString()),
        new DynamicConverterField<ts_DataBonus>("isDayFeeMultiplier", (bonus, setting) => bonus.IsDayFeeMultiplier ? "1" : "0"),
        new DynamicEnumConverterField<ts_DataBonus>("fixCostunitType", bonus => bonus.FixCostUnitType, (string)null),
        new DynamicConverterField<ts_DataBonus>("fixCostUnitTypeValue", (bonus, setting) => bonus.FixCostUnitType == null ? string.Empty : $"{(long)bonus.FixCostUnitType}"),
        new DynamicConverterField<ts_DataBonus>("FixCostUnit", (bonus, setting) => bonus.FixCostUnit != null ? bonus.FixCostUnit.Number : string.Empty),
    }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Einstiegspunkt für Converter
    /// </summary>
    /// <param name="data">Daten</param>
    public BonusConverter(ts_DataBonus data) : base(data)
    {
    }

    /// <summary>
    /// Einstiegspunkt für Converter
    /// </summary>
    /// <param name="data">Daten</param>
    public BonusConverter(IList<ts_DataBonus> data) : base(data)
    {
    }

    /// <summary>
    /// Einstiegspunkt für Converter
    /// </summary>
    /// <param name="data">Daten</param>
    public BonusConverter(IEnumerable<ts_DataBonus> data) : base(data)
    {
    }

    /// <summary>
    /// Prefix vor allen Feldern
    /// </summary>
    public override string FieldNamePrefix => "bonus.";

    /// <summary>
    /// Alle verfügbaren Felder
    /// </summary>
    public override Dictionary<string, IConverterField> Fields => ConverterFieldDictionary;
}
