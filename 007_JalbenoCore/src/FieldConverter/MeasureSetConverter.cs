using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;
using System.Data;
using Jalbeno.Core.Properties;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Exposes a body measurement set to templates under the "measureset" prefix; field names match
    /// case-insensitively.
    /// </summary>
    public class MeasureSetConverter : ConverterBase<ts_DataBodyMeasurement>
    {
        #region Fields

        /// <summary>
        /// Built once in the static constructor and shared by every instance, so it must not be
        /// changed per converter.
        /// </summary>
        private static Dictionary<string, IConverterField> m_fields;

        #endregion

        #region constructors

        /// <summary>
        ///     Creates a new instance of the <see cref="MeasureSetConverter" /> for the given <paramref name="data" />.
        /// </summary>
        /// <param name="data">The desired data set to adjust for creating result sets.</param>
        public MeasureSetConverter(ts_DataBodyMeasurement data)
            : base(data)
        {
        }

        /// <summary>
        ///     Creates a new instance of the <see cref="MeasureSetConverter" /> for the given <paramref name="data" />s.
        /// </summary>
        /// <param name="data">The desired data set to adjust for creating result sets.</param>
        public MeasureSetConverter(IList<ts_DataBodyMeasurement> data)
            : base(data)
        {
        }
        #endregion constructors

        /// <summary>
        /// Gets the field name prefix to distinct this converter from others.
        /// </summary>
        public override string FieldNamePrefix { get { return "measureset"; } }

        #region overrides

        /// <summary>
        ///     Gets a collection which related between a configuration key and a value converter.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields
        {
            get
            {
                return m_fields;
            }
        }

        /// <summary>
        /// Runs once per type before the first use, so Fields never returns null.
        /// </summary>
        static MeasureSetConverter()
        {
            // --- Assigning fields ---
            m_fields = new List<IConverterField>
            {
                new DynamicConverterField<ts_DataBodyMeasurement>("note", Resources.MeasureSetConverter_MeasureSetConverter_Note_Description, (m, setting) => { return m.Note; }),
                new DynamicDateTimeConverterField<ts_DataBodyMeasurement>(
                    "measuredat",
                    Resources.MeasureSetConverter_MeasureSetConverter_MeasuredAt_Description,
                    m => m.MeasuredAt,
                    @"d"),
                new DynamicConverterField<ts_DataBodyMeasurement>("measuredvalues", Resources.MeasureSetConverter_MeasureSetConverter_measuredvalues_Description,
                    (m, settings) =>
                    {
                        // Any other setting type, or none, falls through to the unfiltered list.
                        MeasureSetConverterFieldSetting setting = settings as MeasureSetConverterFieldSetting;
                        IList<ts_DataBodyMeasurementData> data = m.Data;
                        // A null or empty id list means no filter, so every measured value is
                        // written.
                        if (setting != null && setting.XmlSetting.MeasureIds != null &&
                            setting.XmlSetting.MeasureIds.Count > 0)
                        {
                            // Keeps the order of the set's own data, not the order of the
                            // configured ids.
                            data = data.Where(mv => setting.XmlSetting.MeasureIds.Contains(mv.BodyMeasureId)).ToList();
                        }
                        // Ids 3 and 7 with values 12 and 15 give "12,15"; an empty list gives an
                        // empty text.
                        return data.JoinToString(",", d => d.MeasuredValue);
                    }),
            }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);
        }

        #endregion
    }
}
