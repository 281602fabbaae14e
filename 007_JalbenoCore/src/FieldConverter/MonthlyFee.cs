using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// One fee amount with an optional validity range, taken from a contract salary rule.
    /// </summary>
    public class MonthlyFee
    {
        public DateTime? Start { get; set; }
        public DateTime? End { get; set; }
        public double Value { get; set; }
    }



    /// <summary>
    /// Converts monthly fees into report fields.
    /// </summary>
    public class MonthlyFeeConverter : ConverterBase<MonthlyFee>
    {
        #region Fields

        /// <summary>
        /// Unlike the other converters, this lookup uses the default comparer, so field names must
        /// match case exactly.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup;

        #endregion Fields

        #region Constructors + Destructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="MonthlyFeeConverter" /> class
        ///     with the monthly fees taken from the given salary rules.
        /// </summary>
        /// <param name="csr">
        ///     The contract salary rules from which the monthly fees are extracted.
        /// </param>
        public MonthlyFeeConverter(IList<ts_DataContractSalaryRules> csr)
            : base(ExtractMonthlyFeeDataFromContractRoles(csr))
        {
        }
        /// <summary>
        /// Never returns null; null or empty input gives an empty list.
        /// </summary>
        [NotNull]
        public static IList<MonthlyFee> ExtractMonthlyFeeDataFromContractRoles([CanBeNull] IList<ts_DataContractSalaryRules> csr)
        {
            if (csr == null || csr.Count == 0)
            {
                return new List<MonthlyFee>(0);
            }
            // Rules without a positive amount are dropped, so the later SalaryValue.Value cannot
            // fail. Rules of 0, null and 250 give one fee of 250.
            return csr.Where(r => (r.SalaryValue ?? 0) > 0).Select(r => new MonthlyFee
                    {
                        Start = r.EffectivPeriod.Start,
                        End = r.EffectivPeriod.End,
                        Value = r.SalaryValue.Value,
                    }).ToList();
        }

        #endregion

        #region IDataProvider<ts_dataswkmodel> Implementation

        /// <summary>
        /// The trailing dot is part of the prefix, so a field reads as "monthlyfee.value".
        /// </summary>
        public override string FieldNamePrefix { get { return "monthlyfee."; } }

        #endregion

        static MonthlyFeeConverter()
        {
            // Value is formatted with two decimals, for example 1234.5 as "1,234.50" under an
            // English culture.
            FieldsLookup = new List<IConverterField>
                               {
                                   #region header

                                   new DynamicNumberConverterField<MonthlyFee>("value", data => data.Value, "N2"),
                                   new DynamicDateTimeConverterField<MonthlyFee>("start", data => data.Start),
                                   new DynamicDateTimeConverterField<MonthlyFee>("end", data => data.End),
                                   #endregion
                               }.ToDictionary(a => a.Name, a => a);
        }

        #region overrides

        /// <summary>
        ///     Gets a collection which related between a configuration key and a value converter.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields
        {
            get
            {
                return FieldsLookup;
            }
        }

        #endregion
    }

    



}
