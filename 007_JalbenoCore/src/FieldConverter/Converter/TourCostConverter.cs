namespace Jalbeno.Core.FieldConverter.Converter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Jalbeno.Core.FieldConverter.ConverterFields;
    using Jalbeno.Core.FieldConverter.Converter.Payment;
    using Jalbeno.Core.Properties;
    using Jalbeno.DataClasses.Tours;
    using Jalbeno.Framework.Converter.Interfaces;
    using Jalbeno.DataClasses.Dispo;

    public class TourCostConverter : ConverterBase<ts_DataTourCost>
    {
        /// <summary>Gets a 'static' contextsensitiv dictionary.</summary>
        /// <value>The field lookup.</value>
        private static readonly Dictionary<string, IConverterField> m_fieldsLookUp =
            new IConverterField[]
                {
                    new DynamicConverterField<ts_DataTourCost>(
                        "Description",
                        Resources.TourCostConverter_Description_Description,
                        (data,
                         settings,
                         dict) => data.Description),
                    new DynamicNumberConverterField<ts_DataTourCost>(
                        "Value",
                        Resources.TourCostConverter_Value_Description,
                        data => data.EstimatedCostValue,
                        "N2")
                }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>Contains the lookup for the sub converters.</summary>
        private static readonly Dictionary<string, Func<ts_DataTourCost, IConverter>> m_subConverterFunctionsLookUp =
            new Dictionary<string, Func<ts_DataTourCost, IConverter>>(StringComparer.OrdinalIgnoreCase)
                {
                    {
                        "CostType.",
                        data => data == null ? new CostTypeConverter((ts_DataProductionCostType)null) : new CostTypeConverter(data.CostType)
                    }
                };

        /// <summary>
        ///     Initializes a new instance of the <see cref="TourCostConverter" /> class.
        /// </summary>
        /// <param name="data">
        ///     The data.
        /// </param>
        public TourCostConverter(ts_DataTourCost data)
            : base(data)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TourCostConverter" /> class.
        /// </summary>
        /// <param name="data">
        ///     The data.
        /// </param>
        public TourCostConverter(IList<ts_DataTourCost> data)
            : base(data)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TourCostConverter" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public TourCostConverter(IEnumerable<ts_DataTourCost> data)
            : base(data)
        {
        }

        #region Properties

        /// <summary>
        /// Unlike the other prefixes, this one has no trailing dot. The subclasses replace it with
        /// "Expenses" and "Revenues" and share the same fields and the "CostType." group, so one
        /// cost record can be shown under either name.
        /// </summary>
        public override string FieldNamePrefix => "TourCost";

        /// <summary>Gets the fields.</summary>
        /// <value>The fields.</value>
        public override Dictionary<string, IConverterField> Fields => m_fieldsLookUp;


        /// <summary>Gets the sub converter.</summary>
        /// <value>The sub converter.</value>
        public override Dictionary<string, Func<ts_DataTourCost, IConverter>> SubConverter =>
            m_subConverterFunctionsLookUp;
        #endregion
    }
}
