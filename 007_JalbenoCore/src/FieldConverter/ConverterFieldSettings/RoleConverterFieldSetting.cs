/*
 * Settings for a role list field: a RoleConverter created statically from a null role and advanced
 * once is shared through GetConverter. RoleConverterFieldInnerSetting holds the filter and
 * grouping options. Configure keeps any existing content entries and adds one reading name only
 * when the list is null or empty.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    public class RoleConverterFieldSetting: ListConverterFieldSettingBase
    {
        private static readonly RoleConverter Converter;

        static RoleConverterFieldSetting()
        {
            Converter = new RoleConverter((ts_DataRole)null);
            Converter.MoveNext();
        }

        public RoleConverterFieldSetting()
        {
            Settings = new RoleConverterFieldInnerSetting();
        }

        public RoleConverterFieldInnerSetting XmlSettings
        {
            // Returns null when Settings holds something other than a
            // RoleConverterFieldInnerSetting.
            get { return Settings as RoleConverterFieldInnerSetting; }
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

            if (ListSettings.Count == 0)
            {
                ListSettings.Add(new ConverterFieldContentSetting {Order = 5, OutputFormat = "[Value]", OutputPath = "name" });
            }
        }
    }
}
