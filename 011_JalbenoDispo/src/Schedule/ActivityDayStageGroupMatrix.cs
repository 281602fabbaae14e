/*
 * Spreads schedule activities over a grid of days and layout columns. ActivityDayStageGroupMatrix
 * keeps a list of activities for each day row and column, filled through SetOrAdd, and finds rows
 * by Date through a date-to-row dictionary. Its AddTasks method separately records project tasks
 * per column on each day's row object. ActivityListStageGroupMatrix then unfolds each day into
 * RowCountOfDay numbered rows and puts each cell's activities into consecutive rows of its column,
 * so the day matrix must be filled before the list matrix is built from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Tools;
using Jalbeno.Dispo;
using Jalbeno.Framework.Matrix;
using Jalbeno.DataClasses.ProjectPlaning;
using Jalbeno.DataClasses.Dispo.Layout;
using Jalbeno.Framework.Csv;
using Jalbeno.Core.Services;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.MailMerge;

namespace Jalbeno.Dispo.Schedule
{
	public class ActivityDayStageGroupMatrix
	{
		readonly Matrixplan<ScheduleGridDate, ts_DataDispoLayoutColumn, IList<ActivityModel>> m_data;
		/// <summary>
		/// Maps each calendar date to its row key. AddTasks skips dates missing here, while GetData
		/// and GetRow index it directly and so need the date to be present.
		/// </summary>
		readonly Dictionary<Date, ScheduleGridDate> m_dateDict;

		private void AddTasks(ts_DataDispoLayout layout, DatePeriod period, IEnumerable<ts_DataProjectTask> tasks)
		{
			// Tasks without a location cannot be tied to a stage column and are dropped.
			var wtasks = tasks.Where(n => n.LocationId.HasValue);
			foreach (var task in wtasks)
			{
				// A location whose stage has no column in the layout is skipped as well.
				var datCol = layout.GetColumnFromStage(task.LocationId.Value);
				if (datCol == null)
					continue;

				// Only the part of the task that overlaps the requested period is spread over
				// days, and a task entirely outside it adds nothing.
				var per = task.Period.GetOverlappingPeriod(period);
				if (!per.HasValue)
					continue;

				foreach (var date in per.Value.Days)
				{
					ScheduleGridDate prod;
					if (!m_dateDict.TryGetValue(date, out prod))
						continue;

					// The per-column dictionary is created lazily on first use. A task passed
					// twice for the same day and column is appended twice.
					if (prod.TasksInColumns == null)
						prod.TasksInColumns = new Dictionary<ts_DataDispoLayoutColumn, IList<ts_DataProjectTask>>();

					if (!prod.TasksInColumns.ContainsKey(datCol))
						prod.TasksInColumns.Add(datCol, new List<ts_DataProjectTask> { task });
					else
						prod.TasksInColumns[datCol].Add(task);
				}
			}
		}

		public IList<ActivityModel> GetData(Date date, ts_DataDispoLayoutColumn col)
		{
			return m_data.GetData(m_dateDict[date], col);
		}

		public MatrixplanRow<ScheduleGridDate, ts_DataDispoLayoutColumn, IList<ActivityModel>> GetRow(Date date)
		{
			return m_data.GetRow(m_dateDict[date]);
		}

		public ts_DataDispoLayout Layout { get; set; }

		/// <summary>
		/// The first activity for a cell creates its list and stores it, and later ones are
		/// appended to that stored list in call order. The list matrix later reads the first entry
		/// of this list to decide where placement starts.
		/// </summary>
		public void SetOrAdd(ScheduleGridDate dateRowGroup, ts_DataDispoLayoutColumn col, ActivityModel acti)
		{
			var clist = m_data.GetData(dateRowGroup, col);
			if(clist == null)
			{
				clist = new List<ActivityModel>() { acti };
				m_data.SetData(dateRowGroup, col, clist);
				return;
			}

			clist.Add(acti);
		}

		public Matrixplan<ScheduleGridDate, ts_DataDispoLayoutColumn, IList<ActivityModel>> Data => m_data;
	}

	public class ActivityListStageGroupMatrix
	{
		readonly Matrixplan<ScheduleGridRow, ts_DataDispoLayoutColumn, ActivityModel> m_data;

		public ActivityListStageGroupMatrix(ActivityDayStageGroupMatrix data)
		{
			// Each day contributes RowCountOfDay rows numbered from 0, so a day with a count of 0
			// adds no rows.
			var rows = new HashSet<ScheduleGridRow>();
			foreach (var dayinfo in data.Data.RowKeys)
			{
				for (int i = 0; i < dayinfo.RowCountOfDay; i++)
				{
					rows.Add(new ScheduleGridRow
					{
						Date = dayinfo,
						RowOfTheDay = i
					});
				}
			}

			m_data = new Matrixplan<ScheduleGridRow, ts_DataDispoLayoutColumn, ActivityModel>(rows, data.Layout.GetVisibleCols());

			var limtMitch = new TimeSpan(14, 0, 0);
			int maxCountofAll = 0;
			foreach (var dayinfo in data.Data.RowKeys)
			{
				foreach (var col in data.Data.ColumnKeys)
				{
					var datasets = data.Data.GetData(dayinfo, col);
					if (datasets == null || datasets.Count == 0)
						continue;

					// Placement starts at row 0 when the activities fill every row of the day or
					// the first one starts before 14:00. Otherwise, if rows are left over, it
					// starts at row 1 and leaves row 0 empty. For example, with two rows per day,
					// a single activity at 19:30 goes to row 1 and one at 10:00 goes to row 0. A
					// column with more activities than rows whose first starts at 14:00 or later
					// is not placed at all.
					if (datasets.Count == dayinfo.RowCountOfDay || datasets[0].StartTime.TimeOfDay < limtMitch)
					{
						int index = 0;
						SetActivitesInMatrix(datasets, dayinfo, ref index, col);
					}
					else if (datasets.Count < dayinfo.RowCountOfDay)
					{
						int index = 1;
						SetActivitesInMatrix(datasets, dayinfo, ref index, col);
					}
				}

				maxCountofAll += dayinfo.RowCountOfDay;
			}

		}

		/// <summary>
		/// Writes the activities into consecutive rows starting at dayIndex, and leaves dayIndex
		/// one past the last row used.
		/// </summary>
		void SetActivitesInMatrix(IList<ActivityModel> acti, ScheduleGridDate dayinfo, ref int dayIndex, ts_DataDispoLayoutColumn col)
		{
			foreach (var data in acti)
			{
				m_data.SetData(new ScheduleGridRow { Date = dayinfo, RowOfTheDay = dayIndex }, col, data);
				dayIndex++;
			}
		}


		public Matrixplan<ScheduleGridRow, ts_DataDispoLayoutColumn, ActivityModel> Data => m_data;
	}
}
