/*
 * Maps an absence export record to five CSV columns. Each tuple pairs a header with a function
 * that reads one value: personnel number, absence status name, start and end dates as
 * culture-dependent short date strings, and the day count. The export provider passes each record
 * through GetData and writes the result as one CSV row.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Perso.Export.Provider.AbsentData.v_1_0
{
   internal class AbsentDataBuilder : CsvDataBuilder<AbsentExportData>
   {
      protected override Tuple<string, Func<AbsentExportData, object>>[] InitializeFunctions()
      {
         return new Tuple<string, Func<AbsentExportData, object>>[]
         {
            new Tuple<string, Func<AbsentExportData,object>>("PersNo", data => data.Person.PersonnelNo),
            new Tuple<string, Func<AbsentExportData,object>>("Account", data => data.AbsentStatus.Name),
            new Tuple<string, Func<AbsentExportData,object>>("Start", data => data.Period.Start.ToShortDateString()),
            new Tuple<string, Func<AbsentExportData,object>>("End", data => data.Period.End.ToShortDateString()),
            new Tuple<string, Func<AbsentExportData,object>>("NumDays", data => data.NumDays)
         };
      }
   }
}
