using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The press texts of an activity: the production field values set for the activity (known fields, and the long texts
    /// of the codes "L1" to "L7"). Empty when the activity sets no field; the production's values then stand.
    /// </summary>
    public class ts_DataPressetext
    {
        private readonly ts_DataActivity m_activity;

        public ts_DataPressetext(ts_DataActivity activity) { m_activity = activity; }

        public int ActivityId => m_activity?.ActivityId ?? 0;
        /// <summary>The press text of an activity is known by the activity.</summary>
        public int PressReleaseId => ActivityId;
        /// <summary>The latest change of the activity's field values (the activity's own when it sets none).</summary>
        public System.DateTime LastModified => m_activity == null ? System.DateTime.MinValue
            : m_activity.ActivityProductionFields.Select(n => n.LastModified).DefaultIfEmpty(m_activity.LastModified).Max();

        public bool IsEmpty() => m_activity == null || m_activity.ActivityProductionFields.Count == 0;

        private string Known(ts_DataProductionFieldTypes.KnownFields field) => m_activity?.GetKnownFieldData(field);
        private bool? KnownBool(ts_DataProductionFieldTypes.KnownFields field)
            => m_activity?.ActivityProductionFields.FirstOrDefault(n => n.ProductionFieldType?.KnownField == field)?.DataValue as bool?;
        private string Text(string code) => m_activity?.GetFieldData(code);

        /// <summary>The activity is left out of the press (its field "NotInPress").</summary>
        public bool NotInPress => m_activity?.ActivityProductionFields.FirstOrDefault(n => string.Equals(n.ProductionFieldType?.Code, "NotInPress", System.StringComparison.OrdinalIgnoreCase))?.DataValue as bool? ?? false;
        public string OriginalTitle => Known(ts_DataProductionFieldTypes.KnownFields.Originaltitle);
        public string Creator => Known(ts_DataProductionFieldTypes.KnownFields.Creator);
        /// <summary>The start time is published (true unless the field says no).</summary>
        public bool PublicStartTime => KnownBool(ts_DataProductionFieldTypes.KnownFields.PublicStartTime) ?? true;
        /// <summary>The end time is published (true unless the field says no).</summary>
        public bool PublicEndTime => KnownBool(ts_DataProductionFieldTypes.KnownFields.PublicEndTime) ?? true;
        public string L10 => Text("L1");
        public string L20 => Text("L2");
        public string L30 => Text("L3");
        public string L40 => Text("L4");
        public string L50 => Text("L5");
        public string L60 => Text("L6");
        public string L70 => Text("L7");
    }
}
