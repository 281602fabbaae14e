/*
 * Keeps cast entries in a grid of activities by persons and decides which entries count for one
 * department. An entry counts when its role belongs to the department's owner group and its credit
 * value is above zero. That value is taken from the entry itself, or else from the shift count the
 * information service reports for the activity and department.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Matrix;

namespace Jalbeno.Perso.EinsatzPlan
{
	public partial class CastPerAuffMatrix
	{
		private readonly Matrixplan<ts_DataActivity, ts_DataPerson, IList<ts_DataCast>> m_data;
		private readonly IActivityDepartmentInformationService m_activityDepartmentInformationService;
		private readonly Jalbeno.DataClasses.Perso.ts_DataDepartment m_department;

		public int NumPersonen => m_data.NumColumns;

		public ICollection<ts_DataActivity> Activities => m_data.RowKeys;

		/// <summary>
		/// Takes the person's column, skips empty cells, and flattens the rest into the entries
		/// that count.
		/// </summary>
		public IList<ts_DataCast> GetCreditablePersonCast([NotNull] ts_DataPerson person)
		{
			return m_data.GetColumnData(person)
				.Where(acti => acti != null && acti.Count > 0)
				.SelectMany(a => a)
				.Where(IsCreditable)
				.ToList();
		}

		private bool IsCreditable(ts_DataCast data)
		{
			if (data.Role.OwnerGroup != m_department.OwnerGroup)
				return false;

			if (data.CreditableValue.HasValue)
			{
				return !(data.CreditableValue.Value <= 0);
			}

			return !(m_activityDepartmentInformationService.GetShiftCount(data.Activity, m_department) <= 0);
		}

		private double CreditableValue(ts_DataCast data)
		{
			if (data.CreditableValue.HasValue)
			{
				return data.CreditableValue.Value;
			}

			return m_activityDepartmentInformationService.GetShiftCount(data.Activity, m_department);
		}

		/// <summary>The person's cast entries of the activity; null when the cell is empty or not in the matrix.</summary>
		public IList<ts_DataCast> GetCast(ts_DataActivity activity, ts_DataPerson person) => m_data.GetData(activity, person);

		/// <summary>
		/// Single throws when no activity or person has the id, or when more than one does.
		/// </summary>
		public IList<ts_DataCast> GetCast(int activityId, int personId)
		{
			ts_DataActivity acti = m_data.RowKeys.Single(v => v.ActivityId == activityId);
			ts_DataPerson person = m_data.ColumnKeys.Single(v => v.PersonId == personId);

			return GetCast(acti, person);
		}

		public void Clear()
		{
			m_data.Clear();
		}

		/// <summary>
		/// A canceled entry stays relevant only while it still counts for the department.
		/// </summary>
		private bool IsRelevant(ts_DataCast d)
		{
			return !d.IsCanceled || IsCreditable(d);
		}
	}
}
