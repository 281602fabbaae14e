/*
 * Import settings holding field mappings, whose validation requires at least one identity mapping.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.Framework.Validation;
using Jalbeno.Core.Import;
using Jalbeno.Core.Properties;

namespace Jalbeno.Core.Import
{
    public abstract class MappedFieldDataImportSettings : DataImportSettings, IMappedFieldDataImportSettings
    {
        private List<FieldMapping> m_mappings;

        [XmlArray]
        [XmlArrayItem("Mapping")]
        public List<FieldMapping> Mappings
        {
            // Lazily creates an empty list, so the getter never returns null, even after a null
            // assignment.
            get
            {
                List<FieldMapping> mappings = this.m_mappings;
                if (mappings == null)
                    mappings = this.m_mappings = new List<FieldMapping>();
                return mappings;
            }
            set => this.m_mappings = value;
        }

        public override ValidationResult Validate()
        {
            // Grouping by rank only tests whether identity mappings exist; any number at any ranks
            // passes, e.g. two rank-1 mappings.
            List<IGrouping<int, FieldMapping>> identityGroups = Mappings
                .Where(m => m.IsIdentityMapping)
                .GroupBy(m => m.IdentityRank).ToList();
            List<string> errors = new List<string>();
            if (identityGroups.Count == 0)
                errors.Add(Properties.Resources.DataImportSettings_Verify_IdentityColumnMissing);
            if(errors.Count == 0)
                return ValidationResult.Succeeded();
            // Failed carries the single missing-identity message.
            return ValidationResult.Failed(errors);
        }
    }
}
