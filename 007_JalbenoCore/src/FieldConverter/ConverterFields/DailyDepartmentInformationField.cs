/*
 * Renders the day notes of chosen note categories over a period that a caller-supplied function
 * takes from the data item. GetValue turns either typed settings or raw field parameters into
 * DailyDepartmentInformationFieldSettings, loads the matching notes and formats them through a
 * DynamicConverter. That converter exposes each note's text as the field "note" within the list
 * "notes". The static GetConverter builds it and is also used by the settings class to obtain its
 * own converter.
 */
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Framework.Tools;
using System;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using System.Collections.Generic;
using Jalbeno.Core.Properties;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public class DailyDepartmentInformationField<T> : ConverterFieldBase<T>
    {
        private readonly string m_name;
        private readonly Func<T, Zeitraum> m_getCalenderFunc;

        public DailyDepartmentInformationField(string name, Func<T, Zeitraum> getCalenderFunc)
        {
            m_name = name;
            m_getCalenderFunc = getCalenderFunc;
        }

        public override string Name => m_name;

        public override Type SettingsType => typeof(DailyDepartmentInformationFieldSettings);

        public override string GetValue(T data, IConverterFieldSetting parameter,
                                           IDictionary<string, object> settingsDictionary)
        {
            var dynamicNoteFilter = parameter as DailyDepartmentInformationFieldSettings;
            // Raw field parameters take precedence over the typed cast and are rebuilt into
            // settings, which resolve a category from its name.
            if (parameter is FieldConverterParameters fieldConverterParameters)
            {
                dynamicNoteFilter = new DailyDepartmentInformationFieldSettings(fieldConverterParameters);
            }

            if (dynamicNoteFilter == null)
            {
                return string.Empty;
            }

            var zr = m_getCalenderFunc(data);
            // With no category selected nothing is loaded and the field stays empty.
            if (dynamicNoteFilter.XmlSettings.NoteCategoryIds == null ||
                dynamicNoteFilter.XmlSettings.NoteCategoryIds.Count == 0)
            {
                return string.Empty;
            }

            var dayNoteConverter = GetConverter(new ts_DataDayNote_C(ts_evt.aktConnection,
                                                                     dynamicNoteFilter.XmlSettings.NoteCategoryIds,
                                                                     zr));
            return ConverterTools.GetValueViaConverterFieldSetting(dynamicNoteFilter, dayNoteConverter);
        }

        public override string Description => Resources.DailyDepartmentInformationField_Description;

        public static IConverter GetConverter([CanBeNull]
                                              IEnumerable<ts_DataDayNote> notes)
        {
            var fields = new IConverterField[]
            {
                new DynamicConverterField<ts_DataDayNote>("note",
                                                          (d, sett) => d.Note)
            };
            if (notes == null)
            {
                // The cast to ts_DataDayNote selects the single-item constructor overload, so a
                // converter with the same field layout is built even without any notes.
                return new DynamicConverter<ts_DataDayNote>((ts_DataDayNote)null, "notes", null, fields);
            }

            return new DynamicConverter<ts_DataDayNote>(notes, "notes", null, fields);
        }
    }
}
