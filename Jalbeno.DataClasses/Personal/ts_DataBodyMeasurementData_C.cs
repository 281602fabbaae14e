/*
 * Loads measured values by key, all of them, or those of one session through a private filter on
 * BodyMeasurementId.
 */
using System.Linq;
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataBodyMeasurementData_C : ts_DataBase_C<ts_DataBodyMeasurementData>
    {
        public ts_DataBodyMeasurementData_C(TsDBA connection) : base(connection) { }
        public ts_DataBodyMeasurementData_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>The values of a measuring session, each linked back to it.</summary>
        public ts_DataBodyMeasurementData_C(TsDBA connection, ts_DataBodyMeasurement measurement)
            : base(connection, new MeasurementFilter(measurement.BodyMeasurementId), null)
        {
            // Gives each loaded value the very session object passed in, so its BodyMeasurement
            // returns that instance instead of reading the session again.
            foreach (var item in this) item.BodyMeasurement = measurement;
        }

        private sealed class MeasurementFilter : ts_DataFilter
        {
            private readonly int m_id;
            public MeasurementFilter(int id) { m_id = id; }
            protected internal override void Apply(ts_Query q) => q.Equal("BodyMeasurementId", m_id);
        }
    }
}
