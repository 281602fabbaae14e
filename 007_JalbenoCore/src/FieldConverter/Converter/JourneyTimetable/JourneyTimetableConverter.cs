using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo.Timetable;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using static System.StringComparer;

namespace Jalbeno.Core.FieldConverter.Converter.JourneyTimetable
{
    /// <summary>
    /// Stellt Methoden zum Konvertieren eines <see cref="ts_DataJourneyTimetable"/>-Objektes zur Verfügung.
    /// </summary>
    public class JourneyTimetableConverter : ConverterBase<ts_DataJourneyTimetable>
    {
        /// <summary>
        /// Keys compare case-insensitively; a second field with the same name would throw when the
        /// type is first used.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldLookUp
            = new List<IConverterField>
              {
                  new DynamicConverterField<ts_DataJourneyTimetable>("NumberOfPersons", Resources.JourneyTimetableConverter_NumberOfPersons_Description,
                                               (ts_DataJourneyTimetable data, IConverterFieldSetting sett, IDictionary<string, object> dict) =>
                                               data.NumberOfPersons.ToString("N0"), null),
                  new DynamicEnumConverterField<ts_DataJourneyTimetable>("Direction", Resources.JourneyTimetableConverter_Direction_Description,
                                                   data => data.Direction, null),
                  new DynamicDateTimeConverterField<ts_DataJourneyTimetable>("Departure", Resources.JourneyTimetableConverter_Departure_Description,
                                                       data => data.Departure, "g"),
                  new DynamicDateTimeConverterField<ts_DataJourneyTimetable>("Arrival", "", data => data.Arrival, "g")
              }.ToDictionary(f => f.Name, OrdinalIgnoreCase);

        /// <summary>
        /// The "JourneyGroup." prefix routes nested field names to the group converter built for
        /// the current item.
        /// </summary>
        private static readonly Dictionary<string, Func<ts_DataJourneyTimetable, IConverter>> SubConverterLookUp
             = new Dictionary<string, Func<ts_DataJourneyTimetable, IConverter>>(OrdinalIgnoreCase)
               {
                   {
                        "JourneyGroup.", GetJourneyConverter
                   }
               };

        /// <summary>
        /// A null item still yields a typed group converter so field names remain resolvable, while
        /// an item without a group yields an EmptyConverter.
        /// </summary>
        private static IConverter GetJourneyConverter([CanBeNull] ts_DataJourneyTimetable data)
        {
            // Null data is handed on as a null group so the nested converter keeps its own field
            // set.
            if (data == null)
                return new JourneyTimetableGroupConverter(null);
            // A present timetable with no group falls back to an EmptyConverter instead of a group
            // converter over null.
            if (data.JourneyGroup == null)
                return new EmptyConverter();

            return new JourneyTimetableGroupConverter(data.JourneyGroup);
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="JourneyTimetableConverter" /> Klasse.
        /// </summary>
        /// <param name="data">Das zu verwendende <see cref="ts_DataJourneyTimetable" />.</param>
        public JourneyTimetableConverter([CanBeNull] ts_DataJourneyTimetable data) : base(data) { }

        /// <summary>A converter over no journey, to list the field names.</summary>
        public JourneyTimetableConverter() : this((ts_DataJourneyTimetable)null) { }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="JourneyTimetableConverter" /> Klasse.
        /// </summary>
        /// <param name="data">Die zu verwendenen <see cref="ts_DataJourneyTimetable" />-Objekte.</param>
        public JourneyTimetableConverter([CanBeNull] IList<ts_DataJourneyTimetable> data) : base(data) { }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="JourneyTimetableConverter" /> Klasse.
        /// </summary>
        /// <param name="data">Die zu verwendeden <see cref="ts_DataJourneyTimetable" />-Objekte.</param>
        public JourneyTimetableConverter(IEnumerable<ts_DataJourneyTimetable> data) : base(data) { }

        /// <inheritdoc/>
        public override string FieldNamePrefix => "JourneyTimetable.";

        /// <inheritdoc />
        public override Dictionary<string, IConverterField> Fields => FieldLookUp;

        /// <inheritdoc/>
        public override Dictionary<string, Func<ts_DataJourneyTimetable, IConverter>> SubConverter => SubConverterLookUp;
    }
}
