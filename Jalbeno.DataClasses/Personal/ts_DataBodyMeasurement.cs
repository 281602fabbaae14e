using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A person's measuring session at a time (table BodyMeasurements); its values are in Data.</summary>
    [ts_Table("BodyMeasurementId", "BodyMeasurements", "BodyMeasurement")]
    public class ts_DataBodyMeasurement : ts_DataBase
    {
        private IList<ts_DataBodyMeasurementData> m_data;

        public int BodyMeasurementId => Get<int>("BodyMeasurementId");
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public DateTime MeasuredAt { get => Get<DateTime>("MeasuredAt"); set => Set("MeasuredAt", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }

        /// <summary>The measured values of the session.</summary>
        public IList<ts_DataBodyMeasurementData> Data => m_data ??= IsNew ? new List<ts_DataBodyMeasurementData>()
            : new ts_DataBodyMeasurementData_C(Connection ?? ts_evt.aktConnection, this).ToList();
    }
}
