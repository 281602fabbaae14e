/*
 * Exposes a department bonus sum to the field-conversion framework through three overrides of
 * ConverterBase: a field-name prefix, a table of directly formatted fields and a table of
 * sub-converter factories keyed by dotted names. Both tables are static and built once for the
 * type, so every instance, whichever constructor created it, returns the same dictionary objects.
 * The only direct field is Sum, while the nested department and cost unit are handed to their own
 * converters.
 */
namespace Jalbeno.Core.FieldConverter.Converter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Jalbeno.DataClasses;
    using Jalbeno.DataClasses.Perso;
    using Jalbeno.Framework;
    using Jalbeno.Framework.Annotations;
    using Jalbeno.Framework.Converter.Interfaces;
    using Jalbeno.Core.FieldConverter.ConverterFields;
    using Jalbeno.Core.FieldConverter.Converter.Payment;

    /// <summary>
    /// The three constructors only forward a single item, a list or a sequence to the base class;
    /// this class adds no instance state of its own.
    /// </summary>
    public class DepartmentBonusSumConverter : ConverterBase<DepartmentBonusSum>
    {
        /// <summary>Gets a 'static' contextsensitiv dictionary.</summary>
        /// <value>The field lookup.</value>
        [NotNull]
        private static readonly Dictionary<string, IConverterField> FieldsLookUp = new IConverterField[]
            {
                new DynamicNumberConverterField<DepartmentBonusSum>(
                    "Sum",
                    data => data.Sum,
                    "N2")
            }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Maps case-insensitive, dot-terminated keys to factories that wrap a nested object of a
        /// given bonus sum. For department, a null bonus sum still yields a DepartmentConverter
        /// over a null department, and a present bonus sum passes its Department through even when
        /// that is null. For costunit, a present bonus sum with no CostUnit yields an
        /// EmptyConverter instead, so only a null bonus sum reaches CostUnitConverter with null.
        /// The casts on null fix which constructor overload receives it.
        /// </summary>
        private static readonly Dictionary<string, Func<DepartmentBonusSum, IConverter>> SubConverterLookUp = new Dictionary<string, Func<DepartmentBonusSum, IConverter>>(StringComparer.OrdinalIgnoreCase)
                                                                                                             {
                                                                                                                 {
                                                                                                                     "department.",
                                                                                                                     data => data == null
                                                                                                                                 ? new DepartmentConverter((ts_DataDepartment)null)
                                                                                                                                 : new DepartmentConverter(data.Department)
                                                                                                                 },
                                                                                                                 {
                                                                                                                     "costunit.",
                                                                                                                     data => data != null
                                                                                                                                 ? data.CostUnit != null ? new CostUnitConverter(data.CostUnit) : new EmptyConverter()
                                                                                                                                 : new CostUnitConverter((ts_DataCostUnit)null)
                                                                                                                 }
                                                                                                             };

        /// <summary>
        ///     Initializes a new instance of the <see cref="DepartmentBonusSumConverter"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public DepartmentBonusSumConverter(DepartmentBonusSum data)
            : base(data)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DepartmentBonusSumConverter"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public DepartmentBonusSumConverter(IList<DepartmentBonusSum> data)
            : base(data)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DepartmentBonusSumConverter"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public DepartmentBonusSumConverter(IEnumerable<DepartmentBonusSum> data)
            : base(data)
        {
        }

        #region Properties

        /// <summary>Gets the name of the field name prefix.</summary>
        /// <value>The name of the field name prefix.</value>
        public override string FieldNamePrefix
        {
            get
            {
                // Returned exactly as written, with its capital letters and trailing dot, on every
                // call.
                return "DepartmentBonusSum.";
            }
        }

        /// <summary>Gets the fields.</summary>
        /// <value>The fields.</value>
        [NotNull]
        public override Dictionary<string, IConverterField> Fields
        {
            get
            {
                // Returns the shared static table, so a change made through this property would
                // reach every instance. Sum is formatted with N2, so 1234.5 prints as 1,234.50
                // under an English culture. The table is keyed by field name ignoring case, so a
                // second field named sum would make ToDictionary throw while the type initializes.
                return FieldsLookUp;
            }
        }

        /// <summary>Gets the sub converter.</summary>
        /// <value>The sub converter.</value>
        public override Dictionary<string, Func<DepartmentBonusSum, IConverter>> SubConverter
        {
            get
            {
                // Also the shared static instance; a lookup of DEPARTMENT. finds the department.
                // entry because the comparer ignores case.
                return SubConverterLookUp;
            }
        }
        #endregion
    }
}
