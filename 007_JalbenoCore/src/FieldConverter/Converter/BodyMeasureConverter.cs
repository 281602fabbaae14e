/*
 * Exposes body measure records to field templates under the "measure." prefix. It offers two
 * direct fields, the measured value and the note, and two sub converters reached through
 * "Measurement." and "MeasureType." that wrap the measure's measurement set and its measure type.
 * The field table and the sub converter table are static, so every instance shares them, and both
 * match names ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter {
    public class BodyMeasureConverter : ConverterBase<IMeasure> {
        /// <summary>
        /// Built once for the class; ToDictionary throws if two fields share a name under the
        /// case-insensitive comparer, so a new field needs a name that differs from the others
        /// regardless of case.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[] {
            new DynamicConverterField<IMeasure>("MeasuredValue", Core.Properties.Resources.MeasureConverter_MeasureConverter_MeasuredValue_Description,
                (data, sett) => data.MeasuredValue),
            new DynamicConverterField<IMeasure>("Note", Core.Properties.Resources.MeasureConverter_MeasureConverter_Note_Description,
                (data, sett) => data.Note)
        }.ToDictionary(f => f.Name, System.StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Each factory returns a converter even when the measure is null, passing a default or
        /// null value instead. A converter from the parameterless constructor can therefore reach
        /// both sub converters to list their fields without reading the missing measure.
        /// </summary>
        private static readonly Dictionary<string, Func<IMeasure, IConverter>> SubConverterLookUp =
            new Dictionary<string, Func<IMeasure, IConverter>>(System.StringComparer.OrdinalIgnoreCase) {
                {"Measurement.", measure => measure == null ? new MeasureSetConverter(default(ts_DataBodyMeasurement)) : new MeasureSetConverter(measure.BodyMeasurement)},
                {"MeasureType.", measure => measure == null ? new BodyMeasureTypeConverter(null) : new BodyMeasureTypeConverter(measure.BodyMeasure)}
            };
        public BodyMeasureConverter([CanBeNull] IList<IMeasure> data) : base(data) {
        } // BodyMeasureConverter(IList<ts_DataMeasure>))

        /// <summary>A converter over one missing measure, for listing the fields.</summary>
        public BodyMeasureConverter() : this((IMeasure)null) { }

        public BodyMeasureConverter([CanBeNull] IMeasure data) : base(data) {
        } // BodyMeasureConverter(ts_DataMeasure))

        public override string FieldNamePrefix => "measure.";

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        public override Dictionary<string, Func<IMeasure, IConverter>> SubConverter => SubConverterLookUp;
    }
}
