/*
 * Stores the year calendar view's display and print options under the XML root
 * CalendarViewSettings. From these it derives a page setup and the subject format string for
 * activities. PageSettings packs the three print fields into one object and unpacks them on set.
 * CreateSubjectFormat combines the display flags with an ActivityFilter, and Clone copies through
 * an XML round-trip.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Schedule
{
    [XmlRoot(ElementName = "CalendarViewSettings")]
    public class ScheduleYearViewSettings : ICloneable
    {
        /// <summary>
        /// YearViewMonthCount and the Show flags are not set here, so they start at 0 and false.
        /// </summary>
        public ScheduleYearViewSettings()
        {
            PrintPaperKind = PaperKind.A4;
            PrintLandscape = true;
            ActivityCounting = ActivityCounting.Performances;
        }

        [XmlElement("AutoResize")]
        public bool AutoResize { get; set; }
        [XmlElement("YearViewMonthCount")]
        public int YearViewMonthCount { get; set; }
        [XmlElement("ShowSubscriptions")]
        public bool ShowSubscriptions { get; set; }
        [XmlElement("ShowProductionNo")]
        public bool ShowProductionNo { get; set; }
        [XmlElement("ShowStartTime")]
        public bool ShowStartTime { get; set; }
        [XmlElement("ShowEndTime")]
        public bool ShowEndTime { get; set; }
        [XmlElement("PrintPaperKind")]
        public PaperKind PrintPaperKind { get; set; }
        [XmlElement("PrintLandscape")]
        public bool PrintLandscape { get; set; }
        [XmlElement("Margins")]
        public Margins Margins { get; set; }
        /// <summary>
        /// Serialized under the element name CountAppointments, which differs from the property
        /// name.
        /// </summary>
        [XmlElement("CountAppointments")]
        public ActivityCounting ActivityCounting { get; set; }

        [XmlIgnore]
        [NotNull]
        public Framework.PageSettings PageSettings
        {
            // Builds a new object on every read. With no stored Margins it uses 5 on each side,
            // and that value is not written back to Margins.
            get
            {
                return new Framework.PageSettings
                           {
                               Margins = Margins ?? new Margins(5, 5, 5, 5),
                               LandScape = PrintLandscape,
                               PaperKind = PrintPaperKind
                           };
            }
            set
            {
                Margins = value.Margins;
                PrintLandscape = value.LandScape;
                PrintPaperKind = value.PaperKind;
            }
        }

        /// <summary>
        /// Builds the format from tokens: '&gt;' when the categories mix public and non-public
        /// types, then stage.shortname, subscriptions and productionno, each passed to Add with
        /// '|'. Example: mixed categories, stages A and B, ShowSubscriptions on and
        /// ShowProductionNo off give '&gt;' followed by stage.shortname and subscriptions.
        /// </summary>
        public string CreateSubjectFormat(ActivityFilter af)
        {
            string format = string.Empty;

            if (af.Categories != null)
            {
                if (af.Categories.Any(n => n.IsPublic))
                {
                    if (af.Categories.Any(n => !n.IsPublic))
                    {
                        format += ">";
                    }
                }
            }
            
            var stages = af.GetStages();
            // The stage name is added when GetStages returns null or more than one stage; with
            // exactly one stage or none it is left out.
            if (stages != null)
            {
                if (stages.Count() > 1)
                {
                    format = format.Add("stage.shortname", "|");
                }
            } else
            {
                format = format.Add("stage.shortname", "|");
            }


            if (ShowSubscriptions)
            {
                format = format.Add("subscriptions", "|");
            }

            if (ShowProductionNo)
            {
                format = format.Add("productionno", "|");
            }
            return format;
        }

        public ScheduleYearViewSettings Clone()
        {
            return ts_Serialization.DeserializeFromXmlString<ScheduleYearViewSettings>(ts_Serialization.SerializeToXmlString(this));
        }
        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
