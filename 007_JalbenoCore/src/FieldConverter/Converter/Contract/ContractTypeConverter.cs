/*
 * Maps a ts_DataContractType to named text fields and to a nested tariff converter. The field
 * table and the sub-converter table are built once in the static constructor and shared by every
 * instance. The overrides hand ConverterBase the "contracttype" prefix, the field lookup and the
 * "tariff." entry, which passes the contract type's PersoParameter on to TariffConverter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Contract;

public class ContractTypeConverter : ConverterBase<ts_DataContractType>
{
    /// <summary>
    /// Keyed by field name without regard to case, so "weeklyhours" and "WeeklyHours" reach the
    /// same field.
    /// </summary>
    [NotNull]
    private static readonly Dictionary<string, IConverterField> m_fieldsLookUp;
    [NotNull]
    private static readonly Dictionary<string, Func<ts_DataContractType, IConverter>> m_subConverterFunctions;

    static ContractTypeConverter()
    {
        // Number fields carry a .NET format string: "N2" gives two decimals with group separators
        // (37.5 becomes 37.50 in an English culture), and "0" gives a whole number.
        // NumberOfWorkdays reads DateTime.Now, so its value depends on when the field is
        // evaluated. DebitServicesCount returns the same value as DebitServicesCountPerWeek and is
        // marked obsolete in favour of it.
        var list = new List<IConverterField>
        {
            new DynamicConverterField<ts_DataContractType>("Name", Resources.ContractTypeConverter_Name_Description,
                (data, setting, dict) => data.Name),
            new DynamicConverterField<ts_DataContractType>("Description", Resources.ContractTypeConverter_Description_Description,
                (data, setting, dict) => data.Note),
            new DynamicEnumConverterField<ts_DataContractType>("Type", Resources.ContractTypeConverter_Type_Description,
                data => (Enum)data.ContractTypesCategory, null),
            new DynamicNumberConverterField<ts_DataContractType>("WeeklyHours",
                data => data.WoSollAz, "N2"),
            new DynamicNumberConverterField<ts_DataContractType>("WorkPercent",  data => data.WorkPercent, "N2"),
            new DynamicNumberConverterField<ts_DataContractType>("NumberOfWorkdays",  data => data.GetNumberOfWorkdays(DateTime.Now), "0"),
            new DynamicNumberConverterField<ts_DataContractType>("Dues", data => data.Dues, "N2"),
            new DynamicNumberConverterField<ts_DataContractType>("DebitServicesCount",  data => data.DebitServicesCountPerWeek, "N2"){Obsolete=new ObsoleteAttribute("DebitServicesCountPerWeek")},
            new DynamicNumberConverterField<ts_DataContractType>("DebitServicesCountPerWeek",  data => data.DebitServicesCountPerWeek, "N2"),
            new DynamicNumberConverterField<ts_DataContractType>("DebitServicesCountPerMonth",  data => data.DebitServicesCountPerMonth, "N2"),
            new DynamicNumberConverterField<ts_DataContractType>("DebitServicesCountPerSeason",  data => data.DebitServicesCountPerSeason, "N2"),
            new DynamicConverterField<ts_DataContractType>("InfoCode",  (data, settings) => data.InfoCode)
        };

        // ToDictionary throws on duplicate names, and here two names that differ only in case also
        // count as duplicates; an exception in a static constructor makes the type unusable.
        m_fieldsLookUp = list.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);
        // The cast picks TariffConverter's single-item constructor, because a bare null would be
        // ambiguous between its three overloads. A null contract type therefore still yields a
        // converter.
        m_subConverterFunctions = new Dictionary<string, Func<ts_DataContractType, IConverter>>
        {
            {"tariff.", a => a == null ? new TariffConverter((ts_DataPersoParameter)null) : new TariffConverter(a.PersoParameter)}
        };
    }

    public ContractTypeConverter([CanBeNull] ts_DataContractType data)
        : base(data)
    {
    }

    public ContractTypeConverter(IList<ts_DataContractType> data)
        : base(data)
    {
    }
    public ContractTypeConverter(IEnumerable<ts_DataContractType> data)
        : base(data)
    {
    }

    /// <summary>
    /// Has no trailing dot, unlike the "tariff." key above.
    /// </summary>
    public override string FieldNamePrefix => "contracttype";

    public override Dictionary<string, IConverterField> Fields => m_fieldsLookUp;

    public override Dictionary<string, Func<ts_DataContractType, IConverter>> SubConverter => m_subConverterFunctions;
}
