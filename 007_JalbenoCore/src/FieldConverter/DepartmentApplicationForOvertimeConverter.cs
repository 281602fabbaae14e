/*
 * Exposes overtime data for a department application under the same "departmentapplication."
 * prefix as DepartmentApplicationConverter. It delegates to that converter as a direct
 * sub-converter for the ordinary department fields. Its one field of its own is a list field over
 * OvertimeData, typed with ContractOvertimeDataConverter as its item converter. GetChildConverter
 * offers a converter for that same data under the same field name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    public class DepartmentApplicationForOvertimeConverter : ConverterBase<DepartmentApplicationForOvertime>
    {
        #region Fields

        private static readonly Dictionary<string, IConverterField> FieldsDictionary;
        private static readonly List<Func<DepartmentApplicationForOvertime, IConverter>> DirectSubConverterList;

        #endregion

        #region Constructors

        static DepartmentApplicationForOvertimeConverter()
        {
            // The final lambda returns true for every item and every argument set.
            FieldsDictionary = new List<IConverterField>
                               {
                                   new DynamicListConverterField<DepartmentApplicationForOvertime, ContractOvertimeData, ContractOvertimeDataConverter>("PersonListWithOvertimeData", a=>a.OvertimeData, (a, d) => new ContractOvertimeDataConverter(d), (data, strings) => true),
                               }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

            // Passes the same item to DepartmentApplicationConverter, so its fields resolve under
            // the shared prefix without being declared again here.
            DirectSubConverterList = new List<Func<DepartmentApplicationForOvertime, IConverter>>
                                     {
                                         d => new DepartmentApplicationConverter(d)
                                     };

        }

        public DepartmentApplicationForOvertimeConverter([CanBeNull] DepartmentApplicationForOvertime data)
            : base(data)
        {
        }

        public DepartmentApplicationForOvertimeConverter([CanBeNull] IList<DepartmentApplicationForOvertime> data)
            : base(data)
        {
        }

        public DepartmentApplicationForOvertimeConverter([CanBeNull] IEnumerable<DepartmentApplicationForOvertime> data)
            : base(data)
        {
        }

        #endregion

        #region IConverter Members

        public override string FieldNamePrefix => "departmentapplication.";

        public override Dictionary<string, IConverterField> Fields => FieldsDictionary;

        protected override List<Func<DepartmentApplicationForOvertime, IConverter>> DirectSubConverter => DirectSubConverterList;
        #endregion

        /// <summary>
        /// Builds a new dictionary on each call. The lambda reads CurrentItem only when it is
        /// invoked, not when the dictionary is made. When there is no current item, the cast to
        /// ContractOvertimeData selects the single-item constructor overload for the null argument.
        /// </summary>
        public override IDictionary<string, Func<IConverter>> GetChildConverter()
        {
            return new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
                   {
                       {"PersonListWithOvertimeData", () => CurrentItem == null ? new ContractOvertimeDataConverter((ContractOvertimeData)null) : new ContractOvertimeDataConverter(CurrentItem.OvertimeData)}
                   };
        }
    }
}
