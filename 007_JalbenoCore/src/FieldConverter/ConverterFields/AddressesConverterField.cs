/*
 * Renders a list of person addresses taken from the source object as text, or as a count. GetValue
 * accepts a ready AddressesConverterFieldSettings or builds one from FieldConverterParameters. It
 * then filters the addresses through FilterAddresses and renders each remaining entry with its own
 * AddressConverter, joining the pieces with the parameter's separator. Depending on
 * SecretEntriesDisplayStyle, secret entries are dropped, replaced by the placeholder text or
 * rendered normally. The settings classes keep their options in the base Settings object, and one
 * static AddressConverter is shared by all settings instances.
 */
namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Framework.Annotations;
    using Framework.Converter.Interfaces;
    using Framework.Extensions;
    using Framework.Aspose;
    using DataClasses.Personal;
    using ConverterFieldSettings;
    using ConverterFieldSettings.Base;
    using ConverterFields.Base;
    using Tools;

    public class AddressesConverterField<T> : ConverterFieldBase<T>
    {
        /// <summary>
        /// Supplies the raw addresses for a data object; it is called once per GetValue call and
        /// its result is filtered afterwards.
        /// </summary>
        private readonly Func<T, IEnumerable<ts_DataPersonAddress>> m_getAddressesFunc;
        private readonly string                                     m_name;

        public AddressesConverterField([NotNull] Func<T, IEnumerable<ts_DataPersonAddress>> getAddressesFunc, string name = "addresses")
        {
            m_getAddressesFunc = getAddressesFunc;
            m_name             = name;
        }

        public override string Name => m_name;

        public override Type SettingsType => typeof(AddressesConverterFieldSettings);

        public override string GetValue(T              data,
                                        IConverterFieldSetting parameter,
                                        IDictionary<string, object> settingsDictionary)
        {
            // Any other parameter type leaves settings null, and GetValue then returns an empty
            // string.
            var settings = parameter as AddressesConverterFieldSettings;
            if (settings == null && parameter is FieldConverterParameters fieldConverterParameters)
            {
                settings = new AddressesConverterFieldSettings(fieldConverterParameters);
            }

            if (settings == null)
            {
                return string.Empty;
            }

            var contacts = m_getAddressesFunc(data);
            // Filtering runs before the Count check, so under Hide a count leaves out secret
            // entries, while under Placeholder they are still counted.
            contacts = FilterAddresses(contacts, settings);

            var retVal = string.Empty;

            if (settings.XmlSettings.OutoutFunction == OutputFunction.Count)
            {
                // "N0" uses the current culture's group separator and no decimals, so 1234
                // addresses give "1,234" under an English culture.
                return contacts.Count().ToString("N0");
            }

            foreach (var entry in contacts)
            {
                if (entry.IsSecret && settings.XmlSettings.SecretEntriesDisplayStyle == SecretEntriesDisplayStyle.Hide)
                    continue;
                // Under Placeholder a secret entry still takes one slot in the output: with three
                // addresses where the second is secret, the result is the first address, the
                // placeholder and the third, joined with parameter.Seperator.
                if (entry.IsSecret && settings.XmlSettings.SecretEntriesDisplayStyle == SecretEntriesDisplayStyle.Placeholder)
                {
                    retVal = retVal.Add(settings.XmlSettings.Placeholder, parameter.Seperator);
                    continue;
                }

                var contactConverter = new AddressConverter(entry);

                // Each address gets a fresh converter, so the field settings are applied per entry
                // and the results concatenated.
                retVal = retVal.Add(ConverterTools.GetValueViaConverterFieldSetting(parameter, contactConverter), parameter.Seperator);
            }

            return retVal;
        }

        private IEnumerable<ts_DataPersonAddress> FilterAddresses(IEnumerable<ts_DataPersonAddress> addresses, AddressesConverterFieldSettings settings)
        {
            if (settings.XmlSettings.SecretEntriesDisplayStyle == SecretEntriesDisplayStyle.Hide)
            {
                addresses = addresses.Where(ad => !ad.IsSecret);
            }

            // First and Last order by Sort, not by source order: for Sort values 3, 1, 2, First
            // keeps the entry with Sort 1 and Last the one with Sort 3. An empty list stays empty,
            // and GetValue then returns an empty string.
            if (settings.XmlSettings.OutoutFunction == OutputFunction.First)
            {
                addresses = addresses.OrderBy(a => a.Sort).Take(1);
            }

            if (settings.XmlSettings.OutoutFunction == OutputFunction.Last)
            {
                addresses = addresses.OrderBy(a => a.Sort).TakeLast(1);
            }

            return addresses;
        }

        public override string Description => string.Empty;
    }

    public class AddressesConverterFieldSettings : ListConverterFieldSettingBase
    {
        /// <summary>
        /// Shared by all instances through GetConverter; the static constructor builds it over a
        /// null address and advances it once with MoveNext before any instance can use it.
        /// </summary>
        private static readonly AddressConverter Converter;

        static AddressesConverterFieldSettings()
        {
            Converter = new AddressConverter((ts_DataPersonAddress)null);
            Converter.MoveNext();
        }

        [UsedImplicitly]
        public AddressesConverterFieldSettings()
        {
            XmlSettings = new AddressesConverterFieldInnerSettings();
        }

        public AddressesConverterFieldSettings(FieldConverterParameters fcp)
        {
            Seperator = fcp.Separator;

            // Only the presence of these keys counts, not their values. HideSecret takes
            // precedence over UsePlaceholder when both are given; with neither, secret entries are
            // shown.
            bool usePlaceholderParameter = fcp.Parameters.ContainsKey("UsePlaceholder");
            bool hideSecretParameter = fcp.Parameters.ContainsKey("HideSecret");
            // If the key is absent, placeholderParameter stays null and so does Placeholder.
            fcp.Parameters.TryGetValue("Placeholder", out var placeholderParameter);

            XmlSettings = new AddressesConverterFieldInnerSettings
            {
                SecretEntriesDisplayStyle = hideSecretParameter ? SecretEntriesDisplayStyle.Hide :
                                            usePlaceholderParameter ? SecretEntriesDisplayStyle.Placeholder : SecretEntriesDisplayStyle.Show,
                Placeholder = placeholderParameter,
                OutoutFunction = OutputFunction.List
            };
        }

        /// <summary>
        /// Views the base Settings object as the inner settings type; it returns null when Settings
        /// holds some other type.
        /// </summary>
        public AddressesConverterFieldInnerSettings XmlSettings
        {
            get => Settings as AddressesConverterFieldInnerSettings;
            set => Settings = value;
        }

        protected override IConverter GetConverter()
        {
            return Converter;
        }

        /// <summary>
        /// Defaults for a new field: one list column reading the "addressee" path, placeholder
        /// masking of secret entries, and a separator written as the two characters backslash and
        /// n, not a line break.
        /// </summary>
        public override void Configure()
        {
            ListSettings = new List<Framework.Converter.ConverterFieldContentSetting>
            {
                new()
                {
                    Order = 5,
                    OutputFormat = "[Value]",
                    OutputPath   = "addressee"
                },
            };

            XmlSettings.OutoutFunction = OutputFunction.List;
            XmlSettings.SecretEntriesDisplayStyle = SecretEntriesDisplayStyle.Placeholder;
            XmlSettings.Placeholder = "********";
            Seperator = "\\n";
        }
    }

    [UsedImplicitly]
    public class AddressesConverterFieldInnerSettings
    {
        [Localization.LocalizedDisplayName("ComEntryConverterFieldInnerSettings_SecretEntriesDisplayStyle_DisplayName")]
        [Localization.LocalizedDescription("ComEntryConverterFieldInnerSettings_SecretEntriesDisplayStyle_Description")]
        [Localization.LocalizedCategory("Filter")]
        public SecretEntriesDisplayStyle SecretEntriesDisplayStyle { get; set; }

        [Localization.LocalizedDisplayName("ComEntryConverterFieldInnerSettings_Placeholder_DisplayName")]
        [Localization.LocalizedCategory("Filter")]
        public string Placeholder { get; set; }

        [Localization.LocalizedCategory("AddressesConverterFieldInnerSettings_Output_Category")]
        [Localization.LocalizedDisplayName("AddressesConverterFieldInnerSettings_OutputFunction_DisplayName")]
        public OutputFunction OutoutFunction { get; set; }
    }
}
