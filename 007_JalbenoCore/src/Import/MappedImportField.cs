/*
 * Pairs an import field with the FieldMapping supplying its file column.
 */
namespace Jalbeno.Core.Import
{
	public class MappedImportField<TData>
	{
		public IImportField<TData> Field { get; set; }

		public FieldMapping Mapping { get; set; }
	}
}
