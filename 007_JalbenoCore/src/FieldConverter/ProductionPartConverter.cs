using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.ProjectPlaning;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Die Schnittstelle, um <see cref="ProductionChild"/> umzuwandeln.
    /// </summary>
    /// <seealso cref="Jalbeno.Framework.Converter.Interfaces.IConverter" />
    public class ProductionPartConverter : ConverterBase<ProductionChild>
    {
        #region Fields

        /// <summary>
        /// Fields that need no period are shared across all instances, while the leading-team
        /// fields depend on m_period and are therefore built per instance.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> PeriodIndependentFieldsDictionary;
        private Dictionary<string, IConverterField>                 m_fieldsLookup;
        private readonly Zeitraum                                   m_period;

        #endregion

        #region Constructors

        /// <summary>
        /// PartTitle and PartOriginalTitle are empty when the part is the production itself, so a
        /// part never repeats the title of its own production.
        /// </summary>
        static ProductionPartConverter()
        {
            PeriodIndependentFieldsDictionary = new IConverterField[] {
                new DynamicStringConverterField<ProductionChild>("PartTitle",         p => p.IsItself ? string.Empty : p.ChildProduction.Title),
                new DynamicStringConverterField<ProductionChild>("PartOriginalTitle", p => p.IsItself ? string.Empty : p.ChildProduction.Originaltitle),
                new ProductionPartCastConverterField(),
            }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ProductionPartConverter" />-Klasse.
        /// </summary>
        /// <param name="data">Die Daten.</param>
        /// <param name="period"></param>
        public ProductionPartConverter(
            [CanBeNull] ProductionChild data, Zeitraum period
        ) : base(data)
        {
            m_period = period;
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ProductionPartConverter" />-Klasse.
        /// </summary>
        /// <param name="data">Die Daten.</param>
        /// <param name="period"></param>
        public ProductionPartConverter(
            [CanBeNull] IList<ProductionChild> data, Zeitraum period
        ) : base(data)
        {
            m_period = period;
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ProductionPartConverter" />-Klasse.
        /// </summary>
        /// <param name="data">Die Daten.</param>
        /// <param name="period"></param>
        public ProductionPartConverter(
            [CanBeNull] IEnumerable<ProductionChild> data, Zeitraum period
        ) : base(data)
        {
            m_period = period;
        }

        #endregion

        #region ConverterBase<ProductionChild> Members

        /// <summary>
        /// Dieses Property stellt das Feldnamensprefix im <see cref="IConverter" /> da.
        /// </summary>
        /// <remarks>Niemals null.</remarks>
        public override string FieldNamePrefix => "productionpart.";

        /// <summary>
        /// Das <see cref="IConverterField" /> Dictionary.
        /// </summary>
        /// <returns>
        /// Das Dictionary.
        /// </returns>
        public override Dictionary<string, IConverterField> Fields
        {
            // The per-instance lookup is built lazily on first access and then cached; m_period is
            // readonly, so the cached fields cannot become stale.
            get
            {
                if (m_fieldsLookup != null) return m_fieldsLookup;

                // Shared fields are copied into a new dictionary rather than added to the static
                // one, so per-period fields never leak between instances.
                m_fieldsLookup = new Dictionary<string , IConverterField>(StringComparer.OrdinalIgnoreCase);
                foreach (var kvp in PeriodIndependentFieldsDictionary)
                {
                    m_fieldsLookup.Add(kvp.Key, kvp.Value);
                }
                // PartLeadingTeam and PartBasicCast are built with the same flags and differ only
                // by name, while PartUnderstudyCast inverts both flags; Add throws if a name
                // collides with a shared field.
                var partLeadingTeam = new ProductionPartLeadingTeamConverterField(m_period, false, true, "PartLeadingTeam");
                m_fieldsLookup.Add(partLeadingTeam.Name, partLeadingTeam);
                var partBasicCast = new ProductionPartLeadingTeamConverterField(m_period, false, true, "PartBasicCast");
                m_fieldsLookup.Add(partBasicCast.Name, partBasicCast);
                var partUnderstudyCast = new ProductionPartLeadingTeamConverterField(m_period, true, false, "PartUnderstudyCast");
                m_fieldsLookup.Add(partUnderstudyCast.Name, partUnderstudyCast);

                return m_fieldsLookup;
            }
        }

        /// <summary>
        /// Konvertiert direkte <see cref="IConverter"/>.
        /// </summary>
        /// <value>
        /// Die Liste der <see cref="IConverter"/>-<see cref="Func{T,TResult}"/>.
        /// </value>
        protected override List<Func<ProductionChild, IConverter>> DirectSubConverter => new() {
            part => part == null ? new ProductionConverter((ts_DataProduction)null) : new ProductionConverter(part.ChildProduction, m_period)
        };

        #endregion
    }
}
