/*
 * Tallies imported, skipped, deleted and failed rows. Add sums the four counters but leaves
 * Cancelled untouched.
 */
namespace Jalbeno.Core.Import
{
	public struct FileImportResult
	{
		public int NumImported;
		public int NumSkipped;
		public int NumDeleted;
		public int NumErrors;
		public bool Cancelled;

		public void Add(FileImportResult result)
		{
			NumImported += result.NumImported;
			NumSkipped += result.NumSkipped;
			NumDeleted += result.NumDeleted;
			NumErrors += result.NumErrors;
		}
	}
}
