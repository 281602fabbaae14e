/*
 * Holds the note category selection for DailyDepartmentInformationField. Settings can be created
 * empty, filled from XML through XmlSettings, or built from raw field parameters by looking up a
 * category by name in the cached master data. Every instance shares one converter that is built
 * statically without notes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;
using Jalbeno.Core.Localization;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public class DailyDepartmentInformationFieldSettings : ListConverterFieldSettingBase
    {
        private static readonly IConverter Converter;

        static DailyDepartmentInformationFieldSettings()
        {
            // Built once without notes and advanced once with MoveNext before GetConverter hands
            // it to every instance.
            Converter = DailyDepartmentInformationField<int>.GetConverter(null);
            Converter.MoveNext();
        }

        public DailyDepartmentInformationFieldSettings(FieldConverterParameters fcp) : this()
        {
            // Without a Name parameter, or when no cached category has exactly that name, the list
            // stays empty and the field renders nothing; when several categories share the name,
            // the first match wins.
            if (!fcp.Parameters.TryGetValue("Name", out var name))
            {
                return;
            }

            var ciEntry = ts_evt.DataCache.GetMasterDataList<ts_DataDayNoteCategory_C, ts_DataDayNoteCategory>().
                                 FirstOrDefault(d => d.Name == name);
            if (ciEntry == null)
            {
                return;
            }

            XmlSettings.NoteCategoryIds = new List<int> { ciEntry.DayNoteCategoryId };
        }

        public DailyDepartmentInformationFieldSettings()
        {
            Settings = new DailyDepartmentInformationFieldInnerSettings();
        }

        protected override IConverter GetConverter()
        {
            return Converter;
        }

        public DailyDepartmentInformationFieldInnerSettings XmlSettings
        {
            // Yields null if Settings holds another type.
            get => Settings as DailyDepartmentInformationFieldInnerSettings;
            [UsedImplicitly]
            set => Settings = value;
        }
    }

    [XmlRoot(nameof(DailyDepartmentInformationFieldInnerSettings))]
    public class DailyDepartmentInformationFieldInnerSettings
    {
        public DailyDepartmentInformationFieldInnerSettings()
        {
            // An empty list means no category is chosen, which makes the field render an empty
            // string.
            NoteCategoryIds = new List<int>();
        }

        /// <summary>
        /// The editor and type converter are named by assembly-qualified strings, so they are
        /// resolved by name when requested and this assembly needs no compile-time reference to
        /// those forms assemblies.
        /// </summary>
        [XmlElement(nameof(NoteCategoryIds))]
        [LocalizedDisplayName(nameof(DailyDepartmentInformationFieldInnerSettings) + "_Department_" +
                              nameof(DisplayNameAttribute.DisplayName))]
        [LocalizedDescription(nameof(DailyDepartmentInformationFieldInnerSettings) + "_NoteCategories_" +
                              nameof(DescriptionAttribute.Description))]
        [Editor("Jalbeno.Core.Forms.UiEditors.DayNoteCategoryListUIEditor, TS_Core.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public List<int> NoteCategoryIds { get; set; }
    }
}
