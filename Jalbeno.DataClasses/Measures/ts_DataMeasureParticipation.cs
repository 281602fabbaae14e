/*
 * Holds one participation row whose properties read and write its columns by name, while
 * MeasureType and Person resolve the stored ids through the shared data cache and their setters
 * write back only the id.
 */
using System;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Measures
{
    /// <summary>A person's participation in a measure (a training, an instruction, ...), possibly through a cast (table MeasureParticipations).</summary>
    [ts_Table("MeasureParticipationId", "MeasureParticipations", "MeasureParticipation")]
    public class ts_DataMeasureParticipation : ts_DataBase
    {
        public int MeasureParticipationId => Get<int>("MeasureParticipationId");
        public int MeasureTypeId { get => Get<int>("MeasureTypeId"); set => Set("MeasureTypeId", value); }
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public int? CastId { get => Get<int?>("CastId"); set => Set("CastId", value); }
        /// <summary>
        /// Only the day is stored: a value of 14:30 on a day is written as midnight of that day, so
        /// reads never carry a time.
        /// </summary>
        public DateTime ParticipationDate { get => Get<DateTime>("ParticipationDate"); set => Set("ParticipationDate", value.Date); }

        public ts_DataMeasureType MeasureType
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataMeasureType_C, ts_DataMeasureType>(MeasureTypeId);
            // Only the id is kept, so the next read looks the type up in the cache again.
            set => MeasureTypeId = value.MeasureTypeId;
        }

        public ts_DataPerson Person
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);
            set => PersonId = value.PersonId;
        }
    }
}
