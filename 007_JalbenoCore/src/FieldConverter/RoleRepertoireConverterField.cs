/*
 * Builds one comma-separated text for a role by evaluating a format string against each entry of
 * the role's repertoire. GetValue reads the filter and format through GetParameterData and fetches
 * the repertoire. It can narrow that list with GetFilteredRepertoireEntries, then walks it with a
 * RepertoireItemConverter and joins every non-empty evaluation.
 */
namespace Jalbeno.Core.FieldConverter;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;

public class RoleRepertoireConverterField : ConverterFieldBase<ts_DataRole>
{
    private struct ParameterData
    {
        public string Filter { get; set; }
        public string Format { get; set; }
    }

    public override string Name => "repertoireentries";
    public override Type SettingsType => null;

    public override string GetValue(ts_DataRole data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
    {
        var param = GetParameterData((FieldConverterParameters)parameter);
        // Without a format there is nothing to render, so the repertoire is not looked up and the
        // field yields an empty string.
        if (string.IsNullOrEmpty(param.Format))
        {
            return string.Empty;
        }

        var repertoire = CastRepertoire.GetRepertoireByRole(data);

        if (!string.IsNullOrEmpty(param.Filter))
        {
            repertoire = GetFilteredRepertoireEntries(repertoire, param.Filter);
        }

        var enumerator = new RepertoireItemConverter(repertoire);
        var first = true;
        var result = string.Empty;
        // Evaluations that are null or empty are dropped without leaving a separator, and the flag
        // puts ", " only between kept texts. Results "A", "" and "B" therefore become "A, B", and
        // no kept text gives an empty string.
        while (enumerator.MoveNext())
        {
            var tmp = enumerator.EvaluateString(param.Format);
            if (!string.IsNullOrEmpty(tmp))
            {
                if (!first)
                {
                    result += ", ";
                }

                result += tmp;
                first = false;
            }
        }
        return result;
    }
    
    private IList<RepertoireItem> GetFilteredRepertoireEntries(IList<RepertoireItem> repertoireData, string filter)
    {
        if (string.IsNullOrEmpty(filter))
        {
            return repertoireData;
        }

        // Only the filter value isrepertoire, compared with EqualsIC, narrows the list, keeping
        // entries flagged IsRepertoire; any other non-empty filter leaves the list unchanged.
        if (filter.EqualsIC("isrepertoire"))
        {
            return repertoireData.Where(r => r.IsRepertoire).ToList();
        }

        return repertoireData;
    }

    private ParameterData GetParameterData(FieldConverterParameters parameter)
    {
        // The filter is read from the named parameter filter with GetOrDefault; the format is the
        // parameter's own Format.
        return new ParameterData
        {
            Filter = parameter.Parameters.GetOrDefault("filter"),
            Format = parameter.Format
        };
    }

    public override string Description => Properties.Resources.RoleRepertoireConverterField_Description;
}
