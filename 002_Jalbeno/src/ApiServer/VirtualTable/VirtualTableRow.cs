/*
 * Requires every virtual table row type to expose a settable integer Id.
 */
namespace Jalbeno.ApiServer.VirtualTable;

public interface VirtualTableRow
{
    public int Id { get; set; }
}
