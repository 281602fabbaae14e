/*
 * Exposes a department's fields under "department." and links to two sub-converters. "costCenter."
 * leads to the department's default cost center and "headOfDepartment." leads to its head, and a
 * static helper picks the converter for each. Both tables are static and case-insensitive. They
 * are built once in the static constructor and returned to every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.Converter.Payment;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    public class DepartmentConverter : ConverterBase<ts_DataDepartment>
    {
        #region Fields

        private static readonly Dictionary<string, IConverterField> m_fieldLookup;
        private static readonly Dictionary<string, Func<ts_DataDepartment, IConverter>> m_subConverter;
        #endregion

        #region Constructor

        static DepartmentConverter()
        {
            // This table is built before the field table. Its entries are method groups for the
            // two helpers below, so each entry calls its helper with the department it is given.
            m_subConverter = new Dictionary<string, Func<ts_DataDepartment, IConverter>>(StringComparer.OrdinalIgnoreCase)
                              {
                                  {"costCenter.", GetCostCenterConverter},
                                  {"headOfDepartment.", GetHeadOfDepartment}
                              };

            // "shortName" returns the same Name as "name" and carries an ObsoleteAttribute that
            // names "name". Templates using shortName therefore still resolve, while the attribute
            // points to the key to use. "longname" reads DutyRosterHeaderName instead of Name.
            m_fieldLookup = new List<IConverterField>
                            {
                                new DynamicConverterField<ts_DataDepartment>("shortName", (department, b) => department.Name) {Obsolete = new ObsoleteAttribute("name")},
                                new DynamicConverterField<ts_DataDepartment>("name", (department, b) => department.Name),
                                new DynamicConverterField<ts_DataDepartment>("longname", (department, b) => department.DutyRosterHeaderName),
                            }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// There are three outcomes. A null department gives a CostCenterConverter with null data.
        /// A department with a DefaultCostCenter gives a converter over that cost center. A
        /// department without one gives an EmptyConverter.
        /// </summary>
        private static IConverter GetCostCenterConverter([CanBeNull] ts_DataDepartment department)
        {
            if (department == null)
            {
                return new CostCenterConverter(null);
            }
            return department.DefaultCostCenter != null ? new CostCenterConverter(department.DefaultCostCenter) : new EmptyConverter();
        }


        /// <summary>
        /// Follows the same pattern as GetCostCenterConverter, but for HeadOfDepartment. The cast
        /// on null selects the ContactConverter constructor that takes a ts_DataPerson.
        /// </summary>
        private static IConverter GetHeadOfDepartment([CanBeNull] ts_DataDepartment department)
        {
            if (department == null)
            {
                return new ContactConverter((ts_DataPerson)null);
            }
            return department.HeadOfDepartment != null ? new ContactConverter(department.HeadOfDepartment) : new EmptyConverter();
        }

        public DepartmentConverter([CanBeNull] ts_DataDepartment data)
            : base(data)
        {
        }

        public DepartmentConverter(IList<ts_DataDepartment> data)
            : base(data)
        {
        }

        public DepartmentConverter(IEnumerable<ts_DataDepartment> data)
            : base(data)
        {
        }
        #endregion

        /// <summary>
        /// Gets the name of the field.
        /// </summary>
        /// <value>The name of the field.</value>
        public override string FieldNamePrefix => "department.";

        public override Dictionary<string, IConverterField> Fields => m_fieldLookup;

        public override Dictionary<string, Func<ts_DataDepartment, IConverter>> SubConverter => m_subConverter;
    }
}
