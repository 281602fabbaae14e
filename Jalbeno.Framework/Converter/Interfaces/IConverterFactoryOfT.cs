using System.Collections.Generic;

namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>Creates converters over one data object or a sequence of them.</summary>
    public interface IConverterFactory<in TData, out TConverter> where TConverter : IConverter
    {
        TConverter CreateConverter(TData data);

        TConverter CreateConverter(IEnumerable<TData> data);
    }
}
