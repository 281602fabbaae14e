/*
 * Maps one measured value row and links it to its measure and its session. The measure comes from
 * the shared master-data cache on each read. The session is loaded once on first use and then
 * kept.
 */
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>One measured value of a measuring session (table BodyMeasurementData).</summary>
    [ts_Table("BodyMeasurementDataId", "BodyMeasurementData")]
    public class ts_DataBodyMeasurementData : ts_DataBase, IMeasure
    {
        /// <summary>
        /// Null until the session is loaded or handed in by the loading collection.
        /// </summary>
        private ts_DataBodyMeasurement m_measurement;

        public int BodyMeasurementDataId => Get<int>("BodyMeasurementDataId");
        public int BodyMeasurementId { get => Get<int>("BodyMeasurementId"); set => Set("BodyMeasurementId", value); }
        public int BodyMeasureId { get => Get<int>("BodyMeasureId"); set => Set("BodyMeasureId", value); }
        public string MeasuredValue { get => Get<string>("MeasuredValue"); set => Set("MeasuredValue", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }

        /// <summary>The measure, the cached master-data instance.</summary>
        public ts_DataBodyMeasure BodyMeasure => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataBodyMeasure_C, ts_DataBodyMeasure>(BodyMeasureId);

        public ts_DataBodyMeasurement BodyMeasurement
        {
            // Loads by BodyMeasurementId on this object's connection or the current one. If no row
            // matches, the field stays null and the next read tries again.
            get => m_measurement ??= new ts_DataBodyMeasurement_C(Connection ?? ts_evt.aktConnection, BodyMeasurementId).FirstOrDefault();
            // Lets ts_DataBodyMeasurementData_C set the session the values were read for, so the
            // getter does no load.
            internal set => m_measurement = value;
        }
    }
}
