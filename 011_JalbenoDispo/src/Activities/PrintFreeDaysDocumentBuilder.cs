/*
 * Builds a printable document listing the days of a period on which no matching activity exists,
 * followed by a count. CreateDocument stores the settings in a field, creates the document with
 * the default footer and then fills the body. The settings and document fields therefore belong to
 * the current call, and a later call replaces them. The body queries activities by period, owner
 * groups, stages and base category, groups them by date, and adds a table row for every day of the
 * period that has no entry.
 */
namespace Jalbeno.Dispo.Activities
{
    using System;
    using System.Linq;

    using Jalbeno.Core;
    using Jalbeno.Core.InversionOfControl;
    using Jalbeno.Core.Interfaces;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.DataClasses.Global;
    using Jalbeno.Framework.Document;
    using Jalbeno.Framework.Extensions;

    public class PrintFreeDaysDocumentBuilder
    {
        public TsDocument CreateDocument(PrintFreeDaysSettings settings)
        {
            m_settings = settings;
            InitializeDocument();
            CreateBody();

            return m_document;
        }

        private void CreateBody()
        {
            // The header names rehearsals, and when Performance is set adds performances with a
            // " / " separator.
            string categories = ActivityTypeCategory.Rehearsal.ConvertToString();
            if (m_settings.Performance)
            {
                categories = categories.Add(ActivityTypeCategory.Performance.ConvertToString(), " / ");
            }

            m_document.Elements.Add(
                new TextElement(
                    m_document,
                    string.Format(Properties.Resources.PrintFreeDaysDocumentBuilder_Header, categories, m_settings.Period))
                {
                    Format = TsFormat.DefaultHeaderFormat()
                });

            if (m_settings.Stages != null)
            {
                // Up to three stages are listed by full name, more than three by short name; when
                // Stages is null, no stage line is printed.
                if (m_settings.Stages.Count <= 3)
                {
                    m_document.Elements.Add(
                        new TextElement(
                            m_document,
                            m_settings.Stages.JoinToString(
                                ", ",
                                n => n.Name,
                                string.Empty))
                        {
                            Format = TsFormat.DefaultHeaderFormat()
                        });
                }
                else
                {
                    m_document.Elements.Add(
                        new TextElement(
                            m_document,
                            m_settings.Stages.JoinToString(", ", n => n.ShortName, string.Empty))
                        {
                            Format = TsFormat.DefaultHeaderFormat()
                        });
                }
            }

            var table = new TableElement(m_document, 2)
            {
                Format = TsFormat.DefaultTableFormat()
            };
            // A narrow first column holds the weekday and a wider second column holds the date.
            table.Cols[0].ColWidth = 10;
            table.Cols[1].ColWidth = 40;

            int countFrees = 0;

            ts_DataActivityType_C.ts_BaseCategorys baseCategories;
            
            // Performance with Internal selects AllInternal, and Performance alone selects
            // AllExternal. Without Performance, Internal is ignored and NoPerformances is used.
            if (m_settings.Performance && m_settings.Internal)
            {
                baseCategories = ts_DataActivityType_C.ts_BaseCategorys.AllInternal;
            }
            else if (m_settings.Performance)
            {
                baseCategories = ts_DataActivityType_C.ts_BaseCategorys.AllExternal;
            }
            else
            {
                baseCategories = ts_DataActivityType_C.ts_BaseCategorys.NoPerformances;
            }

            var actually = new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter(m_settings.Period)
            {
                OwnerGroups = m_settings.Groups,
                Stages =
                    m_settings.Stages,
                BaseCategories = baseCategories
            }, null);

            // Keys are the activities' Date values, so a day counts as free only when no
            // activity's Date equals it exactly.
            var activities = actually.GroupBy(n => n.Date).ToDictionary(n => n.Key);

            foreach (var d in m_settings.Period.Days)
            {
                if (!activities.ContainsKey(d))
                {
                    countFrees++;

                    RowElement row = table.AddNewRow();
                    // The weekday abbreviation and the short date follow the current culture's
                    // formats.
                    row.Cells[0].Text = d.ToString("ddd.");
                    row.Cells[1].Text = d.ToString("d");
                }
            }

            m_document.Elements.Add(table);
            // The count is prefixed directly to the resource text; no separator is added here.
            m_document.Elements.Add(new TextElement(m_document, countFrees + Properties.Resources.PrintFreeDaysDocumentBuilder_Summery));
        }

        private void InitializeDocument()
        {
            // OneLinePerTextElement is turned off, and the footer is filled in by the
            // IDocumentBuilder resolved from the container.
            m_document = new TsDocument { OneLinePerTextElement = false };
            var documentBuilder = Dependency.Resolve<IDocumentBuilder>();
            documentBuilder.SetFooterDefault(m_document);
        }

        private TsDocument m_document;

        private PrintFreeDaysSettings m_settings;
    }
}
