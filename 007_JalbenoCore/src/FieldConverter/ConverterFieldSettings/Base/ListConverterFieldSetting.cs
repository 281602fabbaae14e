/*
 * Defines two list variants of the converter field setting. Both report IsListSetting true, which
 * makes the base Seperator fall back to a comma and space when none is set; the abstract one
 * answers field lookups and field listings by delegating to the converter its subclass returns
 * from GetConverter.
 */
using System.Collections.Generic;
using Jalbeno.Core.Features;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base
{
    public class ListConverterFieldSetting<DT, CT> : ConverterFieldSettingBase
        where DT : class
        where CT : IConverter<DT>
    {
        [CanBeNull]
        private readonly CT m_converter;

        public override bool IsListSetting => true;

        public override bool HasInnerSettings => false;
    }

    public abstract class ListConverterFieldSettingBase : ConverterFieldSettingBase
    {
        /// <summary>
        /// Must return a converter; both overrides below call it on each request and use the result
        /// without a null check.
        /// </summary>
        protected abstract IConverter GetConverter();

        public override IDictionary<string, string> GetFieldNamesAndDescriptions(
            FieldNameFilterOptions options, int currentDepth = 0)
        {
            var converter = GetConverter();
            return converter.GetFieldNamesAndDescriptions(options, currentDepth);
        }

        [CanBeNull]
        public override IConverterField FindField(string fieldName)
        {
            var converter = GetConverter();
            return converter.FindField(fieldName);
        }

        public override bool IsListSetting => true;
    }
}
