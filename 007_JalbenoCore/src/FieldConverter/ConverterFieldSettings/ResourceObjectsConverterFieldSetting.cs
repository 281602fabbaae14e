/*
 * Settings for a resource object list field, pairing an empty inner setting with a
 * ResourceObjectConverter. The converter is built once from a null resource object, advanced with
 * MoveNext and shared by all instances. Configure adds a single entry reading Name when the
 * content list is empty.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    public class ResourceObjectsConverterFieldSetting : ListConverterFieldSettingBase
    {
        /// <summary>
        /// Marked NotNull; the static constructor assigns it before any instance exists.
        /// </summary>
        [NotNull] private static readonly ResourceObjectConverter Converter;

        static ResourceObjectsConverterFieldSetting()
        {
            Converter = new ResourceObjectConverter((ts_DataResourceObject)null);
            Converter.MoveNext();
        }

        public ResourceObjectsConverterFieldSetting()
        {
            Settings = new ResourceObjectsConverterFieldInnerSetting();
            // The list starts empty here, so Configure's null branch applies only if ListSettings
            // is later set to null.
            ListSettings = new List<ConverterFieldContentSetting>();
        }

        protected override IConverter GetConverter()
        {
            return Converter;
        }

        public ResourceObjectsConverterFieldInnerSetting XmlSettings
        {
            get { return Settings as ResourceObjectsConverterFieldInnerSetting; }
            set { Settings = value; }
        }

        public override void Configure()
        {
            if (ListSettings == null)
            {
                ListSettings = new List<ConverterFieldContentSetting>();
            }

            if (ListSettings.Count == 0)
            {
                ListSettings.Add(new ConverterFieldContentSetting {Order = 5, OutputFormat = "[Value]", OutputPath = "Name" });
            }
        }
    }
}
