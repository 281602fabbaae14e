/*
 * Plain matrix entry whose notes are built from its casts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Dispo.PerformancePoints
{
	public class PerformancePointMatrixData : IPerformancePointMatrixData
	{
		#region IPerformancePointMatrixData Members

		public ts_DataPerson Person { get; set; }

		public ts_DataActivity Activity { get; set; }

		public List<ts_DataCast> Cast { get; set; }

		public Double PerformancePoints { get; set; }

		public String GetNotes(String separator = "\r\n")
		{
			if (Cast == null) return String.Empty;
			// Only casts whose role has a category count. Each gives 'Title - Name Points', for
			// example 'Title - Name 3', joined by the separator with the Quotes and
			// SkipEmptyAndNull options.
			return Cast.Where(d => d.Role.RoleCategory != null)
				.JoinToString(separator,
					d => d.Role.Production.Title + " - " + d.Role.Name + " " + d.Role.RoleCategory.Points,
					JoinToStringOptions.Quotes | JoinToStringOptions.SkipEmptyAndNull);
		}

		#endregion IPerformancePointMatrixData Members
	}
}
