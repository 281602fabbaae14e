using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.MailMerge
{
    /// <summary>
    /// Stellt Daten für eine Wordtabelle oder das Excel bereit
    /// </summary>
    public class MailMergeInfoData
    {
        /// <summary>
        /// Description starts as an empty string rather than null, so it can be shown without a
        /// null check.
        /// </summary>
        public MailMergeInfoData(string title, IConverter converter)
        {
            this.Title = title;
            this.Converter = converter;
            Description = string.Empty;
        }

        public string Title { get; set; }
        public string Description { get; set; }
        public IConverter Converter { get; set; }
    }
}
