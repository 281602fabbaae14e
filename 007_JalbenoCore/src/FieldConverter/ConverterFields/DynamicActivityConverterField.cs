/*
 * Adapts a delegate into an activity field: for any data item the activity list comes from the
 * supplied function, whichever of the two base-class hooks asks for it.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public class DynamicActivityConverterField<T> : ActivityConverterFieldBase<T>
        where T : class
    {
        private readonly Func<T, IEnumerable<ts_DataActivity>> m_dataFunc;

        public DynamicActivityConverterField([NotNull] string fieldName,
                                             Func<T, IEnumerable<ts_DataActivity>> dataFunc) : base(fieldName)
        {
            m_dataFunc = dataFunc;
        }

        protected override IEnumerable<ts_DataActivity> GetActivitiesBySettings(T data,
                                                                                ActivityConverterFieldInnerSetting
                                                                                    activityConverterFieldSetting,
                                                                                ActivityFilter filter)
        {
            // Neither the setting nor the filter is applied in this override; the delegate alone
            // decides which activities come back.
            return m_dataFunc(data);
        }

        protected override IEnumerable<ts_DataActivity> GetActivitiesByFieldConverterParameter(T data,
                                                                                               ActivityFieldParameter
                                                                                                   activityFieldParameter)
        {
            // Field parameters likewise leave the delegate's result unchanged.
            return m_dataFunc(data);
        }
    }
}
