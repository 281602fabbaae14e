/*
 * Settings for a project task list field. One ProjectTaskConverter, created statically from a null
 * task and advanced once, is returned by GetConverter for every instance, and the inner settings
 * carry the task-type filter. Configure keeps existing content entries and adds one reading name
 * only when the list is null or empty.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.ProjectPlaning;
using Jalbeno.Core.FieldConverter.Converter.Project;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    public class ProjectTaskConverterFieldSetting : ListConverterFieldSettingBase
    {
        private static readonly ProjectTaskConverter Converter;

        static ProjectTaskConverterFieldSetting()
        {
            Converter = new ProjectTaskConverter((ts_DataProjectTask)null);
            Converter.MoveNext();
        }

        public ProjectTaskConverterFieldSetting()
        {
            // Makes XmlSettings non-null on a new instance; its TaskTypeNames list itself still
            // starts null.
            Settings = new ProjectTaskConverterFieldsInnerSettings();
        }

        public ProjectTaskConverterFieldsInnerSettings XmlSettings
        {
            get { return Settings as ProjectTaskConverterFieldsInnerSettings; }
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
                ListSettings.Add(new ConverterFieldContentSetting {Order = 5, OutputFormat = "[Value]", OutputPath = "name"});
            }
        }
    }
}
