/*
 * Exposes the fields of a school holiday record under the prefix "schoolholiday.": start date, end
 * date, code, name and region code. The field table is built once in the static constructor, takes
 * its descriptions from the resources, and is shared by every instance. The constructors take one
 * holiday, a list or any sequence. Per their annotations the data may be null, which
 * DateInfoConverter passes when it has no schedule day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.SpecialPlanConverter
{
    public class SchoolHolidayConverter : ConverterBase<ts_DataSchoolHolidays>
    {
        private static readonly Dictionary<string, IConverterField> FieldsDictionary;

        public SchoolHolidayConverter([CanBeNull] ts_DataSchoolHolidays data) : base(data)
        {
        }

        public SchoolHolidayConverter([CanBeNull] IList<ts_DataSchoolHolidays> data) : base(data)
        {
        }

        public SchoolHolidayConverter([CanBeNull] IEnumerable<ts_DataSchoolHolidays> data) : base(data)
        {
        }

        static SchoolHolidayConverter()
        {
            // The dates are passed as DateTime? and formatted with "d", the short date pattern of
            // the current culture. Names match case-insensitively.
            FieldsDictionary = new IConverterField[]
            {
                new DynamicDateTimeConverterField<ts_DataSchoolHolidays>("StartDate",
                    Resources.SchoolHolidayConverter_SchoolHolidayConverter_Start_Description, holiday => (DateTime?) holiday.StartDate, "d"),
                new DynamicDateTimeConverterField<ts_DataSchoolHolidays>("EndDate",
                    Resources.SchoolHolidayConverter_SchoolHolidayConverter_End_Description, holiday => (DateTime?) holiday.EndDate, "d"),
                new DynamicStringConverterField<ts_DataSchoolHolidays>("Code",
                    Resources.SchoolHolidayConverter_SchoolHolidayConverter_Code_Description,
                    holiday => holiday.Code),
                new DynamicStringConverterField<ts_DataSchoolHolidays>("Name",
                    Resources.SchoolHolidayConverter_SchoolHolidayConverter_Name_Description,
                    holiday => holiday.Name),
                new DynamicStringConverterField<ts_DataSchoolHolidays>("RegionCode",
                    Resources.SchoolHolidayConverter_SchoolHolidayConverter_RegionCode_Description,
                    holiday => holiday.RegionCode)
            }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Field names under this prefix, such as "schoolholiday.StartDate", are looked up in the
        /// table below.
        /// </summary>
        public override string FieldNamePrefix => "schoolholiday.";

        public override Dictionary<string, IConverterField> Fields => FieldsDictionary;
    }
}
