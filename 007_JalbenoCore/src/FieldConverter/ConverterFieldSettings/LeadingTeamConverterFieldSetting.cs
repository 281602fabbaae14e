/*
 * Holds the settings of a leading-team list field. The base Settings object is a
 * LeadingTeamConverterFieldInnerSetting, and GetConverter returns the one RolePersonConverter
 * cached for the type. Configure ensures a content list with a default entry exists.
 */
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    public class LeadingTeamConverterFieldSetting : ListConverterFieldSettingBase
    {
        // This is a setting class, used by the ListField-types

        // Caching the Converter in the static-context
        private static readonly RolePersonConverter Converter = new RolePersonConverter((RolePersonConverterData)null);

        static LeadingTeamConverterFieldSetting()
        {
            // Moved once by MoveNext before any instance is made, so GetConverter hands out an
            // advanced converter.
            Converter.MoveNext();
        }

        public LeadingTeamConverterFieldSetting()
        {
            Settings = new LeadingTeamConverterFieldInnerSetting();
        }

        public LeadingTeamConverterFieldInnerSetting XmlSettings
        {
            get { return Settings as LeadingTeamConverterFieldInnerSetting; }

            set { Settings = value; }
        }
        
        protected override IConverter GetConverter()
        {
            return Converter;
        }

        public override void Configure()
        {
            if (ListSettings == null)
            {
                ListSettings = new List<ConverterFieldContentSetting>();
            }

            // Only an empty list gets the default entry: Order 5, with format [Value] taken from
            // person.name. This method leaves the inner settings as they are.
            if (ListSettings.Count == 0)
            {
                ListSettings.Add(new ConverterFieldContentSetting { Order = 5, OutputFormat = "[Value]", OutputPath = "person.name" });
            }
        }
    }
}
