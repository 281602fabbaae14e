/*
 * Exposes a department application under "departmentapplication.". It has four fields of its own,
 * a period sub-converter reached through the "period." prefix, and a direct sub-converter for
 * common document data. All three tables are static and built once, and the overrides hand them
 * out unchanged to every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.DataModel;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    public class DepartmentApplicationConverter : ConverterBase<DepartmentApplication>
    {
        #region Fields

        private static readonly Dictionary<string, IConverterField> m_fields;
        private static readonly Dictionary<string, Func<DepartmentApplication, IConverter>> m_subConverter;
        private static readonly List<Func<DepartmentApplication, IConverter>> DirectSubConverterList;

        #endregion

        #region Constructors

        static DepartmentApplicationConverter()
        {
            // DepartmentName dereferences Department, so the item needs one set. The number fields
            // pass format strings. Read as .NET custom formats, "0.0#" renders a ValueSum of 3.456
            // as "3.46" and a ValueSum of 3 as "3.0".
            m_fields = new List<IConverterField>
                       {
                           new DynamicStringConverterField<DepartmentApplication>("DepartmentName", a => a.Department.Name),
                           new DynamicNumberConverterField<DepartmentApplication>("PersonsCount", a => a.PersonsCount, "0"),
                           new DynamicNumberConverterField<DepartmentApplication>("ValueSum", a => a.ValueSum(), "0.0#"),
                           new DynamicStringConverterField<DepartmentApplication>("PersonListWithValue", a => a.PersonListWithValue())
                       }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

            // The key carries the trailing dot of the sub-prefix. A null application still gets a
            // PeriodConverter, which is fed the default Zeitraum instead of dereferencing Period.
            m_subConverter = new Dictionary<string, Func<DepartmentApplication, IConverter>>(StringComparer.OrdinalIgnoreCase)
                             {
                                 {"period.", a => new PeriodConverter(a == null ? default(Framework.Tools.Zeitraum) : a.Period)},
                             };

            // The lambda ignores its argument and builds a fresh CommonDocumentData on every call,
            // so the common document fields do not depend on the application.
            DirectSubConverterList = new List<Func<DepartmentApplication, IConverter>>
                                     {
                                         data => new CommonDocumentDataConverter(new CommonDocumentData()),
                                     };
        }


        public DepartmentApplicationConverter(IList<DepartmentApplication> dataList)
            : base(dataList)
        {
        }

        public DepartmentApplicationConverter(DepartmentApplication data)
            : base(data)
        {
        }

        #endregion

        #region IConverter Members

        public override string FieldNamePrefix => "departmentapplication.";

        public override Dictionary<string, IConverterField> Fields => m_fields;

        protected override List<Func<DepartmentApplication, IConverter>> DirectSubConverter => DirectSubConverterList;

        [NotNull]
        public override Dictionary<string, Func<DepartmentApplication, IConverter>> SubConverter => m_subConverter;

        #endregion
    }
}
