/*
 * Bundles activities, report settings, per-date cast and personnel status lists, integer-keyed
 * cast fee lists and a string-keyed settings map; it has no logic of its own, and every member
 * stays null until a caller assigns it.
 */
using Jalbeno.Core;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Dispo.Cast;
using System;
using System.Collections.Generic;

namespace Jalbeno.Dispo
{
    public class ActivityListDocumentData
    {
        public IList<ts_DataActivity> Activities { get; set; }
        public ActivityListReportSettings Settings { get; set; }
        public Dictionary<DateTime, List<Jalbeno.DataClasses.Dispo.ICast>> Cast { get; set; }
        public Dictionary<int, List<FeeCastItems>> CastFees;
        public IDictionary<DateTime, IList<ts_DataPersStatus>> Status { get; set; }
        public IDictionary<string, object> SettingsDict { get; set; }
    }
}
