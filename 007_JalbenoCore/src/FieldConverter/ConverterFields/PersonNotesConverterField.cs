/*
 * Renders the notes belonging to a source object as text, or as their count. GetValue accepts
 * ready PersonNotesConverterFieldSettings or builds them from FieldConverterParameters. It filters
 * the notes by note type and optionally by creator, then either counts them or hands the whole
 * filtered sequence to one PersonNoteConverter rendered by ConverterTools. The settings class
 * keeps its options in the base Settings object and shares one static PersonNoteConverter across
 * instances.
 */
namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Framework.Annotations;
    using Framework.Converter.Interfaces;
    using Framework.Extensions;
    using Framework.Aspose;
    using DataClasses.Global;
    using DataClasses.Personal;
    using ConverterFieldSettings;
    using ConverterFieldSettings.Base;
    using ConverterFields.Base;
    using Tools;

    public class PersonNotesConverterField<T> : ConverterFieldBase<T>
    {
        private readonly Func<T, IEnumerable<ts_DataPersonMemo>> m_getNotesFunc;
        private readonly string                                  m_name;

        public PersonNotesConverterField([NotNull] Func<T, IEnumerable<ts_DataPersonMemo>> getNotesFunc, string name = "personnotes")
        {
            m_getNotesFunc = getNotesFunc;
            m_name         = name;
        }

        public override string Name => m_name;

        public override Type SettingsType => typeof(PersonNotesConverterFieldSettings);

        public override string GetValue(T              data,
                                        IConverterFieldSetting parameter,
                                        IDictionary<string, object> settingsDictionary)
        {
            var settings = parameter as PersonNotesConverterFieldSettings;
            if (settings == null && parameter is FieldConverterParameters fieldConverterParameters)
            {
                settings = new PersonNotesConverterFieldSettings(fieldConverterParameters);
            }

            if (settings == null)
            {
                return string.Empty;
            }

            // Notes come from the supplied function on every call and are filtered before the
            // Count check, so the count reflects the type and creator filters.
            var contacts = m_getNotesFunc(data);

            contacts = FilterNotes(contacts, settings);

            if (settings.XMLSettings.OutputFunction == OutputFunction.Count)
            {
                return contacts.Count().ToString("N0");
            }

            // Unlike the address field, the whole sequence goes to one converter, so joining
            // entries is left to the converter and the field settings.
            var contactConverter = new PersonNoteConverter(contacts);

            return ConverterTools.GetValueViaConverterFieldSetting(parameter, contactConverter);
        }

        private IEnumerable<ts_DataPersonMemo> FilterNotes(IEnumerable<ts_DataPersonMemo> notes, PersonNotesConverterFieldSettings settings)
        {
            // A null or empty type list applies no type filter; otherwise a note stays only when
            // its PersonMemoTypeId is listed, so IDs {2, 5} keep notes of types 2 and 5.
            if (settings.XMLSettings.NoteTypeIds != null && settings.XMLSettings.NoteTypeIds.Count > 0)
            {
                notes = notes.Where(n => settings.XMLSettings.NoteTypeIds.Contains(n.PersonMemoTypeId));
            }

            if (settings.XMLSettings.OnlyOwnEntries)
            {
                // Compares each note's creator with the current user from ts_evt.Security when the
                // sequence is enumerated.
                notes = notes.Where(n => n.UserCreate == ts_evt.Security.User);
            }
            
            return notes;
        }

        public override string Description => Core.Properties.Resources.PersonNotesConverterField_Description;
    }

    public class PersonNotesConverterFieldSettings : ListConverterFieldSettingBase
    {
        /// <summary>
        /// The static constructor builds it over a null note and advances it once with MoveNext;
        /// every instance returns this same object from GetConverter.
        /// </summary>
        private static readonly PersonNoteConverter Converter;

        static PersonNotesConverterFieldSettings()
        {
            Converter = new PersonNoteConverter((ts_DataPersonMemo)null);
            Converter.MoveNext();
        }

        public PersonNotesConverterFieldSettings()
        {
            XMLSettings = new PersonNotesConverterFieldInnerSettings();
        }

        public PersonNotesConverterFieldSettings(FieldConverterParameters fcp)
        {
            Seperator = fcp.Separator;

            // OnlyOwnEntries is set by the mere presence of the key, whatever its value, and no
            // type filter is taken from the parameters.
            XMLSettings = new PersonNotesConverterFieldInnerSettings
            {
                OutputFunction = OutputFunction.List,
                OnlyOwnEntries = fcp.Parameters.ContainsKey("OnlyOwnEntries")
            };
        }

        protected override IConverter GetConverter()
        {
            return Converter;
        }

        public PersonNotesConverterFieldInnerSettings XMLSettings
        {
            get => Settings as PersonNotesConverterFieldInnerSettings;
            set => Settings = value;
        }

        /// <summary>
        /// Defaults for a new field: one list column reading "subject", only the current user's
        /// notes, and a separator written as the two characters backslash and n.
        /// </summary>
        public override void Configure()
        {
            ListSettings = new List<Framework.Converter.ConverterFieldContentSetting>
            {
                new()
                {
                    Order = 5,
                    OutputFormat = "[Value]",
                    OutputPath   = "subject"
                },
            };

            XMLSettings.OutputFunction = OutputFunction.List;
            XMLSettings.OnlyOwnEntries = true;
            Seperator = "\\n";
        }
    }
}
