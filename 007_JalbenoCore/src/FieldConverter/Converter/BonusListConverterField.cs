/*
 * Renders a list of bonus roster entries as one field value. The entries are picked from the
 * source object by a supplied function, wrapped in a BonusEntryConverter, and formatted by
 * ConverterTools according to FieldConverterParameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Aspose;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class BonusListConverterField<T> : ConverterFieldBase<T>
    {
        /// <summary>
        /// Selects the bonus entries from the source object each time a value is requested.
        /// </summary>
        private readonly Func<T, IEnumerable<ts_DataBonusRosterData>> m_dataFunc;

        public BonusListConverterField(string name, Func<T, IEnumerable<ts_DataBonusRosterData>> dataFunc, string description = null)
        {
            Name = name;
            m_dataFunc = dataFunc;
            Description = description;
        }

        public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            // Any other setting type, including null, yields an empty string instead of an error.
            if (!(parameter is FieldConverterParameters convParams))
            {
                return string.Empty;
            }
            // ToList enumerates the selected sequence once, so a lazy grouping is materialised
            // here.
            var con = new BonusEntryConverter(m_dataFunc(data).ToList());

            return ConverterTools.GetValueViaFieldConverterParameters(convParams, con);
        }

        public override string Name { get; }

        [CanBeNull]
        public override string Description { get; }


        /// <summary>
        /// Tells callers which parameter type GetValue expects.
        /// </summary>
        [CanBeNull]
        public override Type SettingsType => typeof(FieldConverterParameters);


    }
}
