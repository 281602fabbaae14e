/*
 * Turns one RoleBonusDutyGroup into report text. GetValue reads an optional account list and an
 * exclude switch from the field parameters, then passes them with the group to the value function
 * given at construction. The result is formatted with two decimals. The accounts come from the
 * cached time-account master data and are picked by the pipe-separated codes in the parameter
 * item.
 */
using System;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Annotations;
using System.Linq;
using System.Collections.Generic;
using Jalbeno.Framework;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.Forms.Plan
{
    public class AccountFilteredSumField : ConverterFieldBase<RoleBonusDutyGroup>
    {
        /// <summary>
        /// Receives the group, the selected accounts (null when no codes were given) and the
        /// exclude flag; how these combine into a number is up to the function.
        /// </summary>
        private readonly Func<RoleBonusDutyGroup, IEnumerable<ts_DataTimeAccount>, bool, double> m_valueFunc;

        public AccountFilteredSumField(String name, Func<RoleBonusDutyGroup, IEnumerable<ts_DataTimeAccount>, bool, double> valueFunc) : this(name, String.Empty, valueFunc) { }

        public AccountFilteredSumField(String name, String description, Func<RoleBonusDutyGroup, IEnumerable<ts_DataTimeAccount>, bool, double> valueFunc)
        {
            Name          = name;
            Description   = description;
            m_valueFunc = valueFunc;
        }

        #region IConverterField Implementation / Interface

        public override string GetValue(RoleBonusDutyGroup data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            // A null parameter passes the cast and leaves accounts null and excludeValue false,
            // while a setting of another type throws here.
            var converterParameter    = (FieldConverterParameters)parameter;
            IEnumerable<ts_DataTimeAccount> accounts = null;
            bool   excludeValue = false;
            if (converterParameter != null)
            {
                accounts = ExtractAccounts(converterParameter);
                excludeValue = ExtractExcludeValue(converterParameter);
            }

            // N2 adds group separators and two decimals in the current culture, e.g. 1234.5
            // becomes 1,234.50 under an English culture.
            return m_valueFunc(data, accounts, excludeValue).ToString("N2");
        }

        private Boolean ExtractExcludeValue([NotNull]FieldConverterParameters converterParameter)
        {
            if (!converterParameter.Parameters.TryGetValue("exclude", out string setting))
            {
                return false;
            }

            if (String.IsNullOrEmpty(setting))
            {
                return false;
            }

            // Only these four words switch exclusion on; any other text, such as no or 0, gives
            // false.
            return setting.EqualsAny("1", "yes", "true", "ja");
        }

        private IEnumerable<ts_DataTimeAccount> ExtractAccounts([NotNull]FieldConverterParameters converterParameter)
        {
            if (converterParameter == null || string.IsNullOrEmpty(converterParameter.Item)) return null;

            // Codes are compared ignoring case, so an item of abc|DEF matches the account codes
            // ABC and def, and repeated codes collapse in the set.
            HashSet<String> accountNameLookup = converterParameter.Item.Split('|').ToHashSet(StringComparer.OrdinalIgnoreCase);

            // ToList runs the filter once, so the value function can enumerate the accounts
            // several times without filtering the cache again.
            return ts_evt.DataCache
                         .GetMasterDataList<ts_DataTimeAccount_C, ts_DataTimeAccount>()
                         .Where(a => accountNameLookup.Contains(a.Code))
                         .ToList();
        }


        public override String Name { get; }

        [CanBeNull]
        public override String Description { get; }

        [CanBeNull]
        public override Type SettingsType => null;

        #endregion
    }
}
