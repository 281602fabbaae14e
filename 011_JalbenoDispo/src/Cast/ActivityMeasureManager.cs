using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Measures;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// This class is used to embed the needed logic and data dependability to the ActivityMeasureControl.
    /// It also serves as a wrapper for all data changes of the MeasureParticipation, so that the control-state is always consistent.
    /// </summary>
    public class ActivityMeasureManager
    {
        /// <summary>
        /// The cast-view-service
        /// </summary>
        private readonly ICastViewService m_cvs;

        /// <summary>
        /// Gets the activity.
        /// </summary>
        /// <value>The activity.</value>
        public ts_DataActivity Activity { get; }

        /// <summary>
        /// Gets or sets the measure type in activity list.
        /// </summary>
        /// <value>The measure type in activity.</value>
        public IList<ts_DataMeasureTypesInActivity> MeasureTypeInActivity { get; private set; }

        /// <summary>
        /// Gets or sets the measure participations.
        /// </summary>
        /// <value>The measure participations.</value>
        public IList<ts_DataMeasureParticipation> MeasureParticipations { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivityMeasureManager"/> class.
        /// </summary>
        /// <param name="activity">The activity.</param>
        public ActivityMeasureManager(ts_DataActivity activity)
        {
            // The service is resolved once per manager and only used by GetNewCast.
            m_cvs = Dependency.Resolve<ICastViewService>((string)null);
            Activity = activity;
            // Both lists are loaded once here; every later change goes through this class so they
            // stay in step with the stored data.
            MeasureTypeInActivity = new ts_DataMeasureTypesInActivity_C(Jalbeno.DataClasses.Global.ts_evt.aktConnection, Activity);
            MeasureParticipations = new ts_DataMeasureParticipation_C(Jalbeno.DataClasses.Global.ts_evt.aktConnection, Activity.Cast);
        }

        /// <summary>
        /// Gets the measure participation.
        /// </summary>
        /// <param name="cast">The cast.</param>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public bool GetMeasureParticipation(ts_DataCast cast, ts_DataMeasureType type)
        {
            // True when the person already has a loaded participation for this measure type in the
            // activity; matching is by person, not by cast.
            return MeasureParticipations.Any(n => n.PersonId == cast.PersonId && n.MeasureTypeId == type.MeasureTypeId);
        }

        /// <summary>
        /// Adds all measure types of the activity for the cast.
        /// </summary>
        /// <param name="cast">The cast.</param>
        public void AddAll(ts_DataCast cast)
        {
            // Without write rights on this person the call does nothing, so the UI may show
            // unchanged checkboxes.
            if (!PersonContactDataPermissionsHelper.CanWritePersonMeasureParticipations(ts_evt.Security.User, cast.Person))
            {
                return;
            }

            // Runs only when the person has no participation yet, so a partly ticked row is left
            // as it is rather than filled up.
            if (MeasureParticipations.All(n => n.PersonId != cast.PersonId))
            {
                foreach (ts_DataMeasureTypesInActivity item in MeasureTypeInActivity)
                {
                    SetMeasureParticipation(cast, item.MeasureType, true);
                }
            }
        }

        /// <summary>
        /// Deletes all measure participations of the cast.
        /// </summary>
        /// <param name="cast">The cast.</param>
        public void DeleteAll(ts_DataCast cast)
        {
            if (!PersonContactDataPermissionsHelper.CanWritePersonMeasureParticipations(ts_evt.Security.User, cast.Person))
            {
                return;
            }

            // ToList copies the matches first, because SetMeasureParticipation removes from
            // MeasureParticipations while this loop runs.
            foreach (ts_DataMeasureParticipation item in MeasureParticipations.Where(n => n.PersonId == cast.PersonId).ToList())
            {
                SetMeasureParticipation(cast, item.MeasureType, false);
            }
        }

        /// <summary>
        /// Adds a measure type and bind it with the activity for all casts.
        /// </summary>
        /// <param name="type">The type.</param>
        public void AddAll(ts_DataMeasureType type)
        {
            // Only a measure type with no participations at all is spread to every cast; if anyone
            // already has it, nobody is added.
            if (MeasureParticipations.All(n => n.MeasureTypeId != type.MeasureTypeId))
            {
                foreach (ts_DataCast item in Activity.Cast)
                {
                    // Casts the user may not edit are skipped silently, so the result can be
                    // partial.
                    if (PersonContactDataPermissionsHelper.CanWritePersonMeasureParticipations(ts_evt.Security.User, item.Person))
                    {
                        SetMeasureParticipation(item, type, true);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the measure participation.
        /// </summary>
        /// <param name="cast">The cast.</param>
        /// <param name="type">The type.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public void SetMeasureParticipation(ts_DataCast cast, ts_DataMeasureType type, bool value)
        {
            // A cast without a person cannot hold a participation, since entries are keyed by
            // PersonId.
            if (cast.Person == null)
            {
                return;
            }

            // This check repeats the callers' checks so that a direct call from the control is
            // guarded too.
            if (!PersonContactDataPermissionsHelper.CanWritePersonMeasureParticipations(ts_evt.Security.User, cast.Person))
            {
                return;
            }

            // Save the cast in order to get a BasicCastId
            cast.Save();

            // Search for an existing measure participation entry
            ts_DataMeasureParticipation entry = MeasureParticipations.FirstOrDefault(n => n.PersonId == cast.PersonId && n.MeasureTypeId == type.MeasureTypeId);

            // Check whether we should create a measure participation entry
            if (value && entry == null)
            {
                // Search for an existing participation
                entry = cast.Person.MeasureParticipations.FirstOrDefault(n => n.ParticipationDate == Activity.Date && n.MeasureTypeId == type.MeasureTypeId);

                // Check whether an existing entry has been found
                if (entry == null)
                {
                    // Create a new entry
                    entry = ts_evt.DataCache.GetDataNew<ts_DataMeasureParticipation_C, ts_DataMeasureParticipation>();
                    // A new entry is also added to the person's own list, so the next lookup by
                    // date and type finds it.
                    entry.Person = cast.Person;
                    entry.MeasureType = type;
                    entry.ParticipationDate = Activity.Date;
                    cast.Person.MeasureParticipations.Add(entry);
                }

                // A participation that already exists for the same date and type is reused and
                // moved onto this cast instead of being duplicated.
                entry.CastId = cast.CastId;
                entry.Save();
                // Adding here lets a second call with value true find the entry and do nothing.
                MeasureParticipations.Add(entry);
            }

            // Deleting removes the entry for the whole person and type on this date, including one
            // that was reused from the person's list.
            if (!value && entry != null)
            {
                entry.Delete();
                MeasureParticipations.Remove(entry);
                cast.Person.MeasureParticipations.Remove(entry);
            }
        }

        /// <summary>
        /// Sets the measure types.
        /// </summary>
        /// <param name="result">The result.</param>
        public void SetMeasureTypes(IList<ts_DataMeasureType> result)
        {
            // New types are those selected but not yet linked to the activity; removed types are
            // linked but no longer selected.
            List<ts_DataMeasureType> filteredOutItems = result.Except(MeasureTypeInActivity.Select(n => n.MeasureType)).ToList();
            List<ts_DataMeasureType> removeItems = MeasureTypeInActivity.Select(n => n.MeasureType).Except(result).ToList();

            foreach (ts_DataMeasureType item in removeItems)
            {
                // Removing a type deletes its link and then all participations of it, so no
                // participation is left without its type.
                MeasureTypeInActivity.First(n => n.MeasureType == item).Delete();

                foreach (ts_DataMeasureParticipation participation in MeasureParticipations.Where(n => n.MeasureType == item))
                {
                    participation.Delete();
                    participation.Person.MeasureParticipations.Remove(participation);
                }
            }

            // The lists are rebuilt after the loops because removing items while enumerating them
            // would break the enumeration.
            MeasureParticipations = MeasureParticipations.Where(n => !removeItems.Contains(n.MeasureType)).ToList();
            // Only links not marked deleted are kept.
            MeasureTypeInActivity = MeasureTypeInActivity.Where(n => !n.IsDeleted).ToList();

            foreach (ts_DataMeasureType item in filteredOutItems)
            {
                ts_DataMeasureTypesInActivity measure = ts_evt.DataCache.GetDataNew<ts_DataMeasureTypesInActivity_C, ts_DataMeasureTypesInActivity>();
                measure.Activity = Activity;
                measure.MeasureType = item;
                MeasureTypeInActivity.Add(measure);
                // The link is saved before AddAll so that participations are created for a type
                // already bound to the activity.
                measure.Save();
                AddAll(item);
            }
        }

        /// <summary>
        /// Gets the new cast.
        /// </summary>
        /// <returns></returns>
        public ts_DataCast GetNewCast()
        {
            // Picks a writable role with the lowest role type category; returns null when the user
            // may write no role.
            ts_DataRole role = Activity.Production.Roles.OrderBy(n => n.RoleType.RoleTypeCategoryId).FirstOrDefault(n => n.Permission >= Jalbeno.Framework.Data.RowPermission.Write);

            return role != null ? m_cvs.CastService.CreateNewCast(Activity, role) : null;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is editable.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is editable; otherwise, <c>false</c>.
        /// </value>
        public bool IsEditable => Activity.Production.Roles.Any(n => n.Permission >= Jalbeno.Framework.Data.RowPermission.Write);
    }
}
