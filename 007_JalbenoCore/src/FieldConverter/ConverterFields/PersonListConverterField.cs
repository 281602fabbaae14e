/*
 * Produces a text value listing the active persons of a period taken from the source object.
 * GetPersons first loads persons through a PersonFilter restricted to active persons and, when
 * configured, to given contract types, contract groups and contact categories resolved from
 * ts_evt.DataCache. It then drops every person with a cast in the period, except casts of ignored
 * activity types. It also drops every person with a person status entry in the period, except
 * entries with ignored status values or types. The remaining persons go to one ContactConverter,
 * which ConverterTools renders according to the field settings, and database reads use
 * ts_evt.aktConnection.
 */
namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Framework.Annotations;
    using Framework.Converter.Interfaces;
    using Framework.Tools;
    using DataClasses;
    using DataClasses.Dispo;
    using DataClasses.Global;
    using DataClasses.Perso;
    using DataClasses.Personal;
    using DataClasses.Security;
    using DataTypes.Enums;
    using ConverterFieldSettings;
    using ConverterFields.Base;
    using Tools;

    public class PersonListConverterField<T> : ConverterFieldBase<T>
    {
        /// <summary>
        /// Maps a data object to the period whose persons, casts and status entries are considered.
        /// </summary>
        private readonly Func<T, Zeitraum> m_periodFunc;

        public PersonListConverterField(string fieldName, Func<T, Zeitraum> periodFunc)
        {
            Name = fieldName;

            m_periodFunc = periodFunc;
        }

        public override string Name { get; }

        public override Type SettingsType => typeof(PersonListConverterFieldSettings);

        public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            var result = string.Empty;

            // Only a PersonListConverterFieldSettings whose Settings holds a
            // PersonListConverterFieldInnerSetting is accepted; FieldConverterParameters and null
            // both give an empty string.
            if (parameter is not PersonListConverterFieldSettings { Settings: PersonListConverterFieldInnerSetting settings })
            {
                return result;
            }

            // The period function runs once per call, and that same period drives the load and
            // both filters.
            var converter = new ContactConverter(GetPersons(settings, m_periodFunc(data)));
            return ConverterTools.GetValueViaConverterFieldSetting(parameter, converter);
        }

        public override string Description => "";

        private IEnumerable<ts_DataPerson> GetPersons(PersonListConverterFieldInnerSetting settings, Zeitraum period)
        {
            var prefilteredContacts = LoadContactsPrefiltered(settings, period);
            return PerformLinqFilteringOnPrefilteredContacts(prefilteredContacts, period, settings);
        }

        private ts_DataPerson_C LoadContactsPrefiltered(PersonListConverterFieldInnerSetting settings, Zeitraum period)
        {
            // Each ID list becomes filter objects only when it has entries: for a null list,
            // `?.Count > 0` compares null with 0 and is false, so null and empty lists both pass
            // null.
            return new ts_DataPerson_C(ts_evt.aktConnection, new PersonFilter
            {
                Period = period,
                ActiveInactiveFilter = FilterActiveInactivePersons.ActiveOnly,
                ContractTypes = settings.ContractTypeIds?.Count > 0 ? ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataContractType_C, ts_DataContractType>(settings.ContractTypeIds) : null,
                ContractGroups = settings.ContractModuleGroupIds?.Count > 0
                                                                                     ? ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(settings.ContractModuleGroupIds)
                                                                                     : null,
                ContactCategories = settings.ContactCategoryIds?.Count > 0
                                                                                     ? ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataContactCategory_C, ts_DataContactCategory>(settings.ContactCategoryIds)
                                                                                     : null
            });
        }

        private IEnumerable<ts_DataPerson> PerformLinqFilteringOnPrefilteredContacts(IEnumerable<ts_DataPerson> prefilteredContacts, Zeitraum period, PersonListConverterFieldInnerSetting settings)
        {
            var result = prefilteredContacts;
            // Activity types are looked up by name; when the lookup gives null, the ignore list is
            // null, and every cast in the period then removes its person.
            result = FilterContactsByCast(result, period, TreeViewHelper.GetAuffTypesByNames(settings.AnywayActivityTypeNames, false, false)?
                                                                                                          .Select(t => t.ActivityTypeId)
                                                                                                          .ToList());

            // Runs on the persons left after the cast filter, so a person must pass both steps to
            // remain.
            result = FilterContactsByPersStatus(result, period, settings.AnywayStatusStatus, settings.AnywayStatusTypes?.Select(n => n.ShiftTypeId).ToList());

            return result;
        }

        [NotNull]
        private IEnumerable<ts_DataPerson> FilterContactsByCast([NotNull] IEnumerable<ts_DataPerson> contactsToFilter, Zeitraum period, [CanBeNull] IList<int> ignoreActivityTypeIds)
        {
            // Load all casts assigned to the passed contacts during passed period
            IEnumerable<ts_DataCast> casts = new ts_DataCast_C(ts_evt.aktConnection, new CastFilter
            {
                Period = period,
                Persons = contactsToFilter
            }).AsEnumerable();
            
            // Removes casts of ignored activity types from the set that causes exclusion, so those
            // casts never remove a person.
            if (ignoreActivityTypeIds?.Count > 0)
            {
                casts = casts.Where(c => ignoreActivityTypeIds.All(id => id != c.Activity.ActivityType.ActivityTypeId));
            }

            // Built eagerly into a hash set, so the casts query runs here, and the returned
            // sequence only keeps the deferred Where over contactsToFilter.
            var persIdsToFilter = casts.Select(c => c.PersonId).Distinct().ToHashSet();

            // Keeps a person only when no remaining cast carries their ID. Example: casts exist
            // for persons 4 and 7, and the only cast of person 7 has ignored activity type 12, so
            // person 4 is dropped and person 7 is kept.
            return contactsToFilter.Where(c => persIdsToFilter.All(id => id != c.PersonId));
        }

        [NotNull]
        private IEnumerable<ts_DataPerson> FilterContactsByPersStatus([NotNull] IEnumerable<ts_DataPerson> contactsToFilter, Zeitraum period, [CanBeNull] IList<eStatusStatus> ignorePersStatusStatusIds, [CanBeNull] IList<int> ignorePersStatusTypeIds)
        {
            // Load all persstatus assigned to the passed persons during passed period
            IEnumerable<ts_DataPersStatus> persstatus = new ts_DataPersStatus_C(ts_evt.aktConnection, new PersStatusFilter
                                                                                                               {
                                                                                                                   Period = period,
                                                                                                                   Persons = contactsToFilter
                                                                                                               })
                                                                                .AsEnumerable();

            // The two ignore lists narrow the status entries one after the other, so an entry
            // excludes its person only if both its StatusStatus and its ShiftTypeId are outside
            // the ignore lists.
            if (ignorePersStatusStatusIds?.Count > 0)
            {
                persstatus = persstatus.Where(e => ignorePersStatusStatusIds.All(s => s != e.StatusStatus));
            }

            if (ignorePersStatusTypeIds?.Count > 0)
            {
                persstatus = persstatus.Where(e => ignorePersStatusTypeIds.All(t => t != e.ShiftTypeId));
            }

            var persIdsToFilter = persstatus.Select(s => s.PersonId).Distinct().ToHashSet();

            // Same exclusion as in FilterContactsByCast: a person remains only when none of the
            // remaining status entries belongs to them.
            return contactsToFilter.Where(c => persIdsToFilter.All(id => id != c.PersonId));
        }

        [CanBeNull]
        private IEnumerable<ts_DataContactCategory> GetContactCategoriesFilterSetting([CanBeNull] IList<int> contactCategoryIds,
                                                                                      CollectivesOrPersonsFilter collectivesOrPersons)
        {
            // No contact categories and both should be included
            if ((contactCategoryIds?.Count ?? 0) == 0 && collectivesOrPersons == CollectivesOrPersonsFilter.Both)
                return null;

            // Load contact categories
            var categories = (contactCategoryIds?.Count ?? 0) <= 0
                                 ? ts_evt.DataCache.GetMasterDataList<ts_DataContactCategory_C, ts_DataContactCategory>()
                                 : ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataContactCategory_C, ts_DataContactCategory>(contactCategoryIds);

            // Apply collective filters
            if (collectivesOrPersons == CollectivesOrPersonsFilter.Both)
            {
                return categories;
            }

            if (collectivesOrPersons == CollectivesOrPersonsFilter.Persons)
            {
                return categories.Where(c => !c.IsCollectiv);
            }

            if (collectivesOrPersons == CollectivesOrPersonsFilter.Collectives)
            {
                return categories.Where(c => c.IsCollectiv);
            }

            return null;
        }
    }
}
