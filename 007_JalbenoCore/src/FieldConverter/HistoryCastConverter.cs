/*
 * Turns cast history records into field values under the "historycast." prefix. The record's own
 * date is the one direct field. Names under activity., oldperson., newperson. and role. go to a
 * converter built from the record for that related object. Both tables are static, built once by
 * the static constructor and shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Converter für die Felder der Besetzungshistorie
    /// </summary>
    public class HistoryCastConverter : ConverterBase<ts_DataCastHistory>
    {
        /// <summary>
        /// Keys ignore case, so "Date" and "date" find the same field.
        /// </summary>
        private static Dictionary<string, IConverterField> m_fields;
        /// <summary>
        /// Factories keyed by name prefix; each one receives the current record, which may be null.
        /// </summary>
        private static Dictionary<string, Func<ts_DataCastHistory, IConverter>> m_subConverter;

        static HistoryCastConverter()
        {
            m_fields = new List<IConverterField>
            {
                new DynamicDateTimeConverterField<ts_DataCastHistory>("date", a => a.Date)
            }
            .ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

            m_subConverter = new Dictionary<string, Func<ts_DataCastHistory, IConverter>>();
            // Even when the record is null, each factory still returns a converter of its kind,
            // built on null. The activity converter gets a list from a ts_DataActivity_C created
            // with the record's ActivityId.
            m_subConverter.Add("activity.", a => a == null ? new ActivityConverter((ts_DataActivity)null)
                : new ActivityConverter(new ts_DataActivity_C(null, a.ActivityId).ToList()));
            // If a record has no old person, the result is an EmptyConverter, so every oldperson.
            // field yields an empty string.
            m_subConverter.Add("oldperson.", a => a == null ? new ContactConverter((ts_DataPerson)null)
                : (a.OldPerson == null ? (IConverter)new EmptyConverter(string.Empty) : new ContactConverter(a.OldPerson)));
            // When the new person is missing, every newperson. field prints the resource text
            // instead of an empty string.
            m_subConverter.Add("newperson.", a => a == null ? new ContactConverter((ts_DataPerson)null)
                : (a.Person == null ? (IConverter)new EmptyConverter(Jalbeno.Core.Properties.Resources.HistoryCastConverter_NewPersonEmptyText) : new ContactConverter(a.Person)));
            m_subConverter.Add("role.", a => a == null ? new RoleConverter((ts_DataRole)null) : new RoleConverter(a.Role));
        }


        /// <inheritdoc />
        public HistoryCastConverter(IList<ts_DataCastHistory> dataList) : base(dataList)
        {
        }

        /// <inheritdoc />
        public HistoryCastConverter(ts_DataCastHistory data) : base(data)
        {
        }

        /// <inheritdoc />
        public override string FieldNamePrefix => "historycast.";

        /// <inheritdoc />
        public override Dictionary<string, IConverterField> Fields => m_fields;

        /// <inheritdoc />
        public override Dictionary<string, Func<ts_DataCastHistory, IConverter>> SubConverter => m_subConverter;

    }
}
