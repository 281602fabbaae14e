/*
 * Edits one cast row of a role for one season: one group position together with its understudy
 * slots. Most properties pass straight through to the role record. Per-season flags and notes go
 * through a role-season record that is fetched lazily. Person changes go through SetPerson, which
 * splits, trims or merges dated basic-cast records so each group position and understudy slot
 * keeps non-overlapping periods. Changes to dates and deletions are saved at once, while new
 * records and person changes wait for Save. Switching IsProductionTeam rewrites the stored periods
 * and then reloads Cast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Timetable;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Data;

namespace Jalbeno.Dispo.Productions
{
    public class ProductionCast
    {
        /// <summary>
        /// Cached role-season record for Season. The getters below fetch it without creating it,
        /// the setters fetch it with creation, and Save writes it only once it has been loaded.
        /// </summary>
        private ts_DataRole_Season m_roleSeason;
        public ts_DataSeason Season { get; }
        public ts_DataProduction Production { get => Role.Production; set => Role.Production = value; }
        public ts_DataRole Role { get; }
        public BasicCastsByRoleGroupPosition Cast { get; private set; }
        public int Position { get => Role.Pos; set => Role.Pos = value; }
        private readonly int m_pos;
        public string RoleName { get => Role.Name; set => Role.Name = value; }
        public string RoleNameShort { get => Role.ShortName; set => Role.ShortName = value; }
        public string QualificationsString => Role.Qualifications.JoinToString(", ", n => n.Qualification.Name);
        /// <summary>
        /// Reading gives the role's person count. Writing can delete whole group rows; see
        /// SetGroupSize.
        /// </summary>
        public int GroupSize { get => Role.PersonCount; set => SetGroupSize(value); }
        /// <summary>
        /// castCount is the highest group position among the loaded groups, or 0 when there are
        /// none. Only a value below it prunes anything. The groups past the first `value` in list
        /// order lose their records, and the kept groups are renumbered from 1 and saved. Example:
        /// groups 1, 2 and 3 with value 1 delete groups 2 and 3, keep group 1 as position 1 and set
        /// PersonCount to 1. A value of castCount or more only sets PersonCount.
        /// </summary>
        private void SetGroupSize(int value) 
        {
            BasicCastsByRole cast = GetBasicCast();
            // Max, not Count, so a gap in the numbering (positions 1 and 3) gives 3 and not 2.
            int castCount = cast.BasicCastsByRoleGroupPosition.Count > 0 ? cast.BasicCastsByRoleGroupPosition.Max(n => n.GroupPosition) : 0;
            if (value < castCount)
            {
                // ToList takes a snapshot because the loop removes items from the same list it
                // would otherwise be enumerating.
                foreach (var item in cast.BasicCastsByRoleGroupPosition.Skip(value).ToList())
                {
                    foreach (var basic in item.CastByPosition.Where(n => n != null))
                    {
                        if (basic.Delete())
                        {
                            // A record leaves the in-memory list only when its delete succeeds. A
                            // record whose delete fails stays listed.
                            Role.BasicCast.Remove(basic);
                        }
                    } 
                    cast.BasicCastsByRoleGroupPosition.Remove(item);
                }
                // Renumbers without gaps, so positions 1 and 3 that survive become 1 and 2.
                int counter = 1;
                foreach (var item in cast.BasicCastsByRoleGroupPosition)
                {
                    foreach (var basic in item.CastByPosition.Where(n => n != null))
                    {
                        basic.GroupPosition = (short)counter;
                        basic.Save();
                    }
                    counter++;
                }
                // Group size comes from the kept groups rather than from the requested value.
                value = cast.BasicCastsByRoleGroupPosition.Count;
            }
            Role.PersonCount = value;
        }
        /// <summary>
        /// Loads this role's basic-cast records for Season, with understudy positions up to 4,
        /// grouped by group position. Single throws unless exactly one role entry comes back.
        /// </summary>
        private BasicCastsByRole GetBasicCast()
        {
            return BasicCastsByRole.GetRoleCasts(new[] { Role },
                                            new ts_DataBasicCast_C(ts_evt.aktConnection, new BasicCastFilter() { Role = Role, Season = Season , UpToUnderstudyPosition = 4}, null),
                                            new[] { Season },
                                            4).Single();
        }
        [CanBeNull]
        public ts_DataRoleCategory RoleCategory { get => Role.RoleCategory; set => Role.RoleCategory = value; }
        [CanBeNull]
        public ts_DataJourneyGroup JourneyGroup { get => Role.JourneyGroup; set => Role.JourneyGroup = value; }
        [CanBeNull]
        public ts_DataSalaryLevel CalculationSalaryLevel { get => Role.CalculationSalaryLevel; set => Role.CalculationSalaryLevel = value; }
        [CanBeNull]
        public ts_DataWorkVersionRole WorkRole { get => Role.WorkVersionRole; set => Role.WorkVersionRole = value; }
        public ts_DataOwnerGroup Owner { get => Role.OwnerGroup; set => Role.OwnerGroup = value; }
        public string Memo { get => Role.Note; set => Role.Note = value; }
        [CanBeNull]
        public ts_DataPerson Cast1Old => Cast.CastByPosition[0]?.OldPerson;
        [CanBeNull]
        public ts_DataPerson GetPersonByUnderstudyRank(int understudyRank)
        {
            // Understudy ranks are 1-based and slot indexes 0-based, so rank 1 reads index 0.
            return GetPersonByIndex(understudyRank - 1);
        }
        [CanBeNull]
        public ts_DataBasicCast GetCastByUnderstudyRank(int understudyRank)
        {
            return GetCastByIndex(understudyRank - 1);
        }
        [CanBeNull]
        public ts_DataPerson GetPersonByIndex(int index)
        {
            return GetCastByIndex(index)?.Person;
        }
        [CanBeNull]
        public ts_DataBasicCast GetCastByIndex(int index)
        {
            // An index at or beyond the slot count yields null instead of throwing. An empty slot
            // also yields null.
            if (index >= Cast.CastByPosition.Length)
            {
                return null;
            }
            return Cast.CastByPosition[index];
        }
        public bool GetIsNotPublishedByUnderstudyRank(int understudyRank)
        {
            return GetIsNotPublishedByIndex(understudyRank - 1);
        }
        public void SetIsNotPublishedByUnderstudyRank(int understudyRank, bool isNotPublished)
        {
            SetIsNotPublishedByIndex(understudyRank - 1, isNotPublished);
        }
        public bool GetIsNotPublishedByIndex(int index)
        {
            // A missing or empty slot counts as published.
            if (index >= Cast.CastByPosition.Length || Cast.CastByPosition[index] == null)
            {
                return false;
            }
            return Cast.CastByPosition[index].IsSecret;
        }
        public void SetIsNotPublishedByIndex(int index, bool isNotPublished)
        {
            // Setting the flag on a missing or empty slot is silently ignored.
            if (index >= Cast.CastByPosition.Length || Cast.CastByPosition[index] == null)
            {
                return;
            }
            Cast.CastByPosition[index].IsSecret = isNotPublished;
        }
        /// <summary>
        /// Sort order is the row's group position. SortNo and the first/last checks read the same
        /// value.
        /// </summary>
        public int CastSort { get => Cast.GroupPosition; set => Cast.GroupPosition = value; }
        private static ts_DataBasicCast CopyCast(ts_DataBasicCast cast, int groupPosition)
        {
            // Copies role, person, slot and flags but not the dates, and does not add the copy to
            // the role's list. Callers set the period and add it themselves.
            var newCast = ts_evt.DataCache.GetDataNew<ts_DataBasicCast_C, ts_DataBasicCast>();
            newCast.Role = cast.Role;
            newCast.GroupPosition = (short)groupPosition;
            newCast.Person = cast.Person;
            newCast.UnderstudyPosition = cast.UnderstudyPosition;
            newCast.IsSecret = cast.IsSecret;
            newCast.Note = cast.Note;
            return newCast;
        }
        [CanBeNull]
        public static ts_DataBasicCast SetPerson(ts_DataRole role, int understudy, int castPosition, [CanBeNull] ts_DataPerson person, DatePeriod period, [CanBeNull] ts_DataBasicCast cast)
        {
            if (cast != null && !role.IsProductionTeam)
            {
                // Only a period differing from the existing record's period leads to splitting.
                // With an equal period the person is just replaced at the end.
                if (cast.Period != period)
                {
                    if (role.OwnerGroup.BasicCastPerSeason)
                    {
                        // Per season: the old record is cut to end the day before the new period.
                        // Any part after the new period's end is kept as a saved copy, and a fresh
                        // record covers the new period.
                        if (KeepOldCastAndSetEndDate(cast, period))
                        {
                            if (cast.Period.End > period.End)
                            {
                                var newCast = CopyCast(cast, cast.GroupPosition);
                                cast.Role.BasicCast.Add(newCast);
                                newCast.StartDate = period.End.AddDays(1);
                                newCast.EndDate = cast.EndDate;
                                newCast.Save();
                            }
                            cast = null;
                        }
                        else if (cast.Period.End > period.End)
                        {
                            // The old record starts inside the new period and runs beyond it. It
                            // is moved to start after the new period when a performance season
                            // comes earlier, so a fresh record covers the new period.
                            if (HasPerformanceSeasonBefore(role.Production, period))
                            {
                                cast.StartDate = period.End.AddDays(1);
                                cast.Save();
                                cast = null;
                            }
                        }
                    }
                    else
                    {
                        if (KeepOldCastAndSetEndDate(cast, period))
                        {
                            cast = null;
                        }
                        // Without per-season casting the new assignment always runs to the base
                        // period's end.
                        period = new DatePeriod(period.Start, Date.FromDateTime(ts_DateTime.BaseDatePeriod.End));
                    }
                }
            }
            if (cast == null)
            {
                // All records of the same group position and understudy slot, used to cap the end
                // and to find merge partners.
                var open = role.BasicCast.Where(n => n.GroupPosition == castPosition && n.UnderstudyPosition == understudy).ToList();
                period = new DatePeriod(period.Start, GetEnd(open, period, role.IsProductionTeam, role.OwnerGroup.BasicCastPerSeason));
                if (!role.OwnerGroup.BasicCastPerSeason && person != null)
                {
                    // Merges with a record of the same person that ends the day before the new
                    // start, or one that starts the day after the new end, instead of adding a
                    // record.
                    cast = open.FirstOrDefault(n => n.PersonId == person.PersonId && n.EndDate == period.Start.AddDays(-1));
                    if (cast != null)
                    {
                        cast.EndDate = period.End;
                        cast.Save();
                    }
                    else
                    {
                        cast = open.FirstOrDefault(n => n.PersonId == person.PersonId && n.StartDate == period.End.AddDays(1));
                        if (cast != null)
                        {
                            cast.StartDate = period.Start;
                            cast.Save();
                        }
                    }
                }
                // A null person only clears. Any trimming done above has already been saved, and
                // nothing new is created.
                if (person == null)
                {
                    return null;
                }
                if (cast == null)
                {
                    // The start is widened back to the base start when no earlier record of the
                    // role ends before it and either no performance season precedes it or the role
                    // is production team.
                    if (period.Start != DatePeriod.BaseStart)
                    {
                        if (!HasPerformanceSeasonBefore(role.Production, period) || role.IsProductionTeam)
                        {
                            if (role.BasicCast.Count(n => n.EndDate < period.Start) == 0)
                            {
                                period = new DatePeriod(DatePeriod.BaseStart, period.End);
                            }
                        }
                    }
                    cast = CreateNewCastData(role, period);
                    cast.GroupPosition = (short)castPosition;
                    cast.UnderstudyPosition = (byte)understudy;
                    cast.Person = person;
                    return cast;
                }
            }
            // Reached when the given record is kept or a merge partner was found. The person is
            // changed in memory only and waits for Save.
            cast.Person = person;
            return null;
        }
        /// <summary>
        /// Rehearsal-only seasons are ignored. Only a season starting strictly before the period
        /// start counts.
        /// </summary>
        private static bool HasPerformanceSeasonBefore(ts_DataProduction production, DatePeriod period)
        {
            return production.ProductionSeasons.Any(n => !n.OnlyRehersals && n.Season.StartDate < period.Start);
        }
        /// <summary>
        /// Cuts the old record to end the day before the new period and saves it. This happens only
        /// when the old record starts earlier and a performance season precedes the new period. On
        /// false nothing is changed.
        /// </summary>
        private static bool KeepOldCastAndSetEndDate(ts_DataBasicCast oldCast, DatePeriod period)
        {
            if (oldCast.Period.Start < period.Start && HasPerformanceSeasonBefore(oldCast.Role.Production, period))
            {
                oldCast.EndDate = period.Start.AddDays(-1);
                oldCast.Save();
                return true;
            }
            return false;
        }
        /// <summary>
        /// When another record in the slot starts after the period, the end is the day before the
        /// nearest such start, e.g. a later start on day D gives D-1. Otherwise per-season non-team
        /// roles keep the requested end and all others run to the base period's end.
        /// </summary>
        private static Date GetEnd(IList<ts_DataBasicCast> otherBasicCastOfPosition, DatePeriod period, bool isProductionTeam, bool basicCastPerSeason)
        {
            if (otherBasicCastOfPosition.Count > 0)
            {
                var later = otherBasicCastOfPosition.Where(n => n.Period.Start > period.End).OrderBy(n => n.Period.Start).FirstOrDefault();
                if (later != null)
                {
                    return new Date(later.Period.Start.AddDays(-1));
                }
            }
            if (basicCastPerSeason && !isProductionTeam)
            {
                return period.End;
            }
            return Date.FromDateTime(ts_DateTime.BaseDatePeriod.End);
        }
        /// <summary>
        /// Uses CastSort as the group position. A rank past the slot count gives false. True means
        /// a new record was created and placed in the slot. False also covers an in-place change of
        /// the existing record.
        /// </summary>
        public bool SetPersonIsNew(int understudy, [CanBeNull] ts_DataPerson person, DatePeriod period)
        {
            if (understudy > Cast.CastByPosition.Length)
            {
                return false;
            }
            var oldCast = Cast.GetCastByUnderstudyRank(understudy);
            var newCast = SetPerson(Role, understudy, CastSort, person, period, oldCast);
            if (newCast != null)
            {
                Cast.SetCastByUnderstudyRank(understudy, newCast);
                return true;
            }
            return false;
        }
        public void SetNotInSeason()
        {
            // Removes the role's season dispositions first and then reshapes the basic-cast
            // records so that none covers Season. A null date counts as open on that side.
            foreach (var cast in new ts_DataCast_C(ts_evt.aktConnection, new CastFilter() { Role = Role, Period = Season.Period }, null))
            {
                cast.Delete();
            }
            // Records covering exactly this season are deleted.
            Role.BasicCast.Where(n => n.StartDate == Season.StartDate && n.EndDate == Season.EndDate).ForEach(bs => bs.Delete());
            var toReaddList = new List<ts_DataBasicCast>();
            // Records spanning the whole season get a saved copy for the part after it. This runs
            // before the trimming below so that each copy keeps the original end.
            foreach (var bs in Role.BasicCast.Where(n => (n.StartDate < Season.StartDate || n.StartDate == null) && (n.EndDate > Season.EndDate || n.EndDate == null)))
            {
                var newBasicCast = CopyCast(bs, bs.GroupPosition);
                newBasicCast.StartDate = Season.EndDate.AddDays(1);
                newBasicCast.EndDate = bs.EndDate;
                newBasicCast.Save();
                toReaddList.Add(newBasicCast);
            }
            // Anything starting before the season and reaching into it now ends the day before. A
            // spanning record therefore becomes its own before-part.
            foreach (var bs in Role.BasicCast.Where(n => (n.StartDate < Season.StartDate || n.StartDate == null) && (n.EndDate >= Season.StartDate || n.EndDate == null)))
            {
                bs.EndDate = Season.StartDate.AddDays(-1);
                bs.Save();
            }
            // Anything starting before the season ends and running past it now starts the day
            // after. Spanning records were already cut above and no longer match.
            foreach (var bs in Role.BasicCast.Where(n => (n.EndDate > Season.EndDate || n.EndDate == null) && (n.StartDate < Season.EndDate || n.StartDate == null)))
            {
                bs.StartDate = Season.EndDate.AddDays(1);
                bs.Save();
            }
            // The copies join the list only now, so the trimming loops never see them.
            Role.BasicCast.AddRange(toReaddList);
        }
        /// <summary>
        /// Reading never creates a role-season record and gives false when there is none. Writing
        /// creates one and also applies the flag to every record in the row.
        /// </summary>
        public bool Secret 
        { 
            get 
            {
                if (m_roleSeason == null)
                {
                    m_roleSeason = Role.GetRoleSeason(Season, false);
                }
                if (m_roleSeason == null)
                {
                    return false; 
                }
                return m_roleSeason.IsSecret;
            }
            set
            {
                if (m_roleSeason == null)
                {
                    m_roleSeason = Role.GetRoleSeason(Season, true);
                }
                Cast.CastList.ForEach(n => n.IsSecret = value);
                m_roleSeason.IsSecret = value;
            }
        }
        public bool IsStarRole { get => Role.IsStarRole; set => Role.IsStarRole = value; }
        public bool IsFontBold { get => Role.IsFontBold; set => Role.IsFontBold = value; }
        public ts_CastPrint Print { get => Role.Print; set => Role.Print = value; }
        public bool IsProductionTeam
        {
            get => Role.IsProductionTeam;
            // Nothing happens for an unchanged value. The periods are rewritten only when the
            // owner group keeps basic cast per season: production team merges them into one open
            // span, and otherwise they are split per production season. Cast is then reloaded
            // because records were deleted or added.
            set
            {
                if (Role.IsProductionTeam == value)
                {
                    return;
                }
                Role.IsProductionTeam = value;
                if (!Role.OwnerGroup.BasicCastPerSeason)
                {
                    return;
                }
                if (value)
                {
                    SetInOneSeason();
                }
                else
                {
                    SetPerSeason();
                }
                RelaodCast();
            }
        }
        public bool AutoCast { get => Role.AutoCast; set => Role.AutoCast = value; }
        public int PlacardPosition { get => Role.Plakat; set => Role.Plakat = (short)value; }
        public int? StartOffestMinutes
        {
            // Stored negated, so setting 30 stores -30 and reading gives 30 back.
            get => Cast.PositionInfo != null && Cast.PositionInfo.PreparationStartOffsetMinutes != null ? Cast.PositionInfo.PreparationStartOffsetMinutes * -1 : null;
            set
            {
                // Position info is created only for a non-null value. Setting null without it does
                // nothing, and setting null with it stores null.
                if (Cast.PositionInfo == null && value != null)
                {
                    Cast.CreatePositionInfo();
                }
                if (Cast.PositionInfo == null)
                {
                    return;
                }
                Cast.PositionInfo.PreparationStartOffsetMinutes = value * -1;
            }
        }

        public int? MakeUpTimeDurationMinutes
        {
            // Null when the row has no position info. The setter creates it only for a non-null
            // value.
            get => Cast.PositionInfo != null ? Cast.PositionInfo.PreparationDurationMinutes : null;
            set
            {
                if (Cast.PositionInfo == null && value != null)
                {
                    Cast.CreatePositionInfo();
                }
                if (Cast.PositionInfo == null)
                {
                    return;
                }
                Cast.PositionInfo.PreparationDurationMinutes = value;
            }
        }
        public int? EndOffsetMinutes
        {
            // Same creation rule as the other timing properties, with no negation.
            get => Cast.PositionInfo != null ? Cast.PositionInfo.CleanUpMinutes : null;
            set
            {
                if (Cast.PositionInfo == null && value != null)
                {
                    Cast.CreatePositionInfo();
                }
                if (Cast.PositionInfo == null)
                {
                    return;
                }
                Cast.PositionInfo.CleanUpMinutes = value;
            }
        }
        public int LepoPosition { get => Role.Leporello; set => Role.Leporello = (short)value; }
        public bool Publish { get => Role.Publish; set => Role.Publish = value; }
        public ts_DataRoleType LeaderGroup { get => Role.RoleType; set => Role.RoleType = value; }
        public int SortNo => Cast.GroupPosition;
        public bool IsFirstBySort => CastSort == 1;
        /// <summary>
        /// Compares with the role's person count, i.e. the group size, not with the number of
        /// loaded groups.
        /// </summary>
        public bool IsLastBySort => CastSort == Role.PersonCount;
        public string Web { get => Role.RoleExport; set => Role.RoleExport = value; }
        public string NameEN { get => Role.EffektiveNameEN; set => Role.EffektiveNameEN = value; }
        public bool HasWritePermission
        {
            get
            {
                // Read permission or lower never allows writing. Above that, secret records block
                // writing unless the user may see secret casts.
                if (Role.Permission <= RowPermission.Read)
                {
                    return false;
                }
                return !Cast.CastList.Any(n => n.IsSecret) || HasSecretPermission;
            }
        }
        /// <summary>
        /// Reads the option flags of the user's first cast-area group for this owner group. First
        /// throws when the user has no such group.
        /// </summary>
        public bool HasSecretPermission => ((CastDataPermissions)ts_evt.Security.User.UserGroups.First(n => n.PermissionArea == ts_DataPermission.ts_PermissionArea.Cast && n.OwnerGroup == Role.OwnerGroup).OptionsFlag).HasFlag(CastDataPermissions.SeeSecretCasts);
        public string CastNote
        {
            get
            {
                // Gives an empty string when no role-season record exists, and the getter never
                // creates one.
                if (m_roleSeason == null)
                {
                    m_roleSeason = Role.GetRoleSeason(Season, false);
                }
                if (m_roleSeason == null)
                {
                    return string.Empty;
                }
                return m_roleSeason.Note;
            }
            set
            {
                if (m_roleSeason == null)
                {
                    m_roleSeason = Role.GetRoleSeason(Season, true);
                }
                m_roleSeason.Note = value;
            }
        }
        public bool RoleNotUsed
        {
            get
            {
                // False when no role-season record exists. The setter creates the record.
                if (m_roleSeason == null)
                {
                    m_roleSeason = Role.GetRoleSeason(Season, false);
                }
                if (m_roleSeason == null)
                {
                    return false;
                }
                return m_roleSeason.RoleNotNeeded;
            }
            set
            {
                if (m_roleSeason == null)
                {
                    m_roleSeason = Role.GetRoleSeason(Season, true);
                }
                m_roleSeason.RoleNotNeeded = value;
            }
        }
        /// <summary>
        /// Saves the role first, then the role season with Role and Season assigned, then every
        /// dirty slot. isOk uses &amp;=, so one failure gives false but the later steps still run.
        /// Messages are joined with newlines, and castMsg keeps only the last slot's message.
        /// </summary>
        public bool Save(out string msg)
        {
            bool isOk = true;
            isOk &= Role.Save(out var paraMsg);
            msg = paraMsg;
            if (m_roleSeason != null)
            {
                m_roleSeason.Role = Role;
                m_roleSeason.Season = Season;
                isOk &= m_roleSeason.Save(out paraMsg);
                msg = msg.Add(paraMsg, Environment.NewLine);
            }
            string castMsg = string.Empty;
            for (int i = 0; i < Cast.CastByPosition.Length; i++)
            {
                if (Cast.CastByPosition[i] != null && Cast.CastByPosition[i].IsDirty)
                {
                    // A dirty slot with no person is deleted and emptied instead of being saved.
                    if (Cast.CastByPosition[i].PersonId == 0)
                    {
                        isOk &= Cast.CastByPosition[i].Delete();
                        Cast.CastByPosition[i] = null;
                    }
                    else
                    {
                        try
                        {
                            isOk &= Cast.CastByPosition[i].Save(out castMsg);
                        }
                        catch (UniqueIndexException ex) 
                        {
                            // A duplicate on this index deletes the slot's record, empties the
                            // slot and reports failure. Any other unique-index violation
                            // propagates.
                            if (ex.IndexName == "IX_BasicCast_Role_StartDate_GroupPosition_UnderstudyPosition_PersonId")
                            {
                                castMsg = "Doppelte Besetzungen wurden entfernt!";
                                Cast.CastByPosition[i].Delete();
                                Cast.CastByPosition[i] = null;
                                isOk = false;
                            }
                            else 
                            {
                                throw;
                            }
                        }
                    }
                }
            }
            msg = msg.Add(castMsg, Environment.NewLine);
            return isOk;
        }
        private static ts_DataBasicCast CreateNewCastData(ts_DataRole role, DatePeriod? datePeriod)
        {
            // Builds an unsaved record for the role. When a period is given, the record takes the
            // secret flag of the role season matching it, and that role season is looked up
            // without being created.
            var castData = ts_evt.DataCache.GetDataNew<ts_DataBasicCast_C, ts_DataBasicCast>();
            castData.Role = role;
            if (datePeriod != null)
            {
                castData.Period = datePeriod.Value;

                ts_DataSeason season = ts_DataSeason_C.GetSeasonFromPeriod(datePeriod.Value);
                if (season != null)
                {
                    var roleSeason = role.GetRoleSeason(season, false);
                    if (roleSeason?.IsSecret == true)
                    {
                        castData.IsSecret = true;
                    }
                }
            }
            return castData;
        }
        public bool DeleteRow()
        {
            var returnValue = true;
            // Tries every record in the row even after a failure and returns false if any delete
            // failed. The role itself is left alone.
            foreach (var cast in Cast.CastList)
            {
                if (!cast.Delete())
                {
                    returnValue = false;
                }
            }
            return returnValue;
        }
        public void RelaodCast() 
        {
            // Reloads from storage and keeps the same group position. When no stored group has it,
            // Cast becomes an empty group with four understudy positions.
            var newCast = GetBasicCast().BasicCastsByRoleGroupPosition.FirstOrDefault(n => n.GroupPosition == Cast.GroupPosition);
            if (newCast == null)
            {
                Cast = new BasicCastsByRoleGroupPosition(Role, Season, Cast.GroupPosition, 4);
            }
            else 
            {
                Cast = newCast;
            }
        }
        public void SetInOneSeason() 
        {
            // Records are grouped per understudy slot and group position. A single record becomes
            // open at both ends. With several records, each person keeps its earliest record
            // stretched to its latest end, and the remaining records are deleted. The first
            // remaining record by start then loses its start, and the last loses its end. Example:
            // X in seasons A and B plus Y in C become X from open to B's end and Y from C's start
            // to open.
            foreach (var group in Role.BasicCast.GroupBy( n => Tuple.Create(n.UnderstudyPosition, n.GroupPosition)))
            {
                var list = group.ToList();
                if (list.Count == 0)
                {
                    continue;
                }
                if (list.Count == 1)
                {
                    list[0].StartDate = null;
                    list[0].EndDate = null;
                    list[0].Save();
                }
                else
                {
                    foreach (var subGroup in list.GroupBy(n => n.PersonId))
                    {
                        var subList = subGroup.OrderBy(n => n.Period.Start).ToList();
                        subList[0].EndDate = subList.Last().EndDate;
                        subList[0].Save();
                        subList.Skip(1).ForEach(n => n.Delete());
                    }
                    list = list.OrderBy(n => n.StartDate).Where(n => !n.IsDeleted).ToList();
                    list[0].StartDate = null;
                    list[0].Save();
                    list[list.Count - 1].EndDate = null;
                    list[list.Count - 1].Save();
                }
            }
            // Drops the records deleted above from the role's in-memory list.
            Role.BasicCast = Role.BasicCast.Where(n => !n.IsDeleted).ToList();
        }
        public void SetPerSeason()
        {
            // Only slots with exactly one record are split. Slots with several records are left as
            // they are.
            foreach (var group in Role.BasicCast.GroupBy(n => Tuple.Create(n.UnderstudyPosition, n.GroupPosition)))
            {
                var list = group.ToList();
                if (list.Count == 1)
                {
                    list[0].Role = Role;
                    // The first production season reuses the existing record, and each further
                    // season gets a copy added to the role's list. Each one receives that season's
                    // period and is saved. With no production seasons, only the role is reassigned
                    // and nothing is saved.
                    for (int i = 0; i < Role.Production.ProductionSeasons.Count; i++)
                    {
                        var season = Role.Production.ProductionSeasons[i];
                        ts_DataBasicCast newCast;
                        if (i == 0)
                        {
                            newCast = list[0];
                        }
                        else 
                        {
                            newCast = CopyCast(list[0], list[0].GroupPosition);
                            list[0].Role.BasicCast.Add(newCast); 
                        }
                        newCast.Period = season.Season.DatePeriod;
                        newCast.Save();
                    }
                }
            }
        }
    }
}
