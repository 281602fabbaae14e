/*
 * Configures how AvailablePersonConverterField renders its list. New instances default to the List
 * output function. Configure fills an empty content list with two entries: the person's search
 * name, then the overlap description in parentheses. All instances share one static
 * AvailablePersonConverter, built with no data and advanced once with MoveNext before GetConverter
 * hands it out.
 */
using System;
using System.Collections.Generic;

using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

using static Jalbeno.Dispo.Plan.MasterPlanActivityModel;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class AvailablePersonConverterFieldSettings : ListConverterFieldSettingBase
    {
        private static readonly AvailablePersonConverter m_converter;

        static AvailablePersonConverterFieldSettings()
        {
            m_converter = new AvailablePersonConverter((AvailablePerson) null);
            m_converter.MoveNext();
        }

        public AvailablePersonConverterFieldSettings()
        {
            Settings = new AvailablePersonConverterFieldInnerSettings { OutputFunction = OutputFunction.List };
        }

        public AvailablePersonConverterFieldInnerSettings XmlSettings
        {
            // Returns null when Settings holds a different settings type.
            get => Settings as AvailablePersonConverterFieldInnerSettings;
            set => Settings = value;
        }

        protected override IConverter GetConverter() => m_converter;


        public override void Configure()
        {
            // A null list is replaced, and defaults are added only to an empty list. Entries that
            // are already configured are kept, and repeated calls add nothing more.
            if (ListSettings == null)
            {
                ListSettings = new List<ConverterFieldContentSetting>();
            }
            if (ListSettings.Count == 0)
            {
                // Both entries have Order 5. "person.searchName" is resolved through the "person."
                // sub-converter of AvailablePersonConverter, and "overlappingDescription" through
                // its field lookup. So a person with overlaps renders as the search name, then "
                // (", the description and ")".
                ListSettings.Add(new ConverterFieldContentSetting
                                 {
                                     Order = 5,
                                     OutputFormat = "[Value]",
                                     OutputPath = "person.searchName"
                                 });
                ListSettings.Add(new ConverterFieldContentSetting
                                 {
                                     Order = 5,
                                     OutputFormat = " ([Value])",
                                     OutputPath = "overlappingDescription"
                                 });
            }
        }
    }
}
