/*
 * Pairs a person with that person's contract departments for a selector node; Contracts starts as
 * an empty list.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Forms.Plan.PersonReportWidgets
{
    public class PersonSelectorNodeData
    {
        public ts_DataPerson Person { get; set; }

        [NotNull]
        public IList<ts_DataContractDepartment> Contracts { get; set; }=new List<ts_DataContractDepartment>();
    }
}
