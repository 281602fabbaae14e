/*
 * Defines the CSV columns for absence export rows: each pair holds a header name and a function
 * that reads one value from an AbsentExportData record, and the provider gets a row's values
 * through the builder's GetData.
 */
using System;
using Jalbeno.Core.Export;

namespace Jalbeno.Perso.Export.Provider.AbsentData.v_1_1
{
    internal class AbsentDataBuilder : CsvDataBuilder<AbsentExportData>
    {
        /// <summary>
        /// Array order sets column order, from PersNo to NumDays; AdditionalData falls back to an
        /// empty string so a missing export tag still fills its column.
        /// </summary>
        protected override Tuple<string, Func<AbsentExportData, object>>[] InitializeFunctions()
        {
            return new Tuple<string, Func<AbsentExportData, object>>[]
				       {
					       new Tuple<string, Func<AbsentExportData, object>>("PersNo", data => data.Person.PersonnelNo),
					       new Tuple<string, Func<AbsentExportData, object>>("Account", data => data.AbsentStatus.Name),
					       new Tuple<string, Func<AbsentExportData, object>>("AdditionalData", data => data.AdditionalData??string.Empty),
					       new Tuple<string, Func<AbsentExportData, object>>("Start", data => data.Period.Start.ToShortDateString()),
					       new Tuple<string, Func<AbsentExportData, object>>("End", data => data.Period.End.ToShortDateString()),
					       new Tuple<string, Func<AbsentExportData, object>>("NumDays", data => data.NumDays)
				       };
        }
    }

}
