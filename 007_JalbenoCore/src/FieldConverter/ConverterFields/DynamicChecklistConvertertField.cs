/*
 * Renders a checklist as text for an object of type T, with the items supplied by a delegate
 * passed to the constructor. GetValue picks a path by the settings type:
 * ChecklistConverterFieldSettings filters by owner group IDs, availability and status, while
 * FieldConverterParameters filters by owner groups looked up by name in the data cache. Any other
 * setting, including null, yields an empty string. Both paths fetch items through the overridable
 * GetListData, treat a null result as an empty list, sort by Sort and hand the list to
 * CheckListItemConverter, whose output ConverterTools formats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// Kann die Checkliste ausgeben, jedoch die Liste als Function übergeben
    /// </summary>
    public class DynamicChecklistConvertertField<T> : ConverterFieldBase<T>
    {
        /// <summary>
        /// Can stay null because fieldName defaults to null, and Name returns it unchanged.
        /// </summary>
        private readonly string m_fieldName;
        private readonly string m_description;

        /// <summary>
        /// Receives the data object and the settings dictionary, and runs once per GetValue call
        /// through GetListData.
        /// </summary>
        private readonly Func<T, IDictionary<string, object>, IEnumerable<ts_DataCheckListItem>> m_getListFunction;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="funcAllChecklistItems">Function für die Einträge der Checkliste</param>
        /// <param name="fieldName">Name des Feldes</param>
        /// <param name="description">Beschreibung des Felds</param>
        public DynamicChecklistConvertertField(
            [NotNull] Func<T, IDictionary<string, object>, IEnumerable<ts_DataCheckListItem>> funcAllChecklistItems,
            string fieldName = null, string description = null)
        {
            // Only a null description falls back to the default text; an empty string is kept.
            m_description = description ?? "Liste der Checklisteneinträge";
            m_getListFunction = funcAllChecklistItems;
            m_fieldName = fieldName;
        }

        /// <summary>
        /// Name des Feldes
        /// </summary>
        public override string Name => m_fieldName;

        /// <summary>
        /// Beschreibung des Feldes
        /// </summary>
        public override string Description => m_description;

        /// <summary>
        /// SettingsType des Feldes
        /// </summary>
        public override Type SettingsType => typeof(ChecklistConverterFieldSettings);

        /// <summary>
        /// Sucht anhand der übergebenen Parameter der Checklisteneinträge.
        /// </summary>		
        /// <param name="data">Die Checklisteneinträge</param>
        /// <param name="parameter">Einstellungen für die Ausgabe</param>
        /// <param name="settingsDictionary">Settings Dictionary</param>
        /// <returns>Einen String welcher die Checklisteneinträge enthält</returns>
        public override string GetValue(T data, [CanBeNull] IConverterFieldSetting parameter,
            IDictionary<string, object> settingsDictionary)
        {
            // A null parameter matches no case and so ends in the default branch.
            switch (parameter)
            {
                case ChecklistConverterFieldSettings checklistParameters:
                    return GetValueByChecklistConverterFieldSetting(checklistParameters, data, settingsDictionary);
                case FieldConverterParameters fieldConverterParameters:
                    return GetValueByFieldConverterParameters(fieldConverterParameters, data, settingsDictionary);
                default:
                    return string.Empty;
            }
        }

        private string GetValueByChecklistConverterFieldSetting(ChecklistConverterFieldSettings paras, T data,
            IDictionary<string, object> settingsDictionary)
        {
            // Checkliste anhand des übergebenen Objekts(SolutionDocument,Planungsangebot,Angebot, Condition usw.)
            var checklist = GetListData(data, settingsDictionary) ?? Enumerable.Empty<ts_DataCheckListItem>();

            // Settings must hold a ChecklistConverterFieldInnerSettings, otherwise this cast
            // throws.
            var innerSettings = (ChecklistConverterFieldInnerSettings)paras.Settings;
            // An empty filter collection or a null flag skips that criterion, and the active
            // filters combine as AND. For example, GroupIds {3} with OnlyAvailable true keeps only
            // available items of group 3.
            if (innerSettings.GroupIds.Count > 0)
            {
                checklist = checklist.Where(n => innerSettings.GroupIds.Contains(n.OwnerGroupId));
            }

            // Null keeps both available and unavailable items.
            if (innerSettings.OnlyAvailable != null)
            {
                checklist = checklist.Where(n => n.Available == innerSettings.OnlyAvailable.Value);
            }

            if (innerSettings.ItemStatus.Count > 0)
            {
                checklist = checklist.Where(n => innerSettings.ItemStatus.Contains(n.Status));
            }

            // The filters are lazy and run only at ToList, once. OrderBy is stable, so items with
            // equal Sort keep the delegate's order.
            var converter = new CheckListItemConverter(checklist.OrderBy(n => n.Sort).ToList());
            return ConverterTools.GetValueViaConverterFieldSetting(paras, converter);
        }
        
        /// <summary>
        /// Liefert die Checklisteneinträge für das übergebene Objekt
        /// </summary>
        [CanBeNull]
        protected virtual IEnumerable<ts_DataCheckListItem> GetListData(T data, IDictionary<string, object> settingsDictionary)
        {
            // The delegate may return null; both callers replace that with an empty sequence.
            return m_getListFunction(data, settingsDictionary);
        }

        private string GetValueByFieldConverterParameters(FieldConverterParameters fieldConverterParameters, T data,
            IDictionary<string, object> settingsDictionary)
        {
            var checklist = GetListData(data, settingsDictionary) ?? Enumerable.Empty<ts_DataCheckListItem>();

            // The OwnerGroup parameter value is matched against group names with EqualsAnyIC.
            var paraOwner = fieldConverterParameters.Parameters.GetOrDefault("OwnerGroup");
            var owner =
                ts_evt.DataCache.GetDataByNames<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(paraOwner,
                    (g, s) => g.Name.EqualsAnyIC(s));
            // With no matching groups found, the list stays unfiltered. This path compares
            // OwnerGroup objects, while the other path compares OwnerGroupId values.
            if (owner != null)
            {
                checklist = checklist.Where(g => owner.Contains(g.OwnerGroup));
            }

            var converter = new CheckListItemConverter(checklist.OrderBy(n => n.Sort).ToList());

            return ConverterTools.GetValueViaFieldConverterParameters(fieldConverterParameters, converter);
        }
    }
}
