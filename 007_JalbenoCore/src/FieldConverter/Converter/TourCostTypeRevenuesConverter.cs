using System.Collections.Generic;

using Jalbeno.DataClasses.Tours;

namespace Jalbeno.Core.FieldConverter.Converter
{
    /// <summary>
    ///     The tour cost type revenues converter.
    /// </summary>
    public class TourCostTypeRevenuesConverter : TourCostConverter
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="TourCostTypeRevenuesConverter" /> class.
        /// </summary>
        /// <param name="data">
        ///     The data.
        /// </param>
        public TourCostTypeRevenuesConverter(ts_DataTourCost data)
            : base(data)
        {
        }


        /// <summary>
        ///     Initializes a new instance of the <see cref="TourCostTypeRevenuesConverter" /> class.
        /// </summary>
        /// <param name="data">
        ///     The data.
        /// </param>
        public TourCostTypeRevenuesConverter(IList<ts_DataTourCost> data)
            : base(data)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TourCostTypeRevenuesConverter" /> class.
        /// </summary>
        /// <param name="data">
        ///     The data.
        /// </param>
        public TourCostTypeRevenuesConverter(System.Collections.Generic.IEnumerable<ts_DataTourCost> data)
            : base(data)
        {
        }

        /// <summary>Gets the name of the field name prefix.</summary>
        /// <value>The name of the field name prefix.</value>
        public override string FieldNamePrefix => "Revenues";
    }
}
