/*
 * Holds the XML-serialized settings for a CSV schedule import: an optional zip password, stage and
 * activity-type mappings, and a production id. Validate runs every check and gathers all failures
 * rather than stopping at the first one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Validation;

namespace Jalbeno.Dispo.Import
{
    [XmlRoot]
    public class JalbenoCsvScheduleDataImportProviderSettings: IScheduleDataImportProviderSettings
    {
        /// <summary>
        /// Lists start empty so Validate can enumerate a freshly constructed instance.
        /// </summary>
        public JalbenoCsvScheduleDataImportProviderSettings()
        {
            StageMappings = new List<IdMapping>();
            ActivityTypeMappings = new List<IdMapping>();
        }

        [XmlElement]
        public string ZipPassword { get; set; }

        [XmlArray]
        [XmlArrayItem("Mapping")]
        public List<IdMapping> StageMappings { get; set; }

        [XmlArray]
        [XmlArrayItem("Mapping")]
        public List<IdMapping> ActivityTypeMappings { get; set; }

        [XmlElement]
        public int? ProductionId { get; set; }

        public ValidationResult Validate()
        {
            var errors = new List<string>();

            var stageMappingSet = new HashSet<int>();
            // HashSet.Add returns false for an id already seen, so Any stops at the first repeat;
            // ids 3, 5, 3 fail on the second 3.
            if (StageMappings.Select(m => m.IdInExternalSystem).Any(i => !stageMappingSet.Add(i)))
            {
                errors.Add(Resources.ScheduleDataImportSettings_Verify_DuplicateStageMappings);
            }

            // Cleared so stage ids never count as duplicates of activity-type ids, which are
            // checked independently.
            stageMappingSet.Clear();
            if (ActivityTypeMappings.Select(m => m.IdInExternalSystem).Any(i => !stageMappingSet.Add(i)))
            {
                errors.Add(Resources.ScheduleDataImportSettings_Verify_DuplicateActivityTypeMappings);
            }

            if (!ProductionId.HasValue)
            {
                errors.Add(Resources.ScheduleDataImportSettings_Verify_ProductionMissing);
            }

            if (errors.Count == 0)
            {
                return ValidationResult.Succeeded();
            }

            return ValidationResult.Failed(errors);
        }
    }
}
