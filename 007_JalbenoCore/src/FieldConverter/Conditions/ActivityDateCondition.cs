/*
 * Filters activity records by the shared activity criteria and then by the weekday of their date.
 * The lambda first runs ActivityCondition.CheckCondition with this instance's own production
 * dictionary, and only when that returns true applies the DaysOfWeek list from the
 * ActivityDateRule held in Rule.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Jalbeno.Core.Localization;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework.Conditions;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.Conditions
{
    public class ActivityDateCondition : Condition
    {
        /// <summary>
        /// Passed by ref, so the dictionary that CheckCondition creates for the
        /// following-performance check is kept here and remembers first performances across all
        /// calls on this instance.
        /// </summary>
        private Dictionary<int, int> m_alreadyUsedProductionIds;

        public ActivityDateCondition()
        {
            SerializableRule = new ActivityDateRule();
        }

        public override Func<object, bool> ObjectRuleFunc => a =>
        {
            if (!(a is ts_DataActivity activity))
            {
                return false;
            }
            // With Negate set, true from CheckCondition means some criterion failed; the day check
            // below then gives true only if days are listed and the date's day is not among them.
            if (!ActivityCondition.CheckCondition(activity, SerializableRule, ref m_alreadyUsedProductionIds))
            {
                return false;
            }
            // An empty day list puts no limit on the day.
            if (SerializableRule.DaysOfWeek.Count > 0 &&
                !activity.Date.DayOfWeek.EqualsAny(SerializableRule.DaysOfWeek))
            {
                return SerializableRule.Negate;
            }
            return !SerializableRule.Negate;
        };

        public ActivityDateRule SerializableRule
        {
            get => Rule as ActivityDateRule;
            set => Rule = value;
        }
    }

    public class ActivityDateRule : ActivityRule
    {
        public ActivityDateRule()
        {
            DaysOfWeek = new CollectionWithFunctions<DayOfWeek>();
        }

        [LocalizedCategory("RuleCategoryCaption")]
        [LocalizedDisplayName("ActivityDateRule_DaysOfWeek_DisplayName")]
        [Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<DayOfWeek>, TS_Framework.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<DayOfWeek>, TS_Framework.Forms")]
        [XmlElement("DaysOfWeek")]
        public CollectionWithFunctions<DayOfWeek> DaysOfWeek { get; set; }

        public override string ToString()
        {
            var s = base.ToString();
            if (DaysOfWeek.Count > 0)
            {
                s = s.Add(string.Format(Resources.ActivityDateRule_ToString_DaysOfWeekFormat, DaysOfWeek.Count), " ");
            }
            return s;
        }
    }
}
