/*
 * Exposes a body measure type to field templates under the "MeasureType." prefix, which is the
 * same key BodyMeasureConverter uses to reach it. Name and description come out as plain text, and
 * the gender filter and body measure category come out through enum fields. The field table is
 * static, built once and looked up ignoring case.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter {
    public class BodyMeasureTypeConverter : ConverterBase<ts_DataBodyMeasure> {
        /// <summary>
        /// The two enum fields receive only the data, while the text fields also receive the
        /// settings. Names must differ ignoring case, or the static initializer throws.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookUp = new IConverterField[] {
            new DynamicConverterField<ts_DataBodyMeasure>("name", Core.Properties.Resources.MeasureTypeConverter_MeasureTypeConverter_name_Description,
                (data, sett) => data.Name),
            new DynamicConverterField<ts_DataBodyMeasure>("description", Core.Properties.Resources.MeasureTypeConverter_MeasureTypeConverter_Description_Description,
                (data, sett) => data.Description),
            new DynamicEnumConverterField<ts_DataBodyMeasure>("GenderFilter", Core.Properties.Resources.MeasureTypeConverter_MeasureTypeConverter_Genderfilter_Description,
                data => data.GenderFilter),
            new DynamicEnumConverterField<ts_DataBodyMeasure>("JalbenoBodyMeasure", Core.Properties.Resources.MeasureTypeConverter_MeasureTypeConverter_BrabevanBodyMeasure_Description,
                data=> data.JalbenoBodyMeasure)
        }.ToDictionary(f => f.Name, f => f, System.StringComparer.OrdinalIgnoreCase);

        public BodyMeasureTypeConverter(ts_DataBodyMeasure data) : base(data) {
        } // BodyMeasureTypeConverter(ts_DataBodyMeasure data)

        /// <summary>
        /// The same string appears as the sub converter key in BodyMeasureConverter.
        /// </summary>
        public override string FieldNamePrefix {
            get { return "MeasureType."; }
        }

        public override Dictionary<string, IConverterField> Fields => FieldsLookUp;
    }
}
