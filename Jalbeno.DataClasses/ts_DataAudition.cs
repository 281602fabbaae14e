using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses
{
    /// <summary>An audition of a person: when, of which kind, the work roles sung or played and the noted fields (table Auditions).</summary>
    [ts_Table("AuditionId", "Auditions", "Audition")]
    public class ts_DataAudition : ts_DataBase
    {
        public int AuditionId => Get<int>("AuditionId");
        public int AuditionTypeId { get => Get<int>("AuditionTypeId"); set => Set("AuditionTypeId", value); }
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public int? CastId { get => Get<int?>("CastId"); set => Set("CastId", value); }
        public DateTime Date { get => Get<DateTime>("Date"); set => Set("Date", DateOnly.FromDateTime(value)); }
        /// <summary>The start of the audition: its day (no time is stored).</summary>
        public DateTime Start => Date;
        public int? ExternalId { get => Get<int?>("ExternalId"); set => Set("ExternalId", value); }

        public ts_DataAuditionType AuditionType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataAuditionType_C, ts_DataAuditionType>(AuditionTypeId);
        public ts_DataPerson Person => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);
        /// <summary>The day and kind of the audition, as lists show it.</summary>
        public string DisplayString => $"{Date:d} {AuditionType?.Name}".Trim();

        public IList<ts_DataAudition_WorkRoles> WorkRoles => IsNew ? new List<ts_DataAudition_WorkRoles>() : new ts_DataAudition_WorkRoles_C(Connection ?? ts_evt.aktConnection, this);
        public IList<ts_DataAuditionFieldData> AuditionFields => IsNew ? new List<ts_DataAuditionFieldData>() : new ts_DataAuditionFieldData_C(Connection ?? ts_evt.aktConnection, this);

        public override string ToString() => DisplayString;
    }
}
