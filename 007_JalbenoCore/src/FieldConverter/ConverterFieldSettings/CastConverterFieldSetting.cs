/*
 * Holds the settings of a cast list field. The base Settings object is a
 * CastConverterFieldInnerSetting, and GetConverter hands out one converter shared by every
 * instance. Configure fills in defaults only where nothing is set yet. The shared converter is
 * made with a null cast and advanced once by MoveNext in the static constructor, before any
 * instance can ask for it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Xml.Serialization;
using Jalbeno.Core.Localization;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    /// <summary>
    /// This is a setting class, used by the ListField-types
    /// </summary>
    public class CastConverterFieldSetting : ListConverterFieldSettingBase
    {
        private static readonly PossibleCastConverter m_converter = new PossibleCastConverter((ICast)null);

        static CastConverterFieldSetting()
        {
            m_converter.MoveNext();
        }

        public CastConverterFieldSetting()
        {
            Settings = new CastConverterFieldInnerSetting();
        }

        public CastConverterFieldInnerSetting XmlSetting
        {
            // Yields null when Settings holds any other type, which is the case Configure checks
            // for.
            get { return Settings as CastConverterFieldInnerSetting; }
            set { Settings = value; }
        }

        protected override IConverter GetConverter()
        {
            return m_converter;
        }

        public override void Configure()
        {
            if(ListSettings == null)
            {
                ListSettings = new List<ConverterFieldContentSetting>();
            }

            // Only an empty list gets the default entry, so calling Configure again does not add a
            // second one.
            if (ListSettings.Count == 0)
            {
                ListSettings.Add(new ConverterFieldContentSetting { Order = 5, OutputFormat = "[Value]", OutputPath = "person.lastname" });
            }

            if (XmlSetting == null)
            {
                // Rebuilt inner settings get role group 0 and the sort order RoleSort, then
                // CastSort.
                this.XmlSetting = new CastConverterFieldInnerSetting();
                XmlSetting.RoleGroups.Add(0);
                XmlSetting.Sortings.AddRange(new Sort[] { Sort.RoleSort, Sort.CastSort });
            }
        }
    }
}
