using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Framework.Document
{
    /// <summary>How the merge fields of a document's (or section's) template are filled.</summary>
    public class TsDocumentMailMergeOptions
    {
        /// <summary>The converter giving the values of the merge fields.</summary>
        public IConverter FieldConverter { get; set; }

        /// <summary>Regions named after child converters are merged with those converters.</summary>
        public bool MailMergeChildConverter { get; set; }

        /// <summary>Further data sources for merge regions.</summary>
        public object[] RegionMailMergeDataSources { get; set; }

        /// <summary>Regions left without data are removed after merging.</summary>
        public bool RemoveUnusedRegions { get; set; }
    }
}
