/*
 * Turns an activity into the price text for the "priceGroup" converter field. The text is the
 * special free price, the price group name, or a range or list of the season's ticket prices.
 * GetValue checks the setting types and picks a helper by the configured output value. Both tries
 * the special price first and falls back to the price group. GetPriceGroup may add a default list
 * setting to the setting object it is given, so that default stays on the object for later calls.
 */
#pragma warning disable

using System.Collections.Generic;
using System.Linq;

using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
  public class PriceGroupConverterField : Base.ConverterFieldBase<ts_DataActivity>
  {
    public override string Name => @"priceGroup";
    public override string Description => Properties.Resources.PriceGroupConverterField_Description;
    public override System.Type SettingsType => typeof(PriceGroupConverterFieldSetting);

    public override string GetValue(ts_DataActivity data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
    {
      // If the setting or its inner setting has an unexpected type, the field yields an empty
      // string instead of throwing.
      if ((parameter is not PriceGroupConverterFieldSetting priceGroupConverterFieldSetting) ||
          (priceGroupConverterFieldSetting.Settings is not PricegroupConverterFieldInnerSetting innerSettings))
        return string.Empty;

      switch (innerSettings.OutputValue)
      {
        case PriceOutputValue.Price :
          return GetSpecialPrice(data);
        case PriceOutputValue.PriceGroup :
          return GetPriceGroup(data, parameter);
        case PriceOutputValue.Both :
        {
          string price = GetSpecialPrice(data);
          // A null or empty special price falls back to the price group.
          if (string.IsNullOrEmpty(price))
            price = GetPriceGroup(data, parameter);
          return price;
        }
        case PriceOutputValue.PriceRange :
        case PriceOutputValue.ListerOfPrices :
          // Both modes share one helper; the flag makes it join every price instead of showing
          // only the lowest and highest.
          return GetPriceRange(data, innerSettings, innerSettings.OutputValue == PriceOutputValue.ListerOfPrices);

        default :
          return string.Empty;
      }
    }

    /// <summary>
    /// Returns a price range or value from the priceCategory and the seating plan of the activity, if no special free price is set.
    /// </summary>
    private static string GetPriceRange(ts_DataActivity activity, [NotNull] PricegroupConverterFieldInnerSetting settings, bool list)
    {
      // A special free price overrides the computed prices in both range and list modes.
      if (activity.AuffDetails != null && !string.IsNullOrEmpty(activity.AuffDetails.SpecialFreePrice))
        return activity.AuffDetails.SpecialFreePrice;

      ts_DataSeason season = activity.Season;
      ts_DataPriceCategory priceCategory = activity.EffectivPriceCategory;
      ts_DataSeatingPlan seatingPlan = activity.SeatingPlan;
      if (season == null || priceCategory == null || seatingPlan == null)
        return string.Empty;

      // Ticket prices are looked up by the seating plan's id in the season's dictionary; a plan
      // with no entry gives an empty string.
      if (!season.SeasonPriceBySeatPlanId.TryGetValue(seatingPlan.SeatingPlanId, out List<ts_DataTicketPrice> prices))
        return string.Empty;

      // A single price is printed on its own, with no separator.
      if (prices.Count == 1)
        return prices[0].PriceValue.ToString(settings.NumberFormat);

      // Example: prices 30, 10 and 20 with separator ", " give "10, 20, 30", each formatted with
      // NumberFormat.
      if (list)
        return prices.OrderBy(n => n.PriceValue).JoinToString(settings.Separator, n => n.PriceValue.ToString(settings.NumberFormat));

      // Example: prices 30, 10 and 20 with separator " - " give "10 - 30".
      return prices.Min(n => n.PriceValue).ToString(settings.NumberFormat)
             + settings.Separator
             + prices.Max(n => n.PriceValue).ToString(settings.NumberFormat);
    }

    /// <summary>
    /// Returns the price group name or name path of the activity in relation to the activity priceCategory.
    /// </summary>
    private static string GetPriceGroup([NotNull] ts_DataActivity data, [NotNull] IConverterFieldSetting settings)
    {
      if (data.EffectivPriceCategory != null)
      {
        // Set standard value configuration, if empty
        if (settings.ListSettings.Count == 0)
          settings.ListSettings.Add(new Framework.Converter.ConverterFieldContentSetting { OutputFormat = "[Value]", OutputPath = "name" });

        // The converter is given a one-element list that holds only the activity's effective price
        // category.
        var priceGroupConverter = new PriceGroupConverter(new List<ts_DataPriceCategory> { data.EffectivPriceCategory });

        return Tools.ConverterTools.GetValueViaConverterFieldSetting(settings, priceGroupConverter);
      }

      return string.Empty;
    }

    /// <summary>
    /// Returns the special free price of the activity.
    /// </summary>
    private static string GetSpecialPrice([NotNull] ts_DataActivity data)
    {
      if (data.AuffDetails != null)
        return data.AuffDetails.SpecialFreePrice;

      return string.Empty;
    }

    public override PreloadSection? DataToPreload => PreloadSection.SpecialFreePrice;
  }
}
