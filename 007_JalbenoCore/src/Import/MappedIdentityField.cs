/*
 * Pairs an identity field with the FieldMapping that feeds it.
 */
namespace Jalbeno.Core.Import
{
	public class MappedIdentityField<TData>
	{
		public IIdentityField<TData> Field { get; set; }

		public FieldMapping Mapping { get; set; }
	}
}
