/*
 * Holds the anniversary values an anniversary field filters on, as a collection of Anniversary
 * items with their own captions. The constructor wraps each given int in an Anniversary, and
 * AnniverdariesInt turns the collection back into plain ints.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Core.FieldConverter.Settings;

public class AnniversaryConverterFieldInnerSettings
{
    public AnniversaryConverterFieldInnerSettings(IList<int> anniversaries)
    {
        // Each item's caption puts its Value into the localized display format. The second
        // delegate returns the same description for every item.
        this.Anniversaries = new CollectionWithFunctions<Anniversary>(aa => string.Format(AnniversaryConverterFieldInnerSettings_SR.AnniversaryDisplayFormat, aa.Value), aa => AnniversaryConverterFieldInnerSettings_SR.AnniversaryDescription);
        foreach (int anniversary in anniversaries)
            this.Anniversaries.Add(new Anniversary { Value = anniversary });
    }

    /// <summary>
    /// Starts with an empty list of anniversaries.
    /// </summary>
    public AnniversaryConverterFieldInnerSettings() : this(new List<int>())
    {
    }

    [LocalizedDisplayName("TaskAreas_Caption")]
    [LocalizedCategory("Filter")]
    [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
    public CollectionWithFunctions<Anniversary> Anniversaries { get; set; }

    [Browsable(false)]
    public IList<int> AnniverdariesInt
    {
        // Builds a new list on every get, in collection order. Example: items with values 10 and
        // 25 give [10, 25], and changes to the returned list do not reach Anniversaries.
        get
        {
            List<int> intList = new List<int>();
            foreach (Anniversary anniversary in (List<Anniversary>) this.Anniversaries)
                intList.Add(anniversary.Value);
            return intList;
        }
    }
}
