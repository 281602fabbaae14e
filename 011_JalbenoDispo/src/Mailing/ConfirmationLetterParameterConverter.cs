/*
 * Exposes a ConfirmationLetterParameter to the field converter framework under the "parameters."
 * prefix. Templates can use the template's file name without its extension and the template's
 * name. Names starting with "period." are handed to a PeriodConverter built for the parameter's
 * Period. Both lookup tables are static, built once and matched case-insensitively, so every
 * instance shares them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Mailing
{
  public class ConfirmationLetterParameterConverter : ConverterBase<ConfirmationLetterParameter>
  {
    private static Dictionary<string, IConverterField> FieldsLookup;
    private static Dictionary<string, Func<ConfirmationLetterParameter, IConverter>> SubConverterLookup;

    static ConfirmationLetterParameterConverter()
    {
      // Both fields return null when no template is set. For a FileName of "letters/Confirm.docx",
      // TemplateFileName yields "Confirm".
      FieldsLookup = new IConverterField[]{
        new DynamicConverterField<ConfirmationLetterParameter>("TemplateFileName", (parameter, setting) => parameter.Template == null ? null :Path.GetFileNameWithoutExtension(parameter.Template.FileName)),
        new DynamicConverterField<ConfirmationLetterParameter>("TemplateName", (parameter, setting) => parameter.Template == null ? null : parameter.Template.Name)
        }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);
      SubConverterLookup = new Dictionary<string, Func<ConfirmationLetterParameter, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                { "period.", GetPeriodConverter }
            };
    }

    /// <summary>
    /// A null parameter still gets a converter over default(Zeitraum) instead of a null
    /// sub-converter.
    /// </summary>
    private static IConverter GetPeriodConverter(ConfirmationLetterParameter parameter)
    {
      if (parameter == null)
      {
        return new PeriodConverter(default(Zeitraum));
      }
      return new PeriodConverter(parameter.Period);
    }

    public ConfirmationLetterParameterConverter(ConfirmationLetterParameter data) : base(data)
    {
    }

    public ConfirmationLetterParameterConverter([CanBeNull] IList<ConfirmationLetterParameter> data) : base(data)
    {
    }

    public ConfirmationLetterParameterConverter([CanBeNull] IEnumerable<ConfirmationLetterParameter> data) : base(data)
    {
    }

    /// <summary>
    /// Field names in templates are written with this prefix, for example
    /// "parameters.TemplateName".
    /// </summary>
    public override string FieldNamePrefix
    {
      get
      {
        return "parameters.";
      }
    }

    public override Dictionary<string, IConverterField> Fields
    {
      get
      {
        return FieldsLookup;
      }
    }

    public override Dictionary<string, Func<ConfirmationLetterParameter, IConverter>> SubConverter
    {
      get
      {
        return SubConverterLookup;
      }
    }
  }
}
