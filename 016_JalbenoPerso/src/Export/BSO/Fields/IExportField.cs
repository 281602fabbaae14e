/*
 * One named export field whose value may be null.
 */
namespace Jalbeno.Perso.Export.BSO.Fields
{
    public interface IExportField
    {
        string Name { get; }
        string? Value { get; }
    }
}
