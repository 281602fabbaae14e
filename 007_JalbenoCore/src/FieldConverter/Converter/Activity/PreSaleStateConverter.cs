using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Activity
{
    /// <summary>
    /// Представление сущности состояния продажи
    /// </summary>
    public class PreSaleStateConverter : ConverterBase<ts_DataSaleState>
    {
        /// <summary>
        /// Field table shared by every instance; keys are compared ignoring case, so a template may
        /// write "Name" or "NAME". Duplicate field names would make ToDictionary throw when the
        /// type is first used.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> m_fields = new List<IConverterField>
        {
            new DynamicConverterField<ts_DataSaleState>
            (
                "name",
                (data, s) => data?.Name ?? String.Empty
            ),
            new DynamicConverterField<ts_DataSaleState>
            (
                "shortname",
                (data, s) => data?.ShortName ?? String.Empty
            ),
            new DynamicConverterField<ts_DataSaleState>
            (
                "englishname",
                (data, s) => data?.EnglishName ?? String.Empty
            )
        }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Инициализирует экземпляр класса PreSaleStateConverter, выполняющего преобразование объекта состояния продажи, учитывая значения его полей
        /// </summary>
        /// <param name="data">Объект, экземпляр класса состояния продажи</param>
        public PreSaleStateConverter(
            // ReSharper disable once AnnotationConflictInHierarchy
            [CanBeNull] ts_DataSaleState data)
            : base(data)
        {
        }

        /// <summary>
        /// Инициализирует экземпляр класса PreSaleStateConverter, выполняющего преобразование объекта состояния продажи, учитывая значения его полей
        /// </summary>
        /// <param name="data">Объект, экземпляр класса состояния продажи</param>
        public PreSaleStateConverter(
            // ReSharper disable once AnnotationConflictInHierarchy
            [CanBeNull] IList<ts_DataSaleState> data)
            : base(data)
        {
        }

        /// <summary>
        /// Инициализирует экземпляр класса PreSaleStateConverter, выполняющего преобразование объекта состояния продажи, учитывая значения его полей
        /// </summary>
        /// <param name="data">Объект, экземпляр класса состояния продажи</param>
        public PreSaleStateConverter(
            // ReSharper disable once AnnotationConflictInHierarchy
            [CanBeNull] IEnumerable<ts_DataSaleState> data)
            : base(data)
        {
        }

        /// <summary>
        /// Template field names carry this prefix before the field key, e.g.
        /// "presalestate.shortname".
        /// </summary>
        public override string FieldNamePrefix => "presalestate.";

        /// <summary>
        /// Возвращает список полей соответствующей сущности
        /// </summary>
        public override Dictionary<String, IConverterField> Fields => m_fields;
    }
}
