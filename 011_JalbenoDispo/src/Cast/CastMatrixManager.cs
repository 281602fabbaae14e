/*
 * Builds and edits a cast matrix for one production over a period. Load finds the seasons that
 * overlap the period and loads the roles, which can be narrowed by owner groups, the
 * production-team flag and a stored role-type filter. It then loads the activities of the
 * production's child productions and the cast entries for those activities and roles, and hands
 * everything to CastMatrix. Later edits go through the cast service. The two validate methods
 * collect unsavable casts, raise ValidationError, save the dirty entries and keep m_cm in step.
 * Load must run before any member that reads m_cm, m_seasons or m_rolesDict.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.History;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Cast;

/// <summary>
///     Verwaltung einer Besetzungsmatrix.
/// </summary>
public partial class CastMatrixManager
{
    #region fields

    /// <summary>
    /// Wrapped in Lazy, so the container lookup runs on the first access to Value, not when the
    /// manager is constructed.
    /// </summary>
    private readonly Lazy<IHistoryService> m_lazyHistoryService = new Lazy<IHistoryService>(() => Dependency.Resolve<IHistoryService>());

    /// <summary>
    /// Set only by Load; null until Load has run once.
    /// </summary>
    private CastMatrix m_cm;
    /// <summary>
    /// Seasons overlapping the loaded period; GetAllRoleNotes walks them in this order.
    /// </summary>
    private List<ts_DataSeason> m_seasons;
    private ts_DataCast_C m_castDAL;
    private IList<ts_DataOwnerGroup> m_groups;
    private IList<ts_DataRole> m_roles;
    /// <summary>
    /// Same roles as m_roles, keyed by RoleId; CopyCast uses it to skip source casts whose role was
    /// not loaded.
    /// </summary>
    private IDictionary<int, ts_DataRole> m_rolesDict;
    private readonly ICastService m_castService;
    /// <summary>
    /// Cache of the stored role-type selection; null means the user setting has not been read yet,
    /// or no setting exists.
    /// </summary>
    private IList<ts_DataRoleType> m_roleTypeFilter;
    private List<string> m_activityTypeFilterData;

    #endregion

    #region instance methods

    /// <summary>
    /// Initializes a new instance of the <see cref="CastMatrixManager"/> class.
    /// </summary>
    public CastMatrixManager()
    {
        // Resolved once; every check, save, delete and cancel below goes through this service.
        m_castService = Dependency.Resolve<ICastService>();
    }

    public bool CheckContractedAndRealPerformanceCount([NotNull] ts_DataPerson person, Date date, [NotNull] ts_DataRole role, out int limit, out int countPerformances)
    {
        // The Date is converted to DateTime for the service. GetDefaultCast adds a performance-sum
        // description when this returns true.
        return m_castService.CheckContractedAndRealPerformanceCount(person, date.ToDateTime(), role, out limit, out countPerformances);
    }

    /// <summary>
    /// Initialisiert die Besetzungsmatrix.
    /// </summary>
    public void Load(ts_DataProduction production, Zeitraum period, [CanBeNull] IList<ts_DataOwnerGroup> groups, [CanBeNull] IEnumerable<ts_DataLocation> stages,
        bool? withProductionTeam, bool showCanceled, bool showCanceledActivities, bool showState, bool useRoleTypeFilter, bool showFees, [CanBeNull] IEnumerable<ts_DataActivityType> activityTypes,
        [CanBeNull] IEnumerable<ts_DataVariant> variants)
    {
        // Set before the season check, so Groups keeps the new value even when the season check
        // below throws.
        Groups = groups;

        // The ApplicationException stops Load before anything else is replaced, so m_cm and the
        // role fields keep their values from any earlier Load.
        m_seasons = ts_DataSeason_C.GetOverlappingSeasons(period).ToList();

        if (m_seasons.Count == 0)
            throw new ApplicationException("No Season");

        var roleFilter = new RoleFilter
        {
            Productions = new[] { production },
            ProductionTeam = withProductionTeam,
            Owners = groups,
        };

        if (useRoleTypeFilter)
            roleFilter.RoleType = RoleTypeFilter is null or { Count: 0 } ? (IEnumerable<ts_DataRoleType>)null : RoleTypeFilter;
        var roleDAL = new ts_DataRole_C(ts_evt.aktConnection, roleFilter);

        // Non-short-circuit | on bools; both flags are read, with the same result as ||. Bonus
        // data is loaded whenever state or fees are shown.
        if (showState | showFees)
            roleDAL.LoadRoleBonus();

        m_roles = roleDAL;
        // ToDictionary throws ArgumentException if two loaded roles share a RoleId.
        m_rolesDict = m_roles.ToDictionary(n => n.RoleId);

        // Activities are looked up for the child productions of the production's parts, not for
        // the production itself. A production without parts is rejected with the resource message.
        var productions = production.ProductionParts.Select(n => n.ChildProduction).ToList();
        if (productions.Count == 0)
            throw new Exception(string.Format(Properties.Resources.CastMatrixManager_Load_ProductionDataCorrupt, production));

        var activityFilter = new ActivityFilter(period)
        {
            Productions = productions,
            Stages = stages,
            IncludeParentChildProductions = false,
            Categories = activityTypes,
            Variants = variants,
            Preload = ActivityFilter.PreLoading.Location | ActivityFilter.PreLoading.ActivityType,
        };

        // Status is cleared to null only when canceled activities are requested; otherwise it
        // keeps the value ActivityFilter set on construction.
        if (showCanceledActivities)
            activityFilter.Status = null;

        var dalActivities = new ts_DataActivity_C(ts_evt.aktConnection, activityFilter, null);

        // The activity collection itself and the loaded roles are passed in, so the cast query
        // covers exactly the matrix's columns and rows. Canceled cast is included when state or
        // canceled entries are shown.
        var castFilter = new CastFilter
        {
            Groups = groups,
            Activities = dalActivities,
            WithCanceledActivities = true,
            WithCanceledCast = (showState | showCanceled),
            Roles = m_roles,
            WithEmptyRole = true,
            PreloadPersons = true,
            ShowCastWithoutRights = true,
        };

        // WithCover is set true only when fees are hidden; otherwise it keeps the filter's
        // default.
        if (!showFees)
            castFilter.WithCover = true;

        if (showState | showFees)
        {
            // Showing state or fees also needs the PersonAGirl preload and the contracts of the
            // cast persons.
            castFilter.Preload |= CastFilter.PreLoading.PersonAGirl;
            castFilter.PreloadContracts = true;
        }

        // The roles are already loaded in m_roles, so they are not preloaded a second time through
        // the cast filter.
        castFilter.PreloadRoles = false;

        m_castDAL = new ts_DataCast_C(ts_evt.aktConnection, castFilter, null);
        // Rows follow CastMatrix.OrderRoles. ShowEmptyRow is read at this moment, so changing it
        // later takes effect only on the next Load.
        m_cm = new CastMatrix(CastMatrix.OrderRoles(production, m_roles).ToList(), dalActivities, m_castDAL, showFees, showState, ShowEmptyRow, period, groups);
    }

    public bool ShowEmptyRow { get; set; }

    /// <summary>
    /// Stored as an int array of RoleTypeId values under the "CastMatrix" setting key.
    /// </summary>
    public IList<ts_DataRoleType> RoleTypeFilter
    {
        get
        {
            if (m_roleTypeFilter == null)
            {
                int[] ids = ts_DataSetting_C.GetUserSetting<int[]>("CastMatrix", "RoleTypeFilter");
                // A missing setting returns null without caching, so the next get reads the
                // setting again.
                if (ids == null)
                    return null;

                m_roleTypeFilter = new List<ts_DataRoleType>(ids.Length);
                foreach (int id in ids)
                {
                    // Ids the data cache cannot resolve are dropped. For example, stored ids 3 and
                    // 7 with only 3 known give a one-element list.
                    var roleType = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRoleType_C, ts_DataRoleType>(id);
                    if (roleType != null)
                        m_roleTypeFilter.Add(roleType);
                }
            }

            return m_roleTypeFilter;
        }

        set
        {
            // value must not be null, because Select throws before anything is cached or stored.
            // The ids are persisted, and the list is kept as the cache.
            int[] ids = value.Select(n => n.RoleTypeId).ToArray();
            m_roleTypeFilter = value;
            ts_DataSetting_C.SetUserSetting("CastMatrix", "RoleTypeFilter", ids);
        }
    }

    public List<string> ActivityTypeFilterData
    {
        get
        {
            // Falls back to null when nothing is stored; a null is not cached, so each get reads
            // the setting again until a value is set.
            if (m_activityTypeFilterData == null)
                m_activityTypeFilterData = ts_DataSetting_C.GetUserSetting("CastMatrix", "ActivityTypeFilterData", (List<string>)null);

            return m_activityTypeFilterData;
        }

        set
        {
            // The list is persisted before it is cached; if SetUserSetting throws, the cached
            // value stays unchanged.
            ts_DataSetting_C.SetUserSetting("CastMatrix", "ActivityTypeFilterData", value);
            m_activityTypeFilterData = value;
        }
    }

    [CanBeNull]
    public string GetRoleNote(BasicCastPositionDataGroup bs, ts_DataSeason season)
    {
        // Passing false asks for existing data only; when the season has none, the
        // null-conditional yields a null note.
        var data = bs.GetSeasonData(season, false);
        return data?.Note;
    }

    public void SetRoleNote(BasicCastPositionDataGroup bs, ts_DataSeason season, string note)
    {
        // Passing true is relied on to yield season data that can be written; the note is saved
        // immediately.
        var data = bs.GetSeasonData(season, true);
        data.Note = note;
        data.Save();
    }

    public bool HasRoleNotes([NotNull] BasicCastPositionDataGroup bs)
    {
        // Looks at every entry in bs.Data, while GetAllRoleNotes only visits the loaded seasons,
        // so the two can disagree for seasons outside the period.
        return bs.Data.Any(d => !string.IsNullOrEmpty(d.Value.Note));
    }

    public IEnumerable<(ts_DataSeason season, string note)> GetAllRoleNotes([NotNull] BasicCastPositionDataGroup bs)
    {
        // A deferred iterator: m_seasons is read when the caller enumerates, not when the method
        // is called.
        foreach (var season in m_seasons)
        {
            string note = GetRoleNote(bs, season);
            if (!string.IsNullOrEmpty(note))
                yield return (season, note);
        }
    }

    /// <summary>
    /// Die zugrundeliegende Besetzungsmatrix.
    /// </summary>
    public CastMatrix CastMatrix => m_cm;

    public IList<ts_DataOwnerGroup> Groups
    {
        get { return m_groups; }

        set
        {
            // Assigns when either side is null or the sequences differ. An element-wise equal list
            // keeps the existing reference.
            if (m_groups == null || value == null || !m_groups.SequenceEqual(value))
                m_groups = value;
        }
    }

    /// <summary>
    /// Speichert eine Besetzung.
    /// </summary>
    /// <param name="cast">The cast.</param>
    public void SaveCast(ts_DataCast cast)
    {
        // On a failed save, the in-memory changes are rolled back before the error text is thrown.
        if (!cast.Save(out string error))
        {
            cast.RejectChanges();
            throw new Exception(error);
        }
    }

    /// <summary>
    /// Kopiert alle Besetzungen einer Veranstaltung.
    /// </summary>
    public void CopyCast(ts_DataActivity sourceActivity, ts_DataActivity targetActivity)
    {
        // The target must be one of the matrix's activities, because the new casts are placed in
        // its cells.
        if (!m_cm.Activities.Contains(targetActivity))
            throw new ArgumentException("targetActivity not in Matrix", nameof(targetActivity));

        var sourceDba = ts_evt.aktConnection;
        IList<ts_DataCast> newCasts;

        {
            // Copies only non-canceled, non-cover casts of the loaded roles within the two
            // directing role-type groups.
            var castFilter = new CastFilter()
            {
                Activity = sourceActivity,
                WithCanceledCast = false,
                WithCover = false,
                Roles = m_rolesDict.Select(n => n.Value),
                RoleGroup = new[] { RoleTypeCategory.Regiearbeit, RoleTypeCategory.RegieteamdispoSTANDARD },
            };

            var source = new ts_DataCast_C(sourceDba, castFilter);
            newCasts = new List<ts_DataCast>(source.Count);
            // Skips empty-type persons and roles not in m_rolesDict. First throws if no matrix row
            // matches the role and position.
            foreach (var n in source.Where(n => !n.Person.IsEmptyType))
            {
                if (!m_rolesDict.TryGetValue(n.RoleId, out var role))
                    continue;

                var roleData = m_cm.Roles.First(g => g.Role == role && g.Position == n.CastOrderIndex);
                // A source cast is copied only into an empty cell, meaning no non-canceled cast
                // exists there. Its role must also belong to a child production of the target
                // activity's production.
                if (m_cm.GetCastList(roleData, targetActivity, CastMatrix.WithCanceled.NoCanceled) == null &&
                    targetActivity.Production.ProductionParts.Select(p => p.ChildProduction.ProductionId).Contains(role.ProductionId))
                {
                    var newCast = GetNewCast(roleData, targetActivity, n.Person);
                    newCasts.Add(newCast.Cast);
                }
            }
        }

        // The new casts have not been added to m_cm. ValidateAndSave saves the dirty ones and
        // removes any new, clean ones from the matrix.
        ValidateAndSave(newCasts);
    }

    /// <summary>
    /// Updates a list of cast after perform all checks.
    /// </summary>
    /// <param name="castList">A list of cast items.</param>
    /// <returns>The number of cast items were updated.</returns>
    public int ValidateAndSave(IList<ts_DataCast> castList)
    {
        // Counts only the entries actually saved; an empty list returns 0 with no service calls.
        int count = 0;

        if (castList.Count > 0)
        {
            // The service's unsavable casts become check objects with one multi-line text each:
            // person, start–end, activity type, stage, title and role.
            var unsavableCast = m_castService.GetUnsavableCasts(castList, null, true, true); // mit OK Dialog => Logic auslagern
            var checkObjects = m_castService.GetCheckObjects(unsavableCast, castItem => string.Format("{0}\n{1:g}-{2:t} {3} ({4})\n{5} - {6}", castItem.Person.Fullname,
                                                                                    castItem.Start, castItem.End, castItem.Activity.ActivityType.ShortName, castItem.Activity.Stage.ShortName,
                                                                                    castItem.Activity.Title, castItem.Role.ShortName)).ToList();
            // Raised once at most, and only with a handler attached. Saving below continues either
            // way.
            if (ValidationError != null && checkObjects.Count > 0)
                ValidationError(this, new ValidationErrorEventArgs(checkObjects));

            foreach (var item in castList)
            {
                if (item.IsDirty && !item.IsDeleted)
                {
                    // The first failed save throws; entries saved before it stay saved, and later
                    // entries are not processed.
                    if (!item.Save(out string error))
                        throw new Exception(error);

                    count++;
                }
                else
                {
                    // A new entry that is not dirty, or is deleted, is dropped from the matrix
                    // instead of being saved.
                    if (item.IsNew)
                        m_cm.Remove(item);
                }
            }
        }

        return count;
    }

    /// <summary>
    /// Updates a list of cast after perform all checks.
    /// </summary>
    /// <param name="castList">A list of cast items.</param>
    /// <returns>The number of cast items were updated.</returns>
    public int ValidateAndSaveNewCast(ref IList<CastChange> castList, string historyNote)
    {
        int count = 0;
        if (castList.Count == 0)
            return count;

        // Same flow as ValidateAndSave, but saving goes through ChangeAndSaveCast with a history
        // note.
        var unsavableCast = m_castService.GetUnsavableCasts(castList.Select(n => n.NewCastInformation.Cast), null, true, true); // mit OK Dialog => Logic auslagern
        var casts = m_castService.GetDependingCasts(castList.OfType<ICastChange>().ToList());
        // Dependent casts from the service are added to the unsavable list, so their messages
        // appear in the same event.
        unsavableCast.AddRange(casts.Select(n => new KeyValuePair<ts_DataCast, IList<Message>>(n.Key.NewCast, n.Value))); // Add-On-Abhängigkeiten müssen in der Matrix auch neu angezeigt werden

        var checkObjects = m_castService.GetCheckObjects(unsavableCast, GetUnsaveableCastMessage).ToList();

        if (ValidationError != null && checkObjects.Count > 0)
            ValidationError(this, new ValidationErrorEventArgs(checkObjects));

        // The list is walked backwards so that RemoveAt(i) does not shift unvisited entries. With
        // three entries, removing index 1 leaves index 0 in place for the next step.
        for (int i = castList.Count - 1; i >= 0; i--)
        {
            var item = castList[i];
            item.HistoryNote = historyNote;

            if (item.NewCastInformation.Cast.IsDirty && !item.NewCastInformation.Cast.IsDeleted)
            {
                // Read before ChangeAndSaveCast, so the matrix insertion below depends on the
                // state before the save.
                bool isNew = item.NewCastInformation.Cast.IsNew;

                m_castService.ChangeAndSaveCast(item);

                count++;

                if (isNew)
                {
                    // A saved new cast is placed in the row matching its role and CastOrderIndex;
                    // First throws if no such row exists.
                    var data = m_cm.Roles.First(g => g.Role == item.NewCastInformation.Cast.Role && g.Position == item.NewCastInformation.Cast.CastOrderIndex);
                    m_cm.AddCast(data, item.NewCastInformation.Cast.Activity, item.NewCastInformation);

                }
            }
            else
            {
                if (item.NewCastInformation.Cast.IsNew)
                    castList.RemoveAt(i);
            }
        }

        // Dirty dependent casts are saved after the main list with the same note and are not
        // included in the returned count.
        foreach (var item in casts.Select(n => n.Key).Where(n => n.NewCast.IsDirty && !n.NewCast.IsDeleted))
        {
            item.HistoryNote = historyNote;
            m_castService.ChangeAndSaveCast(item);
        }


        return count;
    }

    /// <summary>
    /// A new cast of the person in the row's role and position for the activity (times of the activity), as the
    /// matrix shows it; it is neither saved nor added to the matrix.
    /// </summary>
    private CastInformation GetNewCast(BasicCastPositionDataGroup roleData, ts_DataActivity activity, ts_DataPerson person)
    {
        var cast = m_castService.CreateNewCast(activity, roleData.Role, person, roleData.Position, null, null);
        // The season data comes from the matrix for this row and activity. The contract is the one
        // the service attached; fee display is off, and the cast person is shown.
        return new CastInformation(cast, activity, m_cm.GetSeasonData(roleData, activity), cast.Contract, null, DisplayedFeeType.NoFee, DisplayedNameType.CastPerson, false);
    }

    private string GetUnsaveableCastMessage(ts_DataCast castItem)
    {
        return string.Format("{0}\n{1:g}-{2:t} {3} ({4})\n{5} - {6}", castItem.Person.Fullname,
            castItem.Start, castItem.End, castItem.Activity.ActivityType.ShortName, castItem.Activity.Stage.ShortName,
            castItem.Activity.Title, castItem.Role.ShortName);
    }

    /// <summary>
    /// Returns an empty list when no season overlaps the period.
    /// </summary>
    public IEnumerable<CastMenuItem> GetDefaultCast(BasicCastPositionDataGroup role, DatePeriod period)
    {
        IList<CastMenuItem> items = new List<CastMenuItem>();

        var seasons = ts_DataSeason_C.GetOverlappingSeasons(period).ToList();
        if (seasons.Count == 0)
            return items;

        // prelaod contract for all engaged persons in period
        var dbo = ts_evt.aktConnection;
        var paFilter = new PersContractRolleFilter
        {
            Roles = new[] { role.Role },
            Period = period.ToDate_DateTimePeriod(),
        };

        // The engagements list is consumed below: each matched engagement is removed, so one
        // engagement backs at most one basic-cast item.
        var enagaged = new ts_DataContractEngagement_C(dbo, paFilter).ToList();

        var basicCastFilter = new BasicCastFilter
        {
            Role = role.Role,
            Period = period,
            CastSort = role.Position,
            UpToUnderstudyPosition = 4,
        };

        // Basic casts for this role and position, up to understudy position 4, ordered by start
        // date and then group position.
        var dal = new ts_DataBasicCast_C(ts_evt.aktConnection, basicCastFilter, null);

        foreach (var bc in dal.OrderBy(bcp => bcp.StartDate).ThenBy(bcp => bcp.GroupPosition))
        {
            var item = new CastMenuItem(bc.Person)
            {
                Period = DatePeriod.GetDatePeriodFromDateTimePeriod(bc.Period),
                IsSecret = bc.IsSecret,
                BasicCastUnderstudyPosition = bc.UnderstudyPosition,
            };

            if (seasons.Count > 1)
                item.Period = DatePeriod.GetDatePeriodFromDateTimePeriod(bc.Period);

            // An engagement matches when it has the same person and its owner group equals the
            // role's group or its main group.
            var er = enagaged.FirstOrDefault(n => n.Contract.PersonId == bc.PersonId && bc.Role.OwnerGroup.EqualsGroupOrMainGroup(n.Contract.OwnerGroup));
            if (er != null)
            {
                enagaged.Remove(er);
                item.HasContract = true;
            }
            else
            {
                // Without a matching engagement, the item gets the ensemble flag. It also gets a
                // contracted-versus-played performance note when the check returns true.
                item.IsEnsemble = ts_evt.BasicCache.IsEnsemble(item.Person, period.Start);

                if (CheckContractedAndRealPerformanceCount(bc.Person, period.Start, bc.Role, out int limit, out int countPerformances))
                    item.Description = item.Description.Add(string.Format(Properties.Resources.CastMatrixManagerDefaultCast_Performance_Sum, limit, countPerformances), " - ");
            }

            items.Add(item);
        }

        // Engagements left unmatched are appended as contract-only items. For example, engagements
        // for A and B with basic casts for A and C give A with a contract, C without one, then B.
        foreach (var item in enagaged)
        {
            var cmi = new CastMenuItem(item.Contract.Person)
            {
                HasContract = true,
            };
            items.Add(cmi);
        }

        return items;
    }

    /// <summary>
    /// Gibt die mit dem gesetzten Filtern ermittelten BasicCasts zurück.
    /// </summary>                
    /// <returns></returns>
    public IEnumerable<ts_DataBasicCast> GetDefaultCasts(IEnumerable<BasicCastPositionDataGroup> roles, IEnumerable<ts_DataSeason> seasons, int? fromToUnderstudyPosition, int? upToUnderstudyPosition)
    {
        // Builds one query over all given rows and seasons, limited to the understudy range when
        // the bounds are set.
        var basicCastFilter = new BasicCastFilter
        {
            Roles = roles.Select(n => n.Role),
            Seasons = seasons,
            FromUnderstudyPosition = fromToUnderstudyPosition,
            UpToUnderstudyPosition = upToUnderstudyPosition,
        };

        var dal = new ts_DataBasicCast_C(ts_evt.aktConnection, basicCastFilter, null);
        // Persons, contracts and role contracts are loaded in a chain on the same collection
        // before it is returned.
        dal.LoadPersons(null).LoadContracts(false).LoadRolleContract(false);

        return dal;
    }

    /// <summary>
    /// Returns a repertoire of the person/role-combination.
    /// </summary>
    /// <param name="role">Das Rolle.</param>
    /// <returns></returns>
    public static IList<RepertoireItem> GetRoleRepertoire(BasicCastPositionDataGroup role)
    {
        return CastRepertoire.GetRepertoireByRole(role.Role);
    }

    public void DeleteCast(IList<ts_DataCast> castList, string historyNote = null)
    {
        foreach (var item in castList)
        {
            // The entry leaves the matrix only when the service reports that it was deleted.
            bool deleted = m_castService.DeleteCast(item, historyNote);
            if (deleted)
                m_cm.Remove(item);
        }
    }

    public bool IsPersonLockedByBasicCast([NotNull] ts_DataCast cast)
    {
        return m_castService.IsPersonLockedByBasicCast(cast);
    }

    /// <summary>
    /// Determines whether a person engaged.
    /// </summary>
    /// <param name="person">The person.</param>
    /// <param name="period">The period.</param>
    /// <returns></returns>
    public static ts_DataContract[] ExistsPersContract(ts_DataPerson person, Zeitraum period)
    {
        // Returns the non-canceled contracts of the person in the period; an empty array means
        // none were found.
        var dal = new ts_DataContract_C(ts_evt.aktConnection, new ContractFilter
        {
            Persons = new[] { person },
            Period = period,
            WithCanceled = false,
        }, null);

        return dal.ToArray();
    }

    /// <summary>
    /// Removes a cast after perform all checks.
    /// </summary>
    /// <param name="castList">A list of cast items.</param>
    public void CancelCast(IEnumerable<ts_DataCast> castList)
    {
        // Each entry is canceled separately through the service; unlike DeleteCast, nothing is
        // removed from m_cm here.
        foreach (var item in castList)
            CancelCast(item);
    }

    public static void UpdateCastPrintState(IEnumerable<ts_DataCast> castList, ts_CastPrint? printState)
    {
        foreach (var item in castList)
        {
            // New entries are only changed in memory; saved ones are written at once. The first
            // failure throws, leaving earlier items saved and later ones unchanged.
            item.PrintInternal = printState;
            if (!item.IsNew && !item.Save(out string error))
                throw new Exception(error);
        }
    }

    public static void UpdateCastSecretState(IEnumerable<ts_DataCast> castList, bool isSecret)
    {
        foreach (var item in castList)
        {
            // Same pattern as UpdateCastPrintState, for the secret flag.
            item.IsSecret = isSecret;
            if (!item.IsNew && !item.Save(out string error))
                throw new Exception(error);
        }
    }

    public static void UpdateCasCoverState(IEnumerable<ts_DataCast> castList, bool isCover)
    {
        foreach (var item in castList)
        {
            // Same pattern as UpdateCastPrintState, for the cover flag.
            item.IsCover = isCover;
            if (!item.IsNew && !item.Save(out string error))
                throw new Exception(error);
        }
    }

    public void CancelCast(ts_DataCast item)
    {
        m_castService.Cancel(item);
    }

    #endregion

    #region events

    /// <summary>
    /// Raised by both validate methods with the check objects, before any saving starts.
    /// </summary>
    public event ValidationErrorEventHandler ValidationError;

    #endregion

    /// <summary>
    /// Pairs a cell's previous cast information with the new one. IsNew means there is no previous
    /// cast. IsChange means the two casts differ by !=, and HasTimeChanged is true for a new cast
    /// or one with a recorded old start or end.
    /// </summary>
    public class CastChange : ICastChange
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CastChange"/> class.
        /// </summary>
        /// <param name="newCast">The new cast.</param>
        public CastChange(CastInformation newCast)
        {
            NewCastInformation = newCast;
        }

        #region instance properties

        public CastInformation OldCastInformation { get; set; }

        [NotNull]
        public CastInformation NewCastInformation { get; set; }

        public int Col { get; set; }

        public int Row { get; set; }

        public ts_DataCast NewCast => NewCastInformation.Cast;

        public ts_DataCast OldCast => OldCastInformation?.Cast;

        public string HistoryNote { get; set; }

        public bool IsNew => OldCastInformation == null;

        public bool IsChange => OldCastInformation != null && NewCast != OldCast;

        public bool HasTimeChanged => (NewCast.IsNew || NewCast.StartOld.HasValue || NewCast.EndOld.HasValue);

        #endregion
    }
}
