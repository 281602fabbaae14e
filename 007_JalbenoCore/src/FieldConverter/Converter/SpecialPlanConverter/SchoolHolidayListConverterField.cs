/*
 * Specializes the generic list field for school holidays, so a field can list the holidays read
 * from an object of type T and render each one with a SchoolHolidayConverter. The caller supplies
 * three functions: one reads the list, one builds the converter for it, and one matches an item
 * against filter strings. All three are passed unchanged to DynamicListConverterField.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.SpecialPlanConverter
{
    /// <summary>
    /// T is the source object, such as ScheduleData in DateInfoConverter.
    /// </summary>
    public class SchoolHolidayListConverterField<T> : DynamicListConverterField<T, ts_DataSchoolHolidays,
        SchoolHolidayConverter>
    {
        /// <summary> Erstellt ein neues <see cref="SchoolHolidayListConverterField{T}"/>-Objekt. </summary>
        public SchoolHolidayListConverterField([NotNull]
            string name,
            [NotNull]
            Func<T, IEnumerable<ts_DataSchoolHolidays>> getListFunction,
            [NotNull]
            Func<T, IEnumerable<ts_DataSchoolHolidays>, IConverter> getConverterFunction,
            [NotNull]
            Func<ts_DataSchoolHolidays, string[], bool>
                equalsItemFunction)
            : base(name, getListFunction, getConverterFunction, equalsItemFunction)
        {
        }

        /// <summary> Erstellt ein neues <see cref="SchoolHolidayListConverterField{T}"/>-Objekt. </summary>
        public SchoolHolidayListConverterField([NotNull]
            string name,
            [CanBeNull]
            string description,
            [NotNull]
            Func<T, IEnumerable<ts_DataSchoolHolidays>> getListFunction,
            [NotNull]
            Func<T, IEnumerable<ts_DataSchoolHolidays>, IConverter> getConverterFunction,
            [NotNull]
            Func<ts_DataSchoolHolidays, string[], bool>
                equalsItemFunction)
            : base(name, description, getListFunction, getConverterFunction, equalsItemFunction)
        {
        }

        /// <summary>
        /// Returns the same resource text for every instance, whatever description was passed to
        /// the second constructor.
        /// </summary>
        public override string Description => Resources.SchoolHolidayListConverterField_Description;
    }
}
