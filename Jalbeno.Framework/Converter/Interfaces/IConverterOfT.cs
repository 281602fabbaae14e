/*
 * A converter that also exposes its current record typed as T.
 */
namespace Jalbeno.Framework.Converter.Interfaces
{
    public interface IConverter<out T> : IConverter
    {
        T CurrentItem { get; }
    }
}
