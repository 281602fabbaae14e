/*
 * Chooses which price information is output: the price, its price group, both, a price range or a
 * list of prices.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum PriceOutputValue
    {
        /// <summary>
        /// XmlEnum names equal the member names and fix the serialized text, so renaming a member
        /// in code does not change stored settings.
        /// </summary>
        [XmlEnum("Price")]
        Price = 0,
        [XmlEnum("PriceGroup")]
        PriceGroup = 1,
        [XmlEnum("Both")]
        Both = 2,
        [XmlEnum("PriceRange")]
        PriceRange = 3,
        [XmlEnum("ListerOfPrices")]
        ListerOfPrices = 4
    }
}
