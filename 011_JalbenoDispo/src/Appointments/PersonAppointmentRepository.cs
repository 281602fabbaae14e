/*
 * Gathers one person's appointments for a period as IAppointment sequences: duty-roster work
 * shifts, cast entries with optional basic-cast dates, absences, travel or overnight steps, and
 * tour contracts. The overloads that take ids look up the person and user in ts_evt.DataCache and
 * then hand off to the overloads that take objects. All loading goes through ts_evt.aktConnection,
 * and an optional user is passed to the collections as context. Both travel-step queries share
 * GetTravelSteps and differ only in the predicate that picks the step kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.Images;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Tours;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Appointments;

/// <summary>
/// Holds no state, so each call builds its own filters and collections and calls can be made in any
/// order.
/// </summary>
public class PersonAppointmentRepository : IPersonAppointmentRepository
{
    [LocalizationRequired]
#pragma warning disable CA1062 // Validate arguments of public methods
    
public IEnumerable<IAppointment> GetDutyRosterAppointments(Zeitraum period, ts_DataPerson person, IEnumerable<ts_DataContract> contracts, ts_DataUser? context = null)
#pragma warning restore CA1062 // Validate arguments of public methods
    {
        // A null contract list gives an empty result and reads no roster at all, so no shifts are
        // returned without contracts.
        if (contracts == null)
        {
            return new List<IAppointment>();
        }

        // Only contracts overlapping the period are used, both for the person check below and as
        // the roster filter. Contracts outside the period are never checked against the person.
        List<ts_DataContract> contractsInPeriod = contracts.Where(n => n.Period.OverlapsWith(period))
            .ToList();

        // Every contract in the period must belong to the given person, compared with !=.
        // Otherwise an ArgumentException is thrown before anything is loaded.
        if (contractsInPeriod.Any(c => c.Person != person))
        {
            throw new ArgumentException(Resources.PersonAppointmentRepository_Error_AppointmentsAreFromDifferentPerson);
        }

        // Loads the rosters of the type returned by GetArbeitsplan for the contracts in the
        // period, restricted to the requested period.
        ts_DataDutyRoster_C dutyRosterList =
            new(ts_evt.aktConnection, new DienstplanFilter(period)
            {
                DutyRosterType = ts_DataRosterType_C.GetArbeitsplan(),
                Contracts = contractsInPeriod
            }, context);
        // Cast is loaded only when at least one roster was found and some contract either has no
        // department for the period or has a department whose shift colour source is not the enum
        // default. Any stops at the first such contract.
        if (dutyRosterList.Count > 0 && contractsInPeriod.Any(n =>
            {
                ts_DataContractDepartment? dep = n.GetContractDepartment(period);
                return dep == null || dep.WorkArea.Department.DutyRosterLayoutSettings.WorkShiftActivityColorSource !=
                    default(DutyRosterWorkShiftActivityColorSource);
            }))
        {
            // The cast is loaded for this one person only, over the same period.
            dutyRosterList.LoadCast(period, new[] { person });
        }

        // Each roster contributes all of its work shifts, and the shifts are flattened into one
        // sequence.
        return dutyRosterList.SelectMany(static n => n.GetWorkShifts())
            .Cast<IAppointment>();
    }

    [LocalizationRequired]
    public IEnumerable<IAppointment> GetDutyRosterAppointments(Zeitraum period, int personId, ts_DataUser? context = null)
    {
#pragma warning disable CA1062 // Validate arguments of public methods
        // The person comes from the cache, and its own Contracts are passed on, so the person
        // check above is met whenever each contract's Person is this same object.
        ts_DataPerson person = ts_evt.DataCache.GetDataByPrimaryKey<ts_DataPerson_C, ts_DataPerson>(personId);
        return GetDutyRosterAppointments(period, person, person.Contracts, context);
#pragma warning restore CA1062 // Validate arguments of public methods
    }

    [LocalizationRequired]
    
public IEnumerable<IAppointment> GetCastAppointments(Zeitraum period, [NotNull] ts_DataPerson person, [CanBeNull] IEnumerable<ts_DataContract>? contracts, [CanBeNull] IEnumerable<ts_DataActivityType>? activityTypes,
#pragma warning disable CA1062 // Validate arguments of public methods
        [CanBeNull] IEnumerable<ts_DataVariant>? variants, bool withCanceledCast, bool withActivitiesByBasicCast, bool onlyPerformancesByBasicCast, ts_DataUser? context = null, int upToUnderstudyPosition = 0)
#pragma warning restore CA1062 // Validate arguments of public methods
    {
        // Unlike the duty-roster query, every given contract is checked, including those outside
        // the period. Null contracts skip the check.
        if (contracts != null && contracts.Any(c => c.Person != person))
        {
            throw new ArgumentException(Resources.PersonAppointmentRepository_Error_AppointmentsAreFromDifferentPerson);
        }

        // Zero means "use the default": for example, 0 becomes DispoTools.FirstStudyCastRank,
        // while 3 stays 3.
        upToUnderstudyPosition = upToUnderstudyPosition == 0 ? DispoTools.FirstStudyCastRank : upToUnderstudyPosition;

        // Covers are always included. withCanceledCast switches on both cancelled activities and
        // cancelled cast entries together.
        CastFilter castFilter = new()
        {
            Period = period,
            Person = person,
            WithCover = true,
            WithCanceledActivities = withCanceledCast,
            WithCanceledCast = withCanceledCast,
            ActivityTypes = activityTypes,
            Variants = variants
        };

        // Contracts narrow the filter only when the list has entries. A null or empty list leaves
        // the filter to rely on Person.
        if (contracts != null && contracts.Count() > 0)
        {
            castFilter.ContractsOrPerson = contracts;
        }

        List<ts_DataCast> castList = new ts_DataCast_C(ts_evt.aktConnection, castFilter, context).OrderBy(static c => c.Start).ToList();
        // Cast entries sharing activity id, title and period become one PersonInActivity. For
        // example, two roles of the person in the same performance give a single appointment.
        IEnumerable<IAppointment> appointments = castList
            .GroupBy(static n => new
            {
                n.ActivityId,
                n.Activity.Title, n.Period
            })
            .Select(static n => new PersonInActivity(n.ToList())).ToList();

        if (withActivitiesByBasicCast)
        {
            IEnumerable<ts_DataActivityType>? activityTypesByBasicCast = null;
            // When only performances are wanted, the types are all cached activity types flagged
            // IsPerformance.
            if (onlyPerformancesByBasicCast)
            {
                activityTypesByBasicCast = ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>()
                    .Where(static n => n.IsPerformance);
            }

            // Without the performance restriction, the caller's types are used as they are, which
            // may be null.
            if (activityTypesByBasicCast == null)
            {
                activityTypesByBasicCast = castFilter.ActivityTypes;
            }
            else if (castFilter.ActivityTypes != null)
            {
                // With both present, only caller types that are also performances remain. For
                // example, given a rehearsal type and a performance type, only the performance
                // type is kept.
                activityTypesByBasicCast = castFilter.ActivityTypes.Intersect(activityTypesByBasicCast);
            }

            // Possible dates for activities the person already has a real cast entry in are
            // dropped, so an activity is not shown twice.
            IEnumerable<PossibleCastDate> basicCasts = PossibleCastDates.GetPossibleCastDate(
                new[] { person }, period, activityTypesByBasicCast?.ToList(), variants?.ToList(), upToUnderstudyPosition).Where(n => !castList.Select(static m => m.ActivityId).Contains(n.Activity.ActivityId));
            
            // Union also removes items that compare as equal under their default equality.
            appointments = appointments.Union(basicCasts);
        }

        // The merged list is re-sorted because the basic-cast dates were appended after the
        // ordered cast groups.
        return appointments.OrderBy(static n => n.Start);
    }

    [LocalizationRequired]
    public IEnumerable<IAppointment> GetCastAppointments(Zeitraum period, int personId, int userId, bool onlyPerformancesByBasicCast, int upToUnderstudyPosition)
    {
#pragma warning disable CA1062 // Validate arguments of public methods
        ts_DataPerson person = ts_evt.DataCache.GetDataByPrimaryKey<ts_DataPerson_C, ts_DataPerson>(personId);
        ts_DataUser user = ts_evt.DataCache.GetDataByPrimaryKey<ts_DataUser_C, ts_DataUser>(userId);
#pragma warning restore CA1062 // Validate arguments of public methods
        // This id-based call passes no contracts, activity types or variants, excludes cancelled
        // cast, and always adds basic-cast dates.
        return GetCastAppointments(period, person, null, null, null, false, true, onlyPerformancesByBasicCast, user, upToUnderstudyPosition);
    }

    public IEnumerable<IAppointment> GetAbsenceAppointments(Zeitraum period, int personId, int userId)
    {
#pragma warning disable CA1062 // Validate arguments of public methods
        // The user is only used as the context for loading absences.
        ts_DataPerson person = ts_evt.DataCache.GetDataByPrimaryKey<ts_DataPerson_C, ts_DataPerson>(personId);
        ts_DataUser user = ts_evt.DataCache.GetDataByPrimaryKey<ts_DataUser_C, ts_DataUser>(userId);
#pragma warning restore CA1062 // Validate arguments of public methods

        // Persons whose category type ranks at or above Artistic see only public absence entries.
        // Cancelled absences are always included.
        PersStatusFilter filter = new()
        {
            Period = period,
            Person = person,
            WithCanceled = true,
            OnlyPublic = person.ContactCategory.PersonCategoryType >= ts_DataContactCategory.ralviVianCategoryType.Artistic
        };

        return new ts_DataPersStatus_C(ts_evt.aktConnection, filter, user);
    }

    /// <summary>
    /// Builds the same filter as the id-based overload, but the user context is optional here.
    /// </summary>
    public IEnumerable<IAppointment> GetAbsenceAppointments(Zeitraum period, ts_DataPerson person, ts_DataUser? context = null)
    {
        PersStatusFilter filter = new()
        {
            Period = period,
            Person = person,
            WithCanceled = true,
            OnlyPublic = person.ContactCategory.PersonCategoryType >= ts_DataContactCategory.ralviVianCategoryType.Artistic
        };

        return new ts_DataPersStatus_C(ts_evt.aktConnection, filter, context);
    }

    public IEnumerable<IAppointment> GetTravelTravelStepAppointments(Zeitraum period, ts_DataPerson person, IEnumerable<ts_DataContract> contracts)
    {
        // Keeps only steps whose type is not an overnight stay.
        IList<ts_DataTravelStep> travelSteps = GetTravelSteps(period, person, contracts, static step => !step.StepType.IsOvernightStay);
        return travelSteps;
    }

    public IEnumerable<IAppointment> GetTravelOvernightStepAppointments(Zeitraum period, ts_DataPerson person, IEnumerable<ts_DataContract> contracts)
    {
        // Keeps only overnight-stay steps, the complement of the travel query above.
        IList<ts_DataTravelStep> travelSteps = GetTravelSteps(period, person, contracts, static step => step.StepType.IsOvernightStay);
        return travelSteps;
    }
    
    /// <summary>
    /// The contracts argument is not used; tour contracts are selected by person and period alone.
    /// </summary>
    public IEnumerable<IAppointment> GetTourAppointments(Zeitraum period, ts_DataPerson person, IEnumerable<ts_DataContract> contracts) => GetTourSteps(period, person);

    /// <summary>
    /// The predicate accepts every step, so only the void-booking and contract rules inside
    /// GetTravelSteps apply.
    /// </summary>
    public IList<ts_DataTravelStep> GetOvernightAndTravelStepAppointments(Zeitraum period, ts_DataPerson person, IEnumerable<ts_DataContract>? contracts) => GetTravelSteps(period, person, contracts, static _ => true);

    [LocalizationRequired]
    
private IList<ts_DataTravelStep> GetTravelSteps(Zeitraum period,
#pragma warning disable CA1062 // Validate arguments of public methods
        ts_DataPerson person, IEnumerable<ts_DataContract> contracts,
#pragma warning restore CA1062 // Validate arguments of public methods
        Func<ts_DataTravelStep, bool> func)
    {
        // Contract ids are put in a set so that each step's contract lookup below is a hash
        // lookup.
        HashSet<int> contractsInPeriod = contracts.Select(n => n.ContractId).ToHashSet();
        TravelStepFilter filter = new()
        {
            Person = person,
            Period = period
        };
        ts_DataTravelStep_C dataTravelStepC = new(ts_evt.aktConnection, filter);
        // Images and travels are loaded only when steps exist, and before the filter below reads
        // each step's Travel.
        if (dataTravelStepC.Count > 0)
        {
            dataTravelStepC.SetImages(TravelImages.Images, TravelImages.CheckInImage, TravelImages.CheckOutImage);
            dataTravelStepC.LoadTravels();
        }

        // Void bookings are always dropped. A step counts for the contracts when no contracts were
        // given, or when its travel's contract (every travel has one) is among them. The
        // contract list only narrows and is not checked against the person.
        return dataTravelStepC.Where(n =>
                    n.BookingStatus.Status != TravelBookingStatus.Void &&
                    (contractsInPeriod.Count == 0 || contractsInPeriod.Contains(n.Travel.ContractId)) &&
                    func(n))
                .ToList();
    }

    /// <summary>
    /// The date-time period is turned into a date period, and the loaded tour contract collection
    /// is returned directly as the appointments.
    /// </summary>
    [LocalizationRequired]
    
private IEnumerable<IAppointment> GetTourSteps(Zeitraum period,
#pragma warning disable CA1062 // Validate arguments of public methods
        ts_DataPerson person)
#pragma warning restore CA1062 // Validate arguments of public methods
    {
        // Wir müssen direkt auf die ts_DataTourContract gehen, da wir die Einsatzbeginn gleich für die Darstellung des Vorhandenseins des Einsatzes nutzen
        return new ts_DataTourContract_C(ts_evt.aktConnection, new[] { person }, DatePeriod.GetDatePeriodFromDateTimePeriod(period));
    }
}
