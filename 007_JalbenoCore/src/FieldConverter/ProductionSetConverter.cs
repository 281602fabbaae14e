using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// This exposes a production set's name, start and end under the prefix "productionset.".
    /// </summary>
    public class ProductionSetConverter : ConverterBase<ts_DataProductionSet>
    {
        /// <summary>
        /// Das lookup aller bekannten Felder.
        /// </summary>
        private static Dictionary<string, IConverterField> m_fieldsLookup;

        #region Construction

        /// <summary>
        /// Each accessor uses null propagation, so a null set yields a null value instead of
        /// throwing; lowercase names still match any case.
        /// </summary>
        static ProductionSetConverter()
        {
            // Dictionary fuer fields-lookup erzeugen
            m_fieldsLookup = new List<IConverterField>() {
                new DynamicStringConverterField<ts_DataProductionSet>("name", set => set?.Name),
                new DynamicDateTimeConverterField<ts_DataProductionSet>("start", set => set?.StartDate),
                new DynamicDateTimeConverterField<ts_DataProductionSet>("end", set => set?.EndDate),
            }.ToDictionary(a => a.Name, a => a, System.StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ProductionSetConverter"/>-Klasse.
        /// </summary>
        /// <param name="data">Die Daten.</param>
        public ProductionSetConverter(
            [CanBeNull] ts_DataProductionSet data
        ) : base(data) { }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ProductionSetConverter"/>-Klasse.
        /// </summary>
        /// <param name="data">Die Daten.</param>
        public ProductionSetConverter(
            [CanBeNull] IList<ts_DataProductionSet> data
        ) : base(data) { }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ProductionSetConverter"/>-Klasse.
        /// </summary>
        /// <param name="data">Die Daten.</param>
        public ProductionSetConverter(
            [CanBeNull] IEnumerable<ts_DataProductionSet> data
        ) : base(data) { }

        #endregion

        #region ConverterBase<ts_DataProductionSet> Members

        /// <summary>
        /// Dieses Property stellt das Feldnamensprefix im <see cref="IConverter"/> da.
        /// </summary>
        /// <remarks>Niemals null.</remarks>
        public override string FieldNamePrefix => "productionset.";

        /// <summary>
        /// Das <see cref="IConverterField"/> Dictionary.
        /// </summary>
        /// <returns>
        /// Das Dictionary.
        /// </returns>
        public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;

        #endregion
    }
}
