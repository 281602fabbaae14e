/*
 * Holds the inputs of an activity list document: the activities, report settings, a settings
 * dictionary, cast fees keyed by number, and cast and personal status entries keyed by date.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core;
using Jalbeno.Core.Artistic;
using Jalbeno.Core.DataModel;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Dispo.Cast;

namespace Jalbeno.Dispo.Plan
{
	public class ActivityListDocumentData
	{
		public IList<ts_DataActivity> Activities { get; set; }
		public Dictionary<int, List<FeeCastItems>> CastFees;
		public ActivityListReportSettings Settings { get; set; }
		public Dictionary<DateTime, List<ICast>> Cast { get; set; }
		public IDictionary<DateTime, IList<ts_DataPersStatus>> Status { get; set; }
		public IDictionary<string, object> SettingsDict { get; set; }
	}
}
