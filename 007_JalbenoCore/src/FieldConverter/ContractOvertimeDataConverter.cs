/*
 * Exposes a contract's weekly overtime figures (ContractOvertimeData) to the converter framework
 * under the overtimedata. prefix. A static, case-insensitive table turns seven weekly sums into
 * formatted numbers. A single sub-converter under contract. hands the underlying contract to
 * ContractConverter. Both tables are shared by all instances, and the constructors accept one
 * item, a list or a sequence, each possibly null.
 */
using Jalbeno.DataClasses.Personal;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.DataModel;

namespace Jalbeno.Core.FieldConverter
{
    public class ContractOvertimeDataConverter : ConverterBase<ContractOvertimeData>
    {
        #region " Field Dictionary "
        /// <summary>
        /// Every figure uses the custom format 0.0#, which always keeps one decimal and shows a
        /// second only when it is nonzero: 8 prints as 8.0 and 7.456 as 7.46. The keys
        /// WeekExtraHours and WeekMinusHours read the properties WeekExtraHoursSum and
        /// WeekMinusHoursSum.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsDictionary = new IConverterField[]
        {
            new DynamicNumberConverterField<ContractOvertimeData>("WeekStartSum", d => d.WeekStartSum, "0.0#"),
            new DynamicNumberConverterField<ContractOvertimeData>("WeekSum", d => d.WeekSum, "0.0#"),
            new DynamicNumberConverterField<ContractOvertimeData>("PayedOffWeekSum", d => d.PayedOffWeekSum, "0.0#"),
            new DynamicNumberConverterField<ContractOvertimeData>("NotPayedOffWeekSum", d => d.NotPayedOffWeekSum, "0.0#"),
            new DynamicNumberConverterField<ContractOvertimeData>("WeekExtraHours", d => d.WeekExtraHoursSum, "0.0#"),
            new DynamicNumberConverterField<ContractOvertimeData>("WeekMinusHours", d => d.WeekMinusHoursSum, "0.0#"),
            new DynamicNumberConverterField<ContractOvertimeData>("WeekEndSum", d => d.WeekEndSum, "0.0#")
        }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);
        #endregion

        #region " SubConverter "
        /// <summary>
        /// A null overtime item still yields a ContractConverter, built over a null contract, so
        /// the contract. prefix gets a converter in either case.
        /// </summary>
        private static readonly Dictionary<string, Func<ContractOvertimeData, IConverter>> SubConverterDictionary = 
            new Dictionary<string, Func<ContractOvertimeData, IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
            {"contract.", 
                d => d == null 
                ? new ContractConverter((ts_DataContract)null) 
                : new ContractConverter(d.Contract)
            }
        };
        #endregion

        #region " Constructors "
        
        /// <summary>
        /// Data may be null, and the sub-converter lambda above handles a null item.
        /// </summary>
        public ContractOvertimeDataConverter([CanBeNull] ContractOvertimeData data) : base(data) { }
        public ContractOvertimeDataConverter([CanBeNull] IList<ContractOvertimeData> data) : base(data) { }
        public ContractOvertimeDataConverter([CanBeNull] IEnumerable<ContractOvertimeData> data) : base(data) { }
        
        #endregion
        
        #region " Converter properties"
        /// <summary>
        /// The field keys in the table above are stored without this prefix.
        /// </summary>
        public override string FieldNamePrefix { get { return "overtimedata."; } }
        public override Dictionary<string, IConverterField> Fields { get { return FieldsDictionary; } }
        public override Dictionary<string, Func<ContractOvertimeData, IConverter>> SubConverter { get { return SubConverterDictionary; } }
    	#endregion
    }
}
