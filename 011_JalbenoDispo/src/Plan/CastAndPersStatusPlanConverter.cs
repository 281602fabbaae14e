using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Dispo.Plan
{
    /// <summary>
    /// Konvertiert MS Word Templates in CastAndPersStatus- 
    /// Plänen anhand eines Template Strings.
    /// </summary>
    public class CastAndPersStatusPlanConverter : ConverterBase<CastAndPersStatusPlanGeneratorSettings>
    {
        /// <summary>
        /// Erstellt einen Konverter für die übergebenen Einstellungen.
        /// </summary>
        /// <param name="data">Einstellungen für den Datensatz</param>
        public CastAndPersStatusPlanConverter(CastAndPersStatusPlanGeneratorSettings data) : base(data)
        {
        }

        /// <summary>
        /// Feldname-Prefix
        /// </summary>
        public override string FieldNamePrefix => "CastAndPersStatusPlan";

        /// <summary>
        /// Alle verwendeten Felder: Key ist der Feldname, Value ein IConverterField
        /// </summary>
        private static readonly Dictionary<String, IConverterField> FieldsLookup = new List<IConverterField>
                {
                    new DynamicConverterField<CastAndPersStatusPlanGeneratorSettings>(
                        "filtercaptions",
                        (pgsettings, cfsetting) => CastAndPersStatusPlanConverter.GetFilterCaption(pgsettings))
                }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Alle verwendeten Felder: Key ist der Feldname, Value ein IConverterField
        /// </summary>
        public override Dictionary<String, IConverterField> Fields => FieldsLookup;

        /// <summary>
        /// Alle Sub Konverter: Key ist der Feldname, Value der SubConverter (Setting, Sichtbarkeit etc.)
        /// Bei Directkonvertern (direkte Konverter für z.B. Number.xxx, Date.xxx) ist der Key der Funktionsname.
        /// </summary>
        private static readonly Dictionary<String, Func<CastAndPersStatusPlanGeneratorSettings, IConverter>> SubConverterLookup =
            new Dictionary<String, Func<CastAndPersStatusPlanGeneratorSettings, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {
                    "production.", settings => settings != null ? settings.Production != null
                            ? (IConverter)new ProductionConverter(settings.Production, settings.Period)
                            : new EmptyConverter() : new ProductionConverter(null, ts_DateTime.BaseDatePeriod)
                },
                { "person.", settings => settings != null ? settings.Person != null 
                    ? (IConverter)new ContactConverter(settings.Person) 
                    : new EmptyConverter() : new ContactConverter((ts_DataPerson)null) },
                { "period.", settings => settings != null ? new PeriodConverter(settings.Period)
                                                         : new PeriodConverter(default(Zeitraum)) }
            };        

        /// <summary>
        /// Alle Sub Konverter: Key ist der Feldname, Value der SubConverter (Setting, Sichtbarkeit etc.)
        /// </summary>
        public override Dictionary<String, Func<CastAndPersStatusPlanGeneratorSettings, IConverter>> SubConverter => SubConverterLookup;

        /// <summary>
        /// Reihenfolge der zu erfragenden mehrreichigen-DirectSubConverter. Die Funktionsnamen müssen in der Overrideliste
        /// vorhanden sein.
        /// </summary>
        private static readonly List<Func<CastAndPersStatusPlanGeneratorSettings, IConverter>> DirectSubConverterLookup = new List<Func<CastAndPersStatusPlanGeneratorSettings, IConverter>>() {
                    settings => new CommonDocumentDataConverter(new CommonDocumentData()),
                   item => item != null ? new ActivityBasedPlanBaseConverter(Tuple.Create(item.Plan, item.Period))
                                        : (IConverter)new ActivityBasedPlanBaseConverter(null)
               };

        /// <summary>
        /// Reihenfolge der zu erfragenden mehrreichigen-DirectSubConverter. Die Funktionsnamen müssen in der Overrideliste
        /// vorhanden sein.
        /// </summary>
        protected override List<Func<CastAndPersStatusPlanGeneratorSettings, IConverter>> DirectSubConverter => DirectSubConverterLookup;

        /// <summary>
        /// Fetcht und konvertiert einen bestimmten Wert
        /// aus eine Platzhalterzeile (z.B. *date.short=*)
        /// </summary>
        /// <param name="fieldContent">Platzhalterzeile</param>
        /// <param name="fieldName">Feldname</param>
        /// <param name="settings">Einstellungen für den Datensatz</param>
        private static string GetFieldValue(string fieldContent, string fieldName, CastAndPersStatusPlanGeneratorSettings settings)
        {
            // A null or empty placeholder line yields an empty string, and no converter is built.
            if (String.IsNullOrEmpty(fieldContent))
            {
                return String.Empty;
            }
            // The match ignores case, the same way the field and sub-converter lookups do. Only
            // the first occurrence of the bracketed name is handled.
            int index = fieldContent.IndexOf("[" + fieldName + "]", StringComparison.OrdinalIgnoreCase);
            // If the bracketed name is absent, the line is evaluated unchanged.
            if (index >= 0)
            {
                // The skipped length is the name plus its two brackets. For the field name "abc",
                // the cut after the match starts 5 characters past index.
                fieldContent = fieldContent.Left(index - 1) + fieldContent.Substring(index + 2 + fieldName.Length);
            }
            // Each call builds a fresh converter with the same settings, so this evaluation does
            // not advance or disturb the caller's converter.
            var converter = new CastAndPersStatusPlanConverter(settings);
            // The converter is moved to its first record before evaluation, because EvaluateString
            // works on the current record.
            converter.MoveNext();

            // The remaining placeholders in the line are resolved through this converter's fields
            // and sub-converters, such as production., person. and period.
            return converter.EvaluateString(fieldContent);
        }

        /// <summary>
        /// Ermittelt den Auflistung-Filtertext in CastAndPersStatus-Templates. Stichwort: filtercaptions
        /// </summary>
        /// <param name="settings">Settings welche weitere Daten enthalten.</param>
        /// <returns>Auflistung-Filtertext für CastAndPersStatus.</returns>
        private static string GetFilterCaption(CastAndPersStatusPlanGeneratorSettings settings) =>
            (settings.ActivityTypes == null ? string.Empty : settings.ActivityTypesCaption)
            .Add(settings.Period.GetOverlappingSeasons().JoinToString(", ", s => s.Name), " ")
            .Add(settings.Production == null ? string.Empty : settings.Production.OriginalTitle,
                Environment.NewLine + Dispo.Properties.Resources.CastAndPersStatusPlanConverter_GetFilterCaption_Production + " ")
            .Add(settings.Role == null ? string.Empty : settings.Role.Name,
                Environment.NewLine + Dispo.Properties.Resources.CastAndPersStatusPlanConverter_GetFilterCaption_Role + " ")
            .Add(settings.Person == null ? string.Empty : settings.Person.Fullname,
                Environment.NewLine)
            .Add(settings.RoleTypes == null || !settings.RoleTypes.Any() ? string.Empty : TreeViewHelper.GetRoleTypesCaptions(settings.RoleTypes.ToList()),
                Environment.NewLine + Dispo.Properties.Resources.CastAndPersStatusPlanConverter_GetFilterCaption_TaskArea + " ")
            .Add(settings.Stages == null ? string.Empty : settings.StageCaption,
                Environment.NewLine + Dispo.Properties.Resources.CastAndPersStatusPlanConverter_GetFilterCaption_Stage + " ");
    }
}
