namespace Jalbeno.Core.FieldConverter.Converter
{
    using System.Collections.Generic;

    using Jalbeno.DataClasses.Tours;

    /// <summary>The tour cost type expenses converter.</summary>
    public class TourCostTypeExpensesConverter : TourCostConverter
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="TourCostTypeExpensesConverter" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public TourCostTypeExpensesConverter(ts_DataTourCost data)
            : base(data)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TourCostTypeExpensesConverter" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public TourCostTypeExpensesConverter(IList<ts_DataTourCost> data)
            : base(data)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TourCostTypeExpensesConverter" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public TourCostTypeExpensesConverter(IEnumerable<ts_DataTourCost> data)
            : base(data)
        {
        }

        /// <summary>Gets the name of the field name prefix.</summary>
        /// <value>The name of the field name prefix.</value>
        public override string FieldNamePrefix => "Expenses";
    }
}
