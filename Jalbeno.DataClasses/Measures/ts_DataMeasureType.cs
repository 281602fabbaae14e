/*
 * Describes a measure type row whose columns are read and written by name; the person who carries
 * the measure out is loaded for the set id and kept in m_carriedOutBy until that id changes.
 */
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Measures
{
    /// <summary>A kind of measure (an instruction, a check, ...) people take part in (table MeasureTypes).</summary>
    [ts_Table("MeasureTypeId", "MeasureTypes", "MeasureType")]
    public class ts_DataMeasureType : ts_DataBase
    {
        /// <summary>
        /// Cache of the loaded CarriedOutByPerson; it is reset to null whenever
        /// CarriedOutByPersonId is set, so the next read loads the new person.
        /// </summary>
        private ts_DataPerson m_carriedOutBy;

        public int MeasureTypeId => Get<int>("MeasureTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        public short Sort { get => Get<short>("Sort"); set => Set("Sort", value); }
        public int MeasureTypeCategoryId { get => Get<int>("MeasureTypeCategoryId"); set => Set("MeasureTypeCategoryId", value); }
        public int MeasureTypePriorityId { get => Get<int>("MeasureTypePriorityId"); set => Set("MeasureTypePriorityId", value); }
        public decimal? EstimatedCosts { get => Get<decimal?>("EstimatedCosts"); set => Set("EstimatedCosts", value); }
        public bool IsExtern { get => Get<bool>("IsExtern"); set => Set("IsExtern", value); }
        public short? DurationMinutes { get => Get<short?>("DurationMinutes"); set => Set("DurationMinutes", value); }
        /// <summary>
        /// A null id makes CarriedOutByPerson return null without a load; otherwise it loads
        /// through this row's Connection, or ts_evt.aktConnection when that is null, and if nothing
        /// is found the cache stays null, so each read queries again.
        /// </summary>
        public int? CarriedOutByPersonId { get => Get<int?>("CarriedOutByPersonId"); set { Set("CarriedOutByPersonId", value); m_carriedOutBy = null; } }

        /// <summary>The person who carries the measure out; null when none is set.</summary>
        public ts_DataPerson CarriedOutByPerson => CarriedOutByPersonId is int id
            ? m_carriedOutBy ??= new ts_DataPerson_C(Connection ?? ts_evt.aktConnection, id).FirstOrDefault() : null;

        public override string ToString() => Name;
    }
}
