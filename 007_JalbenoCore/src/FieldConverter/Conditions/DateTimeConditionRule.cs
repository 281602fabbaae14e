/*
 * Stores the weekdays a DateTimeCondition accepts and serializes them as a DaysOfWeek element.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Conditions;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.Conditions
{
  public class DateTimeConditionRule : ConditionRule
  {
    public DateTimeConditionRule()
    {
      // Created here so the condition and ToString can use the list without a null check.
      DaysOfWeek = new CollectionWithFunctions<DayOfWeek>();
    }

    [LocalizedCategory("RuleCategoryCaption")]
    [LocalizedDisplayName("DateTimeConditionRule_WeekdayDisplayName")]
    [Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<DayOfWeek>, TS_Framework.Forms", typeof(UITypeEditor))]
    [TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<DayOfWeek>, TS_Framework.Forms")]
    [XmlElement("DaysOfWeek")]
    public CollectionWithFunctions<DayOfWeek> DaysOfWeek { get; set; }

    public override string ToString()
    {
      // The summary is the day names joined by a comma and space; for example Monday and Friday
      // give Monday, Friday.
      return DaysOfWeek.JoinToString(", ", a => a.ToString());
    }
  }
}
