/*
 * Defines the Anniversary item and the type converter that gives it text in property grids.
 * AnniversaryConverter handles conversion to string in three cases. A collection of anniversaries
 * returns its own ToString, a single anniversary is formatted with the localized display format,
 * and anything else goes to ExpandableObjectConverter.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.Localization;

namespace Jalbeno.Core.FieldConverter.Settings;

[TypeConverter(typeof(AnniversaryConverter))]
public class Anniversary
{
    [LocalizedDisplayName("Value")]
    public int Value { get; set; }
}

internal class AnniversaryConverter : ExpandableObjectConverter
{
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        if (destinationType == typeof(string))
        {
            if (value is Collection<Anniversary> collection)
            {
                return collection.ToString();
            }

            if (value is Anniversary ann)
            {
                return string.Format(AnniversaryConverterFieldInnerSettings_SR.AnniversaryDisplayFormat, ann.Value);
            }
        }

        // Other targets and values keep the expandable behaviour, so an item can still be opened
        // to edit Value.
        return base.ConvertTo(context, culture, value, destinationType);
    }
}
