/*
 * Builds the rows of a schedule diagram. Productions are loaded by genre, period, stage and
 * activity category. Each production's activities are then loaded in one query, grouped by
 * production id and turned into a ScheduleDiagramNodeItem. Non-span blocks decide which activity
 * types become one-day appointments, and which block colors and labels them. Span blocks become
 * one appointment per season, running from a start activity to an end activity chosen by the
 * block's conditions. SetBlockInfos is the last step for both kinds and fills in color, text, font
 * and alignment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Dispo
{
	public class ScheduleDiagrammManager
	{
		/// <summary>
		/// Caches the block chosen for each activity type, including null when no block matches.
		/// Entries are never removed, so for the life of the manager a type keeps its first match
		/// even if later calls pass other blocks.
		/// </summary>
		private readonly IDictionary<ts_DataActivityType, ProductionPlanDiagrammBlock> m_activityColors;

		public ScheduleDiagrammManager()
		{
			m_activityColors = new Dictionary<ts_DataActivityType, ProductionPlanDiagrammBlock>();
		}

		private ProductionFilter CreateProductionFilter(IEnumerable<ts_DataGenre> genres, Framework.Tools.Zeitraum period, IEnumerable<ts_DataLocation> stages, IEnumerable<ActivityTypeCategory> basicCategories)
		{
			return new ProductionFilter
			{
				Genre = genres, 
				Period = period, 
				PerformanceStages = stages, 
				ActivityTypeCategories = basicCategories
			};
		}

		private ActivityFilter CreateActivityFilter(IEnumerable<ts_DataProduction> productions, Framework.Tools.Zeitraum period, IEnumerable<ts_DataLocation> stages)
		{
			return new ActivityFilter(period)
			{
				Stages = stages,
				Productions = productions,
				IncludeParentChildProductions = true
			};
		}


		public IEnumerable<ts_DataProduction> LoadProductions(IEnumerable<ts_DataGenre> genres, Framework.Tools.Zeitraum period,
			IEnumerable<ts_DataLocation> stages, IEnumerable<ActivityTypeCategory> basicCategories)
		{
			var f = CreateProductionFilter(genres, period, stages, basicCategories);
			// Productions are ordered by premiere, and GetModels emits one node per production in
			// input order, so diagram rows follow the premiere order.
			f.OrderByPremiere = true;
			
			return new ts_DataProduction_C(ts_evt.aktConnection, f, null);
		}

		public IList<ScheduleDiagramNodeItem> GetModels(IEnumerable<ts_DataProduction> productions, Framework.Tools.Zeitraum period, IEnumerable<ts_DataLocation> stages, IEnumerable<ProductionPlanDiagrammBlock> blocks)
		{
			// Only the start types of non-span blocks decide which activities appear as single
			// appointments; span blocks are handled separately in GetBlockAppointments.
			var actTypes = TreeViewHelper.GetAuffTypesByNames(blocks.Where(b => !b.IsSpan).SelectMany(b => b.StartActivityTypes), false, false);
			
			var f = CreateActivityFilter(productions, period, stages);
			// Groups all loaded activities by production id, so each production below is one
			// dictionary lookup instead of a filter over the full list.
			var auffs = new Dictionary<int, IList<ts_DataActivity>>();
			new ts_DataActivity_C(ts_evt.aktConnection, f, null)
				.ForEach(a => {
					IList<ts_DataActivity> l;
					if (!auffs.Keys.Contains(a.ProductionId))
					{
						l = new List<ts_DataActivity>();
						auffs.Add(a.ProductionId, l);
					}
					else
					{
						l = auffs[a.ProductionId];
					}
					l.Add(a);
				});
			
			var result = new List<ScheduleDiagramNodeItem>();
			foreach (var p in productions)
			{
				IList<ts_DataActivity> a;
				auffs.TryGetValue(p.ProductionId, out a);
				// A production without activities still gets a row; its span blocks come back as
				// appointments with default dates, because no start is found.
				if (a == null)
				{
					a = new List<ts_DataActivity>();
				}
				// Appointments use only the activity types selected above, while Blocks receive
				// every activity of the production so the span start and end searches can see all
				// types.
				result.Add(new ScheduleDiagramNodeItem
				{
					Title = p.Title,
					Appointments = GetScheduleDiagramAppointments(a.Where(a1 => actTypes.Contains(a1.ActivityType)), blocks.Where(b => !b.IsSpan)).ToList(),
					Genre = p.Genre,
					Blocks = GetBlockAppointments(blocks, a, period).ToList(),
				});
			}
			return result;
		}

		/// <summary>
		/// Maps each activity to one appointment, in input order, through the activity overload of
		/// CreateAppointment.
		/// </summary>
		public IEnumerable<IAppointment> GetScheduleDiagramAppointments(IEnumerable<ts_DataActivity> appointments, IEnumerable<ProductionPlanDiagrammBlock> blocks)
		{
			var result = new List<ScheduleDiagramAppointment>();
			foreach (var app in appointments)
			{
				result.Add(CreateAppointment(app, blocks));
			}
			return result;
		}

		public IEnumerable<IAppointment> GetBlockAppointments(IEnumerable<ProductionPlanDiagrammBlock> blocks, IList<ts_DataActivity> acts, Framework.Tools.Zeitraum period)
		{
			// Adds one appointment per span block for every season of the current user that the
			// Touching comparison with the requested period accepts. With 2 such seasons and 3
			// span blocks the list holds 6 entries, including blank ones where no start or end was
			// found.
			var result = new List<ScheduleDiagramAppointment>();
			// always per season one...
			foreach (var s in ts_evt.BasicCache.SeasonsOfCurrentUser.Where(s => period.ContainsPeriod(s.Period, Framework.Tools.PeriodComparisonType.Touching)))
			{
				foreach (var b in blocks.Where(b => b.IsSpan))
				{
					result.Add(CreateAppointment(b, acts, s.Period));
				}
			}
			return result;
		}

		private ScheduleDiagramAppointment CreateAppointment(ts_DataActivity act, IEnumerable<ProductionPlanDiagrammBlock> blocks)
		{
			var conv = new PeriodConverter(act.Period);
			
			ProductionPlanDiagrammBlock drawBlock;
			// Resolves the drawing block once per activity type. The last block whose start types
			// include this type wins, so later blocks in the list take precedence.
			if (!m_activityColors.TryGetValue(act.ActivityType, out drawBlock))
			{
				drawBlock = blocks.LastOrDefault(b => TreeViewHelper.GetAuffTypesByNames(b.StartActivityTypes, false, false).Contains(act.ActivityType));
				m_activityColors.Add(act.ActivityType, drawBlock);
			}
			// End is the day after the activity's end date, so the appointment covers whole days
			// with an exclusive end. An activity on 10 March from 19:00 to 22:00 gives Start 10
			// March and End 11 March. The Start and End setters drop the time in any case.
			var app = new ScheduleDiagramAppointment
			{
				AppointmentSubject = act.AppointmentSubject,
				AppStatus = act.AppStatus,
				Category = act.Category,
				End = act.End.Date.AddDays(1),
				Highlight = act.Highlight,
				Key = act.Key,
				Location = act.Stage.Name,
				IsSpan = false,
				Start = act.Start.Date,
				ToolTipHeader = act.ActivityType.Name + " " + act.Title,
				ToolTipText = act.Start.ToShortDateString() + " " + act.Start.ToShortTimeString() + " - " + act.End.ToShortTimeString()
			};
			// The activity's own back color is the fallback when the block does not override
			// color. The count is 1 because one activity is drawn.
			return SetBlockInfos(app, drawBlock, conv, act.Colors.BackColor, 1);
		}

		private ScheduleDiagramAppointment CreateAppointment(ProductionPlanDiagrammBlock block, IList<ts_DataActivity> acts, Framework.Tools.Zeitraum period)
		{
			var app = new ScheduleDiagramAppointment();
			DateTime start, end;
			// The non-short-circuit & runs both lookups, so both out values are assigned before
			// start <= end is compared. If either lookup fails or the end precedes the start, an
			// empty appointment with default dates is returned.
			if (GetStartForBlock(block, acts, period, out start) & GetEndForBlock(block, acts, period, out end) && start <= end)
			{
				// Both lookups succeeded, so each list holds at least one non-empty name and the
				// combined type set is not null.
				var allActTypes = GetTypesByTreeNodeNames(block.StartActivityTypes.Concat(block.EndActivityTypes).ToList());
				// Counts activities of any start or end type that lie fully inside the span. End
				// is already the exclusive day after, so activities on the last day are included.
				int count = acts.Count(a => a.Start >= start && a.End <= end && allActTypes.Contains(a.ActivityType));
				
				app.Start = start;
				app.End = end;
				app.Key = block.Name;
				app.IsSpan = true;
				app.Colors = new BackAndForeColor(block.BackColor, System.Drawing.Color.Black);
				var conv = new PeriodConverter(new Framework.Tools.Zeitraum(start, end));

				app = SetBlockInfos(app, block, conv, System.Drawing.Color.Empty, count);
			}
			return app;
		}

		private ScheduleDiagramAppointment SetBlockInfos(ScheduleDiagramAppointment app, ProductionPlanDiagrammBlock block, PeriodConverter conv, System.Drawing.Color fallBack, int count)
		{
			// An empty fallback becomes white, which is what span blocks pass in.
			if (fallBack.Equals(System.Drawing.Color.Empty))
			{
				fallBack = System.Drawing.Color.White;
			}
			string text;
			System.Drawing.Color color;
			System.Drawing.Font font;
			Framework.Enums.VAlign vAlign;
			Framework.Enums.HAlign hAlign;
			if (block != null)
			{
				// MoveNext is called once on the converter before any text is evaluated.
				conv.MoveNext();
				if (block.OverrideColor)
				{
					color = block.BackColor;
				}
				else
				{
					color = fallBack;
				}
				if (string.IsNullOrEmpty(block.Text))
				{
					text = string.Empty;
					font = System.Windows.Forms.Control.DefaultFont;
				}
				else
				{
					// [Count] is replaced first, and then the converter built from the
					// appointment's period evaluates the rest of the text. For a block text of
					// "[Count] rehearsals" with 4 matching activities, the string passed to the
					// converter is "4 rehearsals".
					text = block.Text.Replace("[Count]", count.ToString());
					text = conv.EvaluateString(text);
					if (block.TextFontInfo != null)
					{
						font = block.TextFontInfo.GetFont();
					}
					else
					{
						font = System.Windows.Forms.Control.DefaultFont;
					}
				}
				hAlign = block.TextHAlign;
				vAlign = block.TextVAlign;
			}
			else
			{
				// Without a block, the appointment keeps the fallback color and gets no text, the
				// default font, and left and middle alignment.
				color = fallBack;
				text = string.Empty;
				font = System.Windows.Forms.Control.DefaultFont;
				hAlign = Framework.Enums.HAlign.Left;
				vAlign = Framework.Enums.VAlign.Middle;
			}
			app.Font = font;
			app.Description = text;
			app.Colors = new BackAndForeColor(color, System.Drawing.Color.Black);
			app.TextVAlign = vAlign;
			app.TextHAlign = hAlign;
			return app;
		}

		private bool GetStartForBlock(ProductionPlanDiagrammBlock block, IList<ts_DataActivity> prodActivities, Framework.Tools.Zeitraum period, out DateTime start)
		{
			return GetStartEndForBlock(block, prodActivities, period, out start, block.StartActivityTypes, block.StartCondition);
		}

		private bool GetStartEndForBlock(ProductionPlanDiagrammBlock block, IList<ts_DataActivity> activities, Framework.Tools.Zeitraum period, out DateTime date, List<string> activityTypes, StartEndCondition condition)
		{
			var types = GetTypesByTreeNodeNames(activityTypes);

			// Null, rather than empty, means none of the configured names was non-empty, so there
			// is nothing to search for.
			if (types == null)
			{
				date = default(DateTime);
				return false;
			}
			// Only activities lying strictly inside the period qualify. One starting exactly at
			// the period start, or ending exactly at its end, is left out.
			var startPool = activities.Where(act => act.Start > period.Start && act.End < period.End && types.Contains(act.ActivityType));
			
			if (startPool.Count() == 0)
			{
				date = default(DateTime);
				return false;
			}
			// First picks the earliest start and Last picks the latest end, but in both cases the
			// returned date is that activity's start date. Any other condition keeps the loaded
			// order.
			startPool = SortListByCondition(condition, startPool);
			date = startPool.First().Start.Date;
			return true;
		}

		private bool GetEndForBlock(ProductionPlanDiagrammBlock block, IList<ts_DataActivity> prodActivities, Framework.Tools.Zeitraum period, out DateTime end)
		{
			var result = GetStartEndForBlock(block, prodActivities, period, out end, block.EndActivityTypes, block.EndCondition);
			if (result)
			{
				// Adds one day so the end date is exclusive, matching the single-activity
				// appointments.
				end = end.AddDays(1);
				return result;
			}
			end = default(DateTime);
			return result;
		}

		private static IEnumerable<ts_DataActivityType> GetTypesByTreeNodeNames(List<string> names)
		{
			// Stays null when every name is null or empty, which callers treat as failure. The
			// per-name results are joined lazily with Concat.
			IEnumerable<ts_DataActivityType> types = null;
			foreach (var s in names)
			{
				if (!string.IsNullOrEmpty(s))
				{
					if (types == null)
					{
						types = TreeViewHelper.GetAuffTypByName(s, false);
					}
					else
					{
						types = types.Concat(TreeViewHelper.GetAuffTypByName(s, false));
					}
				}
			}
			return types;
		}

		private static IEnumerable<ts_DataActivity> SortListByCondition(StartEndCondition condition, IEnumerable<ts_DataActivity> startPool)
		{
			switch (condition) {
				case StartEndCondition.First:
					startPool = startPool.OrderBy(act => act.Start);
					break;
				case StartEndCondition.Last:
					startPool = startPool.OrderByDescending(act => act.End);
					break;
			}
			return startPool;
		}
	}
}
