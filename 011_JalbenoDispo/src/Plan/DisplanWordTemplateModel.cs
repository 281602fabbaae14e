/*
 * Bundles the inputs for rendering a daily schedule into a Word document and prepares per-section
 * data for it. A static helper picks the document's editing language from the current event's
 * country. Each section object copies its settings from a stored section record at construction,
 * keeps the column and activity lists it is given, and turns its print-collective setting into a
 * role category on demand.
 */
using System;
using System.Collections.Generic;
using Aspose.Words.Loading;
using Jalbeno.Core.DataModel;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Dispo.Plan
{
    /// <summary>
    /// Plain container with settable properties and no checks, so callers must fill every property
    /// before use.
    /// </summary>
    public class DailyScheduleModel
    {
        public IEnumerable<ScheduleData> ScheduleDatas { get; set; }
        public IEnumerable<DailyScheduleSection> Sections { get; set; }
        public Core.DailySchedulePlanConfiguration Config { get; set; }
        public Aspose.Words.DocumentBuilder Builder { get; set; }
    }  

    public static class WordLanguageHelper
    {
        /// <summary>
        /// Reads the country code of the event held in global state, so that event and its country
        /// must be set before calling.
        /// </summary>
        public static int GetLanguageId()
        {
            var language = EditingLanguage.German;
            // Codes not listed keep the German default; for example "DE" or "US" both yield
            // German, while "NL" and "BL" share Dutch.
            switch (DataClasses.Global.ts_evt.Country.TwoLetterCode)
            {
                case "AT":
                    language = EditingLanguage.GermanAustria;
                    break;
                case "CZ":
                    language = EditingLanguage.Czech;
                    break;
                case "CH":
                    language = EditingLanguage.GermanSwitzerland;
                    break;
                case "FR":
                    language = EditingLanguage.French;
                    break;
                case "NL":
                case "BL":
                    language = EditingLanguage.Dutch;
                    break;
                case "FI":
                    language = EditingLanguage.EnglishUK;
                    break;
            }

            // Returns the enum's underlying numeric value rather than the enum itself.
            return (int) language;
        }
    }    
    
    public class DailyScheduleSection
    {
        /// <summary>
        /// Fixed after construction, since every property has a private setter; the lists are kept
        /// as passed in.
        /// </summary>
        public DailyScheduleSection(ts_DataDailyScheduleSections section, IEnumerable<ts_DataPlanColumn> columns, 
            IEnumerable<ts_DataActivity> collectiveActivities, IEnumerable<ts_DataActivity> activities,
            DateTime date, DailyScheduleSectionType type)
        {
            this.PlanColumns = columns;
            this.Activities = activities;
            this.CollectiveActivities = collectiveActivities;
            // Passing false means the caption is just the section name, without the date.
            this.Caption = GetCaption(section, date, false);
            this.PageBreak = section.PageBreak;
            this.Sort = section.Sort;
            this.Collective = section.PrintCollective;
            this.Date = date;
            this.Sect = section;
            this.Type = type;
        }

        /// <summary>
        /// With withDate true the long date string, which follows the current culture, is appended
        /// after the name through AddWithSpace.
        /// </summary>
        private string GetCaption(ts_DataDailyScheduleSections section, DateTime date, bool withDate)
        {
            string result = section.Name;
            if (withDate) result = result.AddWithSpace(date.ToLongDateString());

            return result;
        }

        public IEnumerable<ts_DataPlanColumn> PlanColumns { get; private set; }
        public IEnumerable<ts_DataActivity> Activities { get; private set; }
        public IEnumerable<ts_DataActivity> CollectiveActivities { get; private set; }
        public string Caption { get; private set; }
        public bool PageBreak { get; private set; }
        public int Sort { get; private set; }
        public DailyScheduleSectionCollective Collective { get; private set; }
        public DateTime Date { get; private set; }
        public ts_DataDailyScheduleSections Sect { get; private set; }
        public DailyScheduleSectionType Type { get; private set; }

        /// <summary>
        /// Derived on every read from Collective, e.g. Runners gives RunnersOnCourse; any value
        /// without a case returns null.
        /// </summary>
        public RoleTypeCategory? CollectiveType
        {
            get
            {
                switch (this.Collective)
                {
                    case DailyScheduleSectionCollective.Runners:
                        return RoleTypeCategory.RunnersOnCourse;
                    case DailyScheduleSectionCollective.Helpers:
                        return RoleTypeCategory.OrganizerHelper;
                    case DailyScheduleSectionCollective.Judges:
                        return RoleTypeCategory.JudgeOnCourse;
                    case DailyScheduleSectionCollective.Starter:
                        return RoleTypeCategory.OrganizerController;
                }

                return null;
            }
        }
    }
}
