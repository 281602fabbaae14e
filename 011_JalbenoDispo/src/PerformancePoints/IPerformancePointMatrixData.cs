/*
 * One person's performance points on an activity, with the related casts. Note text is joined by a
 * separator that defaults to CRLF.
 */
namespace Jalbeno.Dispo.PerformancePoints
{
	using System.Collections.Generic;

	using DataClasses.Dispo;
	using DataClasses.Personal;

	public interface IPerformancePointMatrixData
	{
		ts_DataPerson Person { get; set; }

		ts_DataActivity Activity { get; set; }

		List<ts_DataCast> Cast { get; set; }

		double PerformancePoints { get; set; }

		string GetNotes(string separator = "\r\n");
	}
}
