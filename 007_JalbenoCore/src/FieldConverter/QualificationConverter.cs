using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    /// <inheritdoc />
    public class QualificationConverter : ConverterBase<ts_DataQualification>
    {
        #region Fields

        /// <summary>
        /// Das Lookup der Felder.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldLookup;
        #endregion

        #region Construction

        /// <summary>
        /// Initializes the <see cref="QualificationConverter"/> class.
        /// </summary>
        static QualificationConverter()
        {
            // Unlike the set converter, these accessors dereference the qualification directly, so
            // each field assumes non-null data; "category" also assumes a category is assigned.
            FieldLookup = new List<IConverterField>() {
                new DynamicStringConverterField<ts_DataQualification>("name", Resources.QualificationConverter_QualificationConverter_NameDescription, a => a.Name),
                new DynamicConverterField<ts_DataQualification>("isprimary", Resources.QualificationConverter_QualificationConverter_isPrimary_Description, (qualification, setting) => qualification.IsMainQualificationOfCategory.ToString(), null),
                new DynamicConverterField<ts_DataQualification>("category", Resources.QualificationConverter_QualificationConverter_Category_Description, (qualification, setting) => qualification.QualificationCategory.Name, null),
                new DynamicStringConverterField<ts_DataQualification>("shortname", Resources.QualificationConverter_QualificationConverter_ShortnameDescription, a => a.ShortName)
            }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="QualificationConverter" />-Klasse.
        /// </summary>
        /// <param name="qualification"></param>
        public QualificationConverter(ts_DataQualification qualification) : base(qualification)
        {
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="QualificationConverter" />-Klasse.
        /// </summary>
        /// <param name="qualifications"></param>
        public QualificationConverter(IList<ts_DataQualification> qualifications) : base(qualifications)
        {
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="QualificationConverter" />-Klasse.
        /// </summary>
        /// <param name="qualifications"></param>
        public QualificationConverter(ts_DataQualification[] qualifications) : base(qualifications)
        {
        }

        #endregion

        #region ConverterBase<ts_DataQualification> Members

        /// <summary>
        /// Dieses Property stellt das Feldnamensprefix im <see cref="IConverter"/> da.
        /// </summary>
        /// <remarks>Niemals null.</remarks>
        public override string FieldNamePrefix => "qualification.";

        /// <summary>
        /// Das <see cref="IConverterField"/> Dictionary.
        /// </summary>
        /// <returns>
        /// Das Dictionary.
        /// </returns>
        public override Dictionary<string, IConverterField> Fields => FieldLookup;

        #endregion
    }
}
