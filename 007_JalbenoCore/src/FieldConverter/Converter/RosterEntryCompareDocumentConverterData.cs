/*
 * Bundles the department, time period and list of compare entries that the roster-compare document
 * converter reads; each is stored exactly as passed, null included, and is read-only from outside.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class RosterEntryCompareDocumentConverterData
    {
        public ts_DataDepartment Department { get; private set; }
        public Zeitraum Period { get; private set; }
        public List<RosterEntryCompareConverterData> Data { get; private set; }

        public RosterEntryCompareDocumentConverterData(ts_DataDepartment department,Zeitraum period,
            List<RosterEntryCompareConverterData> data)
        {
            Department = department;
            Period = period;
            Data = data;
        }
    }
}
