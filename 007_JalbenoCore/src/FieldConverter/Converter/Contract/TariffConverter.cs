/*
 * Exposes the name of a ts_DataPersoParameter as a single field under the "tariff." prefix.
 * ContractTypeConverter reaches it through its "tariff." sub-converter, passing a contract type's
 * PersoParameter or a typed null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Contract;

public class TariffConverter : ConverterBase<ts_DataPersoParameter>
{
    private static readonly Dictionary<string, IConverterField> m_fieldsLookup;

    static TariffConverter()
    {
        // Only Name is defined, so any other name after "tariff." has no matching field.
        var list = new List<IConverterField>
        {
            new DynamicConverterField<ts_DataPersoParameter>("Name", Resources.TariffConverter_NameDescription, (data, setting, dict) => data.Name),
        };

        m_fieldsLookup = list.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);
    }


    public TariffConverter(ts_DataPersoParameter data)
        : base(data)
    {
    }

    public TariffConverter(IList<ts_DataPersoParameter> data)
        : base(data)
    {
    }

    public TariffConverter(IEnumerable<ts_DataPersoParameter> data)
        : base(data)
    {
    }

    /// <summary>
    /// Matches the key ContractTypeConverter uses for its sub-converter.
    /// </summary>
    public override string FieldNamePrefix => "tariff.";

    public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;
}
