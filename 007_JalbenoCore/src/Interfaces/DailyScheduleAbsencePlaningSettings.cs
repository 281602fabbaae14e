/*
 * XML-serializable filter made of department names, contract type names and a flag for new
 * absences only. The constructor starts both lists empty, so a fresh instance has non-null lists.
 */
using Jalbeno.Framework.Annotations;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jalbeno.Core.Interfaces
{
    [XmlRoot]
    public class DailyScheduleAbsencePlaningSettings
    {
        public DailyScheduleAbsencePlaningSettings()
        {
            DepartmentNames = new List<string>();
            ContractTypeNames = new List<string>();
        }

        [NotNull]
        public List<string> DepartmentNames { get; set; }

        [NotNull]
        public List<string> ContractTypeNames { get; set; }

        public bool OnlyNewAbsences { get; set; }
    }
}
