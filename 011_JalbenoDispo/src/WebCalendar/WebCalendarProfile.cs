/*
 * XML-serializable description of a web calendar profile: name, description, activity filter, id,
 * collective names and a body print plan. The plan can be referenced by the obsolete
 * BodyContentSettingName or by BodyContentSettingPlanId. Reading the id resolves a name to an id
 * on demand, and BodyContentSettingPlan loads and caches the plan from that id.
 */
namespace Jalbeno.Dispo.WebCalendar
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Xml.Serialization;
	using Jalbeno.DataClasses;
	using Jalbeno.DataClasses.Dispo;
	using Jalbeno.DataClasses.Plan;
	using Jalbeno.DataClasses.Plan.ActivityCastPlan;
	using Jalbeno.Dispo.Properties;


	[XmlRoot(nameof(WebCalendarProfile))]
	public class WebCalendarProfile
	{
		[XmlAttribute(nameof(Name))]
		public string Name { get; set; }

		[XmlElement(nameof(Description))]
		public string Description { get; set; }

		[Obsolete("use BodyContentSettingPlanId")]
		[XmlElement(nameof(BodyContentSettingName))]
		public string BodyContentSettingName { get; set; }

		private int m_bodyContentSettingPlanId;
		public int BodyContentSettingPlanId
		{
			// When no id is set but a name is, the DispoActivityCastPlan with that name is looked
			// up, and both its id and the plan are cached. If nothing matches, every read queries
			// again. XML serialization reads this property, so a profile holding only a name is
			// written with the resolved id.
			get
			{
				if (m_bodyContentSettingPlanId == 0 &&
					!string.IsNullOrEmpty(BodyContentSettingName))
				{
					var plan = (ts_DataDispoActivityCastPlan)new ts_DataPlanLayout_C(DataClasses.Global.ts_evt.aktConnection, ts_DataPlanLayout.PlanLayoutType.DispoActivityCastPlan, BodyContentSettingName)
						.FirstOrDefault();

					if(plan != null)
					{
						m_bodyContentSettingPlanId = plan.PlanLayoutId;
						m_bodyContentSettingPlan = plan;
					}
				}

				return m_bodyContentSettingPlanId;
			}
			set
			{
				m_bodyContentSettingPlanId = value;
			}
		}

		private ts_DataDispoActivityCastPlan m_bodyContentSettingPlan;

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
			// Clearing the plan also clears the name. Otherwise the id getter would resolve the
			// name again and bring the plan back.
			set
			{
				m_bodyContentSettingPlan = value;

				if(value != null)
				{
					BodyContentSettingPlanId = value.PlanLayoutId;
				}
				else
				{
					BodyContentSettingPlanId = 0;
					BodyContentSettingName = null;
				}
			}
		}

		[XmlElement("ActivityFilter")]
		public ActivityFilter ActivityFilter { get; set; }

		[XmlAttribute(nameof(Id))]
		public Guid Id { get; set; }

		[XmlElement]
		public List<string> CollectiveNodeNames { get; set; }
	}
}
