using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Framework.Aspose.Word
{
    /// <summary>
    /// Makes the converter that fills a mail merge region ("tablestart" field) of the given name.
    /// </summary>
    public interface IMailMergeRegionConverterFactory
    {
        /// <returns>null when no converter fills the region.</returns>
        IConverter CreateConverter(string regionName);
    }
}
