/*
 * Defines the CSV columns for cost-center rows by giving the base CsvDataBuilder one fixed array
 * of column definitions. Each definition pairs a string with a function that pulls one cell value
 * out of an ICostCenterRow. The string is empty for every column here.
 */
namespace Jalbeno.Dispo.Tours
{
	using CoreExport = Jalbeno.Core.Export;
	using System;
	using System.Globalization;
	using Jalbeno.Core.Export;

	public class CostCenterRowCsvDataBuilder : CsvDataBuilder<ICostCenterRow>
	{
		/// <summary>
		/// Returns the same static array on every call, so all instances share one column list and
		/// must not modify it.
		/// </summary>
		protected override Tuple<string, Func<ICostCenterRow, object>>[] InitializeFunctions()
		{
			return s_function;
		}

		/// <summary>
		/// Eleven columns in output order: a constant "H", an empty field, then the tour fields.
		/// Dates use yyyyMMdd. Sum uses N2 with the invariant culture, giving two decimals and
		/// comma grouping, so 1234.5 becomes "1,234.50".
		/// </summary>
		private static readonly Tuple<string, Func<ICostCenterRow, object>>[] s_function =
		{
			new Tuple<string, Func<ICostCenterRow, object>>(string.Empty, row => "H"),
			new Tuple<string, Func<ICostCenterRow, object>>(string.Empty, row => string.Empty),
			new Tuple<string, Func<ICostCenterRow, object>>(string.Empty, row => row.TourId),
			new Tuple<string, Func<ICostCenterRow, object>>(string.Empty, row => row.TourTitle),
			new Tuple<string, Func<ICostCenterRow, object>>(string.Empty, row => row.TourDescription),
			new Tuple<string, Func<ICostCenterRow, object>>(string.Empty, row => row.TourStart.ToString("yyyyMMdd")),
			new Tuple<string, Func<ICostCenterRow, object>>(string.Empty, row => row.TourEnd.ToString("yyyyMMdd")),
			new Tuple<string, Func<ICostCenterRow, object>>(string.Empty, row => row.Sum.ToString("N2", CultureInfo.InvariantCulture)),
			new Tuple<string, Func<ICostCenterRow, object>>(string.Empty, row => row.CostCenter),
			new Tuple<string, Func<ICostCenterRow, object>>(string.Empty, row => row.CostUnit),
			new Tuple<string, Func<ICostCenterRow, object>>(string.Empty, row => row.CurrencySymbol),
		};
	}
}
