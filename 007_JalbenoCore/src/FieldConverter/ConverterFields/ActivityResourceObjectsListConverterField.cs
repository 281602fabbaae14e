/*
 * Renders the resource objects assigned to an activity as a list field. GetValue picks a path by
 * setting type. Typed settings filter by sets of owner-group ids, categories, resource ids and
 * resource-type ids. FieldConverterParameters filter by names, looked up in the data cache or
 * loaded through a resource filter. Both paths sort by resource name, then display name, before
 * handing the list to an ActivityResourceObjectsConverter and ConverterTools.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter.Converter.Activity;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// Enhält Informationen über die Ressource, die einer Aktivität zugeordnet ist.
    /// </summary>
    public class ActivityResourceObjectsListConverterField<T> : DynamicListConverterField<T, ts_DataActivityResourceObject, ActivityResourceObjectsConverter>
    {
        /// <summary>
        /// Initialisiert die Klasse <see cref="ActivityResourceObjectsListConverterField{T}" />.
        /// </summary>
        /// <param name="name">Der Name der Eigenschaft.</param>
        /// <param name="getListFunction">Die Methode anhand der die Daten dieses Objects erhalten werden.</param>
        /// <param name="getConverterFunction">Die Methode anhand der das Converter-Objeckt erstellt wird.</param>
        /// <param name="equalsItemFunction">Die Vergleichsmethode.</param>
        public ActivityResourceObjectsListConverterField([NotNull] string name, Func<T, IEnumerable<ts_DataActivityResourceObject>> getListFunction, [NotNull] Func<T, IEnumerable<ts_DataActivityResourceObject>, IConverter> getConverterFunction, [NotNull] Func<ts_DataActivityResourceObject, string[], bool> equalsItemFunction)
            : base(name, getListFunction, getConverterFunction, equalsItemFunction)
        {
        }

        /// <summary>
        /// Initialisiert die Klasse <see cref="ActivityResourceObjectsListConverterField{T}" />.
        /// </summary>
        /// <param name="name">Der Name der Eigenschaft.</param>
        /// <param name="description">Die Beschreibung der Eigenschaft, z.B. was die Eigenschaft macht und für welchzweck sie sichnehmen lässt.</param>
        /// <param name="getListFunction">Die Methode anhand der die Daten dieses Objects erhalten werden.</param>
        /// <param name="getConverterFunction">Die Methode anhand der das Converter-Objeckt erstellt wird.</param>
        /// <param name="equalsItemFunction">Die Vergleichsmethode.</param>
        public ActivityResourceObjectsListConverterField([NotNull] string name, [CanBeNull] string description, Func<T, IEnumerable<ts_DataActivityResourceObject>> getListFunction, [NotNull] Func<T, IEnumerable<ts_DataActivityResourceObject>, IConverter> getConverterFunction, [NotNull] Func<ts_DataActivityResourceObject, string[], bool> equalsItemFunction)
            : base(name, description, getListFunction, getConverterFunction, equalsItemFunction)
        {
        }

        /// <summary>
        /// Gibt die Type des Settings-Objektes zurück.
        /// </summary>
        /// <inheritdoc />
        public override Type SettingsType => typeof(ActivityResourceObjectsListConverterFieldSettings);

        /// <summary>
        /// Liefert die Daten für die Eigenschaft.
        /// </summary>
        /// <param name="data">Das Objekt, zu dem diese Eigenschaft gehört.</param>
        /// <param name="parameter">Optionaler Parameter.</param>
        /// <param name="settingsDictionary">Einstellungsdictionary.</param>
        /// <returns>Dekodierten Wert für die Eigenschaft.</returns>
        public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            // The typed path is taken only when the inner settings also have the expected type.
            // Otherwise the parameter falls through to the checks below.
            if (parameter is ActivityResourceObjectsListConverterFieldSettings 
                && (parameter as ActivityResourceObjectsListConverterFieldSettings).Settings is ActivityResourceObjectsListConverterFieldInnerSettings)
            {
                return GetValueByActivityResourceObjectConverterFieldSetting((ActivityResourceObjectsListConverterFieldSettings)parameter, data, settingsDictionary);
            }

            if (parameter is FieldConverterParameters)
            {
                return GetValueByFieldConverterParameters((FieldConverterParameters)parameter, data, settingsDictionary);
            }

            // Null and any other setting type give an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Applies each filter in turn, so they combine as AND. A null or empty filter list leaves
        /// the resources unchanged.
        /// </summary>
        private string GetValueByActivityResourceObjectConverterFieldSetting(ActivityResourceObjectsListConverterFieldSettings parameter, T data, IDictionary<string, object> settingsDictionary)
        {
            var innerSettings = (ActivityResourceObjectsListConverterFieldInnerSettings)parameter.Settings;

            // Materialised once, so the count check and each filter work on a list rather than
            // re-running the list source.
            var resources = GetListData(data, settingsDictionary).ToList();

            // With no resources the converter is never created. The parameter path has no such
            // early exit.
            if (resources.Count == 0)
            {
                return string.Empty;
            }

            if (innerSettings.GroupIds != null && innerSettings.GroupIds.Count > 0)
            {
                var groupIds = innerSettings.GroupIds.ToHashSet();
                // Example: GroupIds [2] keeps a resource whose OwnerId is 2 and drops one whose
                // OwnerId is 5. The hash set makes each membership test a single lookup.
                resources = resources.Where(aro => groupIds.Contains(aro.ResourceObject.Resource.OwnerId)).ToList();
            }

            if (innerSettings.Categories != null && innerSettings.Categories.Count > 0)
            {
                var categorys = innerSettings.Categories.ToHashSet();
                resources = resources.Where(aro => categorys.Contains(aro.ResourceObject.Resource.ResourceType.ResourceTypeCategory.Category)).ToList();
            }

            if (innerSettings.ResourceIds != null && innerSettings.ResourceIds.Count > 0)
            {
                var resourceIds = innerSettings.ResourceIds.ToHashSet();
                resources = resources.Where(aro => resourceIds.Contains(aro.ResourceObject.ResourceId)).ToList();
            }

            if (innerSettings.ResourceTypeIds != null && innerSettings.ResourceTypeIds.Count > 0)
            {
                var resourceTypeIds = innerSettings.ResourceTypeIds.ToHashSet();
                resources = resources.Where(aro => resourceTypeIds.Contains(aro.ResourceObject.Resource.ResourceType.ResourceTypeId)).ToList();
            }

            // Ties on resource name are broken by display name, so objects of the same resource
            // stay together.
            var converter = new ActivityResourceObjectsConverter(resources.OrderBy(n => n.ResourceObject.Resource.Name).ThenBy(n => n.ResourceObject.DisplayName).ToList());

            return ConverterTools.GetValueViaConverterFieldSetting(parameter, converter);
        }

        /// <summary>
        /// Builds a deferred query. Each named filter adds a Where only when its input yields
        /// something, and the whole chain runs once at the ToList further down.
        /// </summary>
        private string GetValueByFieldConverterParameters(FieldConverterParameters fieldConverterParameters, T data, IDictionary<string, object> settingsDictionary)
        {
            var resources = GetListData(data, settingsDictionary);

            #region [DefaultDispoOVProfile]

            // Ownergroup = ...
            var ownerGroupName = fieldConverterParameters.Parameters.GetOrDefault("OwnerGroup");
            // The raw parameter value and a case-insensitive name comparer go to the cache lookup.
            // A null result leaves the resources unfiltered.
            var ownerGroups = ts_evt.DataCache.GetDataByNames<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(ownerGroupName, (g, s) => g.Name.EqualsAnyIC(s));
            if (ownerGroups != null)
            {
                // Matches with Contains on the owner group object itself rather than on an id.
                resources = resources.Where(g => ownerGroups.Contains(g.ResourceObject.Resource.Owner));
            }

            // ResourceTypes = ...
            var resourceTypeNames = fieldConverterParameters.Parameters.GetOrDefault("ResourceTypes");
            var resourceTypes = ts_evt.DataCache.GetDataByNames<ts_DataResourceType_C, ts_DataResourceType>(resourceTypeNames, (g, s) => g.Name.EqualsAnyIC(s));
            if (resourceTypes != null)
            {
                resources = resources.Where(g => resourceTypes.Contains(g.ResourceObject.Resource.ResourceType));
            }

            // Resources = ...
            var resourceNames = fieldConverterParameters.Parameters.GetOrDefault("Resources");
            // This filter alone builds a ts_DataResource_C from ts_evt.aktConnection with a
            // ResourceFilter on Name, instead of using the data cache.
            if (string.IsNullOrEmpty(resourceNames) == false)
            {
                var rfi = new ResourceFilter() { Name = resourceNames };
                var resourcen = new ts_DataResource_C(ts_evt.aktConnection, rfi);
                if (resourcen != null)
                {
                    resources = resources.Where(g => resourcen.Contains(g.ResourceObject.Resource));
                }
            }

            // Categorys = ...
            var categoryNames = fieldConverterParameters.Parameters.GetOrDefault("Categorys");
            if (string.IsNullOrEmpty(categoryNames) == false)
            {
                // Each resource's category is converted to a string and compared with EqualsAnyIC
                // against the raw parameter value, without any lookup.
                resources = resources.Where(g => (g.ResourceObject.Resource.ResourceType.ResourceTypeCategory.Category).ConvertToString().EqualsAnyIC(categoryNames));
            }

            #endregion

            // The deferred filters execute here. An empty result still reaches the converter,
            // unlike on the settings path.
            var converter = new ActivityResourceObjectsConverter(resources.OrderBy(n => n.ResourceObject.Resource.Name).ThenBy(n => n.ResourceObject.DisplayName).ToList());

            return ConverterTools.GetValueViaFieldConverterParameters(fieldConverterParameters, converter);
        }
    }
}
