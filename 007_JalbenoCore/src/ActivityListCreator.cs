/*
 * Builds columns and content entries on a plan layout, and attaches converter settings for date,
 * times, production number and subscription fields. Each typed builder first calls CreateContent
 * with a fixed field name. It then fills a settings object and stores the string that the
 * serializer service returns in the content's ConverterSettings. The serializer service is fetched
 * once in the constructor and reused by every builder.
 */
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;
using Jalbeno.Core.FieldConverter.Tools;

namespace Jalbeno.Core;
public class ActivityListCreator : IActivityListCreator
{
  /// <summary>
  /// Set once from ConverterTools at construction and shared by every settings-writing builder
  /// below.
  /// </summary>
  private readonly IConverterFieldSettingsSerializerService m_serializerService;
  public ActivityListCreator()
  {
    m_serializerService = ConverterTools.ConverterFieldSettingsSerializerService;
  }
  public ts_DataPlanColumn CreateColumn(ts_DataPlanLayout plan, string header, int width)
  {
    // The column is added to plan.PlanCols before its width is set, so the returned column is
    // already part of the plan.
    var col = plan.PlanCols.Add(header);
    col.ColumnWidth = width;
    return col;
  }
  public ts_DataPlanColumnContent CreateContent(ts_DataPlanColumn col, string fieldname, bool footer = false)
  {
    // With the default footer false the content goes into the column's Layout; only an explicit
    // true puts it into Footer.
    if (!footer)
      return col.Layout.Add(fieldname);
    
    return col.Footer.Add(fieldname);
  }
  public ts_DataPlanColumnContent CreateDateContent(ts_DataPlanColumn col, string format)
  {
    // The typed builders never pass footer, so their content always lands in the layout, never the
    // footer.
    var content = CreateContent(col, "date");
    var settings = new DynamicDateTimeConverterFieldSetting()
    {
      XmlSetting = new DynamicDateTimeConverterFieldInnerSetting()
      {
        DateTimeFormat = format
      }
    };
    // The settings type is passed explicitly alongside the object.
    content.ConverterSettings = m_serializerService.GetSettingsString(settings, typeof(DynamicDateTimeConverterFieldSetting));
    return content;
  }
  public ts_DataPlanColumnContent CreateTimesContent(ts_DataPlanColumn col, ts_TimeFormat format)
  {
    var content = CreateContent(col, "times");
    var settings = new DateTimeFormatConverterFieldSetting()
    {
      XmlSetting = new DateTimeFormatConverterFieldInnerSetting()
      {
        TimeFormat = format
      }
    };
    content.ConverterSettings = m_serializerService.GetSettingsString(settings, typeof(DateTimeFormatConverterFieldSetting));
    return content;
  }

  public ts_DataPlanColumnContent CreateProductionNoContent(ts_DataPlanColumn col, string fieldformat, bool allSeasons)
  {
    var content = CreateContent(col, "ProductionNo");
    // ContentFormat is set only for production numbers; the other builders leave it untouched.
    content.ContentFormat = fieldformat;
    // OnlyActSeason is the inverse of allSeasons, so allSeasons true yields OnlyActSeason false.
    var settings = new ProductionNoConverterFieldSetting()
    {
      XmlSettings = new ProductionNoConverterFieldInnerSetting()
      {
        OnlyActSeason = !allSeasons
      }
    };
    content.ConverterSettings = m_serializerService.GetSettingsString(settings, typeof(ProductionNoConverterFieldSetting));
    return content;
  }

  public ts_DataPlanColumnContent CreateSubscriptionContent(ts_DataPlanColumn col, string innerfield)
  {
    var content = CreateContent(col, "subscriptions");

    var settings = new SubscriptionsConverterFieldSettings()
    {
      SettingXml = new SubscriptionConvererFieldInnerSettings()
      {
        OutputStyle = SubscriptionOutputStyle.SubscriptionOrEmpty
      },
      ListSettings = new List<ConverterFieldContentSetting>()
      {
        new ConverterFieldContentSetting()
        {
          OutputFormat = "[Value]",
          OutputPath = innerfield
        }
      },
      Seperator = " / "
    };

    content.ConverterSettings = m_serializerService.GetSettingsString(settings, typeof(SubscriptionsConverterFieldSettings));
    return content;
  }

}
