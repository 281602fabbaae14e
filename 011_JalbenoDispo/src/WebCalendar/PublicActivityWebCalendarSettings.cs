/*
 * XML-serializable settings for the public activity web calendar: the activity filter, collective
 * names, subject and body templates, and a print plan. Only the plan's id is persisted;
 * BodyContentSettingPlan is ignored by XML and resolved lazily from that id.
 */
namespace Jalbeno.Dispo.WebCalendar
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Xml.Serialization;
	using Jalbeno.DataClasses;
	using Jalbeno.DataClasses.Dispo;
	using Jalbeno.DataClasses.Plan;
	using Jalbeno.DataClasses.Plan.ActivityCastPlan;
	using Jalbeno.Dispo.Properties;

	[XmlRoot]
	public class PublicActivityWebCalendarSettings
    {
		[XmlElement(nameof(ActivityFilter))]
		public ActivityFilter ActivityFilter { get; set; }

		[XmlElement]
		public List<string> CollectiveNodeNames { get; set; }

		[XmlElement]
		[System.ComponentModel.DefaultValue(0)]
        public int BodyContentSettingPlanId { get; set; }

		private ts_DataDispoActivityCastPlan m_bodyContentSettingPlan;

		/// <summary>
		/// On the first read with a positive id, the plan is loaded and cached. If no plan matches,
		/// the field stays null and each later read queries again.
		/// </summary>
		[XmlIgnore]
		public ts_DataDispoActivityCastPlan BodyContentSettingPlan
		{
			get
			{
				if (
					BodyContentSettingPlanId > 0 &&
					m_bodyContentSettingPlan == null)
				{
					m_bodyContentSettingPlan =
						(ts_DataDispoActivityCastPlan)new ts_DataPlanLayout_C(DataClasses.Global.ts_evt.aktConnection,
							BodyContentSettingPlanId)
								.FirstOrDefault();
				}

				return m_bodyContentSettingPlan;
			}
			// Setting the plan keeps the id in step, using 0 for null, so serialization persists
			// the choice. Assigning BodyContentSettingPlanId directly does not clear a plan
			// already cached.
			set
			{
				m_bodyContentSettingPlan = value;
				BodyContentSettingPlanId =
					value != null ? value.PlanLayoutId : 0;
			}
		}

		[XmlElement]
		public string SubjectFormat { get; set; }

		[XmlElement]
		public string BodyFormat { get; set; }
	}
}
