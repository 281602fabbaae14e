/*
 * XML-serializable settings for a CSV export: the per-field configurations plus the
 * CsvConfiguration for the file.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Jalbeno.Framework.Csv;

namespace Jalbeno.Core.Export
{
    [XmlRoot]
    public class CsvFileConfiguration
    {
        public List<FieldConfiguration> FieldConfigurations { get; set; }

        public CsvConfiguration CsvConfiguration { get; set; }

        /// <summary>
        /// Both members start non-null, so a fresh instance can be filled without null checks.
        /// </summary>
        public CsvFileConfiguration()
        {
            CsvConfiguration = new CsvConfiguration();
            FieldConfigurations = new List<FieldConfiguration>();
        }
    }
}
