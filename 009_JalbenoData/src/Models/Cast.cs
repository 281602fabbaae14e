/*
 * Entity for one person cast in one role of one activity, together with the logic that turns the
 * assignment into timed duty entries. CastTimes makes sure Role and Activity are loaded and passes
 * this cast's group position and offsets to GetCastTimes. GetCastTimes can also run for any
 * activity and role directly. It loads related data on demand, takes travel offsets from
 * GetTravelMinutes, lead times from CastRuleManager, and setup and clean-up minutes from the
 * role's position rows.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataTypes.Enums;

namespace Jalbeno.Data.Models
{
    public class Cast
    {
		/// <summary>
		/// The IsLoaded checks mean each reference is queried at most once. The loads must come
		/// before the call, because GetCastTimes dereferences Activity and Role directly.
		/// </summary>
		public List<CastTime> CastTimes(JalbenoContext ctx, CastRuleManager csr)
		{
			var se = ctx.Entry(this);
			if (!se.Reference(v => v.Role).IsLoaded) se.Reference(v => v.Role).Load();
			if (!se.Reference(v => v.Activity).IsLoaded) se.Reference(v => v.Activity).Load();
			return GetCastTimes(ctx, csr, Activity, Role, GroupPosition, StartOffset, EndOffset);
		}

		/// <summary>
		/// Entries are appended in a fixed order: outward travel, return travel, then the
		/// start-side entries, then the end-side entries. A startOffset of 0 or a null endOffset
		/// selects the position and lead-time rules instead of an explicit time.
		/// </summary>
		public static List<CastTime> GetCastTimes(JalbenoContext ctx, CastRuleManager csr, Activity activity, Role role, int groupPosition, int startOffset = 0, short? endOffset = null)
        {
            var result = new List<CastTime>();

            int? departureTravelMinutes = null;
            int? arrivalTravelMinutes = null;
            var ae = ctx.Entry(activity);
            // Loaded here because GetPreparationStartOffsetMinutes and GetCleanUpMinutes read
            // ActivityType and RolePositionInfoRoles without loading them.
            if (!ae.Reference(v => v.ActivityType).IsLoaded) ae.Reference(v => v.ActivityType).Load();
			var re = ctx.Entry(role);
			if (!re.Collection(v => v.RolePositionInfoRoles).IsLoaded) re.Collection(v => v.RolePositionInfoRoles).Load();

			var tms = GetTravelMinutes(ctx, activity, role, departureTravelMinutes, arrivalTravelMinutes);
            departureTravelMinutes = tms.departureTravelMinutes;
            arrivalTravelMinutes = tms.arrivalTravelMinutes;

            // The offset is added to Start. With a location TravelMinutes of 90 and no timetable,
            // the offset is -90, so a 19:30 start gives an 18:00 departure. Travel entries are
            // always published.
            if (departureTravelMinutes.HasValue)
            {
                result.Add(new(activity.Start.AddMinutes(departureTravelMinutes.Value), DutyTimeReason.DepartureTime, true));
            }
            if (arrivalTravelMinutes.HasValue)
            {
                // The return-travel time counts from the end of the activity.
                result.Add(new(activity.End.AddMinutes(arrivalTravelMinutes.Value), DutyTimeReason.ArrivalTime, true));
            }

            // Arrival minutes are subtracted from StartTime and departure minutes added to EndTime
            // below; a value of 0 suppresses that presence entry.
            var mm = csr.GetLeadTimesMinutes(activity.ActivityTypeId, role.RoleTypeId);
            int arriveBeforeMinutes = mm.ArrivalMinutes;
            int dissmisAfterMinutes = mm.DepartureMinutes;

            // An explicit offset counts from Start, so 45 on a 19:30 start gives 20:15. A scene
            // with the same offset decides publication through its format option and supplies its
            // instruction notes; otherwise PrintStartTime decides.
            if (startOffset != 0)
            {
                var scene = activity.ActivityScenes.FirstOrDefault(n => n.StartOffset == startOffset);
                if (scene != null)
                {
                    result.Add(new(activity.Start.AddMinutes(startOffset), DutyTimeReason.CastStart, scene.StartFormatOption != ActivityTimeFormat.Disabled) { Instruction = scene.InstructionNotes });
                }
                else
                {
                    result.Add(new(activity.Start.AddMinutes(startOffset), DutyTimeReason.CastStart, activity.PrintStartTime));
                }
            }
            else
            {
                // The setup value is added to StartTime, so -60 on a 19:30 start gives an 18:30
                // MaskTime entry.
                var sp = GetPreparationStartOffsetMinutes(activity, role, groupPosition);
				if (sp.HasValue)
				{
					result.Add(new(activity.StartTime.AddMinutes(sp.Value), DutyTimeReason.MaskTime, activity.PrintStartTime));
				}
                // Skipped when a departure travel time exists, so travelling cast get the
                // departure entry instead; a lead time of 30 on 19:30 gives 19:00.
                if (arriveBeforeMinutes != 0 && !departureTravelMinutes.HasValue)
                {
                    result.Add(new(activity.StartTime.AddMinutes(arriveBeforeMinutes * -1), DutyTimeReason.PresenceStartTime, activity.PrintStartTime));
                }
            }

            // The end offset also counts from Start, not End: 150 on a 19:30 start gives a CastEnd
            // at 22:00.
            if (endOffset.HasValue)
            {
                result.Add(new(activity.Start.AddMinutes(endOffset.Value), DutyTimeReason.CastEnd, activity.PrintEndTime));
            }
            else
            {
                // Clean-up minutes extend EndTime, and presence end is skipped when a return
                // travel time exists, mirroring the start side.
                var cu = GetCleanUpMinutes(activity, role, groupPosition);
				if (cu.HasValue)
				{
					result.Add(new(activity.EndTime.AddMinutes(cu.Value), DutyTimeReason.CleanUpEnd, activity.PrintEndTime));
				}
				if (dissmisAfterMinutes != 0 && !arrivalTravelMinutes.HasValue)
                {
                    result.Add(new(activity.EndTime.AddMinutes(dissmisAfterMinutes), DutyTimeReason.PresenceEndTime, activity.PrintEndTime));
                }
            }

            return result;
        }

        /// <summary>
        /// Hands back the incoming values unchanged unless the role has a journey group and the
        /// location is not local. Each direction then uses the first timetable for that group.
        /// Without a timetable it falls back to the location's travel minutes, negative for outward
        /// and positive for return. If those minutes are 0 or less, the value stays null.
        /// </summary>
        private static (int? departureTravelMinutes, int? arrivalTravelMinutes) GetTravelMinutes(JalbenoContext ctx, Activity activity, Role role, int? departureTravelMinutes, int? arrivalTravelMinutes)
        {
            if (role.JourneyGroupId != null)//Jede Rolle kann für eine JourneyGroup ausgezeichnet sein. In diesem Fall wird gemäss JourneyTimetable gearbeitet.
            {
                var ae = ctx.Entry(activity);
				// Location and timetables are only loaded on this path, so roles without a journey
				// group cause no extra queries.
				if (!ae.Reference(v => v.Location).IsLoaded) ae.Reference(v => v.Location).Load();

				if (activity.Location.Locality != LocationLocality.Local) //Lokale Aktivitäten haben keine Fahrtzeiten
				{
					if (!ae.Collection(v => v.JourneyTimetables).IsLoaded) ae.Collection(v => v.JourneyTimetables).Load();

					var jt = activity.JourneyTimetables.FirstOrDefault(n => n.JourneyDirectionIsOutward && n.JourneyGroupId == role.JourneyGroupId.Value);//Suche mit JourneyDirectionIsOutward = 1.
                    if (jt != null)
                    {
                        departureTravelMinutes = jt.DepartureOffsetMinutes(activity.Location.TravelMinutes);
                    }
                    else if (activity.Location.TravelMinutes > 0)
                    {
                        departureTravelMinutes = activity.Location.TravelMinutes * -1;//Die Hinfahrtszeit wird vor der Aktivität publiziert
                    }

                    jt = activity.JourneyTimetables.FirstOrDefault(n => n.JourneyDirectionIsOutward == false && n.JourneyGroupId == role.JourneyGroupId.Value);//Das Gleiche mit JourneyDirectionIsOutward = 0
                    if (jt != null)
                    {
                        arrivalTravelMinutes = jt.ArrivalOffsetMinutes(activity.Location.TravelMinutes);
                    }
                    else if (activity.Location.TravelMinutes > 0)
                    {
                        arrivalTravelMinutes = activity.Location.TravelMinutes;//Die Rückfahrtszeit wird nach der Aktivität publiziert
                    }
                }
            }

            return (departureTravelMinutes, arrivalTravelMinutes);
        }

		/// <summary>
		/// Returns null when the activity type does not use setup times, when no position row
		/// matches the group position, or when that row has no offset. Only the first match counts.
		/// </summary>
		private static int? GetPreparationStartOffsetMinutes(Activity activity, Role role, int groupPosition)
		{
			if (activity.ActivityType.UseSetupTimes)
			{
				var pos = role.RolePositionInfoRoles.FirstOrDefault(n => n.GroupPosition == groupPosition);  //Die zur Position gehörende Datensatz
				if (pos is not null)
				{
					if (pos.PreparationStartOffsetMinutes is not null)
					{
						return (int)pos.PreparationStartOffsetMinutes!;
					}
				}
			}
			return null;
		}

		private static int? GetCleanUpMinutes(Activity activity, Role role, int groupPosition)
		{
			if (activity.ActivityType.UseSetupTimes)
			{
				var pos = role.RolePositionInfoRoles.FirstOrDefault(n => n.GroupPosition == groupPosition);//Die zur Position gehörende Datensatz
				if (pos is not null)
				{
					if (pos.CleanUpMinutes is not null)
					{
						return (int)pos.CleanUpMinutes!;
					}
				}
			}
			return null;
		}

		public int CastId { get; set; }
		public int RoleId { get; set; }
		public int PersonId { get; set; }
		public int ActivityId { get; set; }
		public string? Note { get; set; }
		public byte? PrintMode { get; set; }
		public DateTime Lm { get; set; }
		public int? Um { get; set; }
		public bool IsSecret { get; set; }
		public DateTime Lc { get; set; }
		public int? Uc { get; set; }
		public short GroupPosition { get; set; }
		public int CastStatusId { get; set; }
		public bool IsCover { get; set; }
		public bool IsCanceled { get; set; }
		public float? Creditable { get; set; }
		public int? BackColorArgb { get; set; }
		public bool IsReplacement { get; set; }
		public int? ContractId { get; set; }
		/// <summary>
		/// 0 selects the computed start entries in GetCastTimes; any other value becomes an
		/// explicit CastStart counted from Activity.Start.
		/// </summary>
		public short StartOffset { get; set; }
		/// <summary>
		/// Null selects clean-up and presence end; a value becomes an explicit CastEnd counted from
		/// Activity.Start.
		/// </summary>
		public short? EndOffset { get; set; }
		public int? ActivityJobId { get; set; }

		public virtual Activity Activity { get; set; } = null!;
		public virtual CastCredit? CastCreditReplacementCast { get; set; }
		public virtual CastCredit? CastCreditServiceCast { get; set; }
		public virtual CastStatus CastStatus { get; set; } = null!;
		public virtual Contract? Contract { get; set; }
		public virtual Person Person { get; set; } = null!;
		public virtual Role Role { get; set; } = null!;
		public virtual ICollection<Audition> Auditions { get; set; } = new List<Audition>();
		public virtual ICollection<CashCommandPosCast> CashCommandPosCasts { get; set; } = new List<CashCommandPosCast>();
		public virtual ICollection<CastBonu> CastBonus { get; set; } = new List<CastBonu>();
		public virtual ICollection<MeasureParticipation> MeasureParticipations { get; set; } = new List<MeasureParticipation>();

		/// <summary>
		/// Time, reason and publication flag are fixed at construction. Instruction is the only
		/// settable member and is filled only for a CastStart matched to a scene.
		/// </summary>
		public class CastTime
		{
			public CastTime(DateTime time, DutyTimeReason reason, bool isPublished)
			{
				Time = time;
				Reason = reason;
				IsPublished = isPublished;
			}

			public DateTime Time { get; }
			public DutyTimeReason Reason { get; }
			public bool IsPublished { get; }
			public string? Instruction { get; set; }
		}
    }
}
