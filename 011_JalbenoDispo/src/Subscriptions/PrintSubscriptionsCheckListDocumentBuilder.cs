/*
 * Builds a printable A4 landscape check list for a season. Each selected subscription gets one
 * table row, with its performances in date order across the columns. Every performance cell is
 * checked against the subscription's rules, and violations are drawn in red, canceled performances
 * struck through. CreateDocument drives the flow: it stores the settings, sets up m_document, then
 * CreateBody loads the data through LoadData and fills the table. Subscriptions with more
 * performances than allowed are left out of the table and listed in a note collected in m_note and
 * printed after the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using Jalbeno.Core;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Document;
using static Jalbeno.DataClasses.Dispo.ts_DataActivitySubscription;

namespace Jalbeno.Dispo.Subscriptions;

[SuppressMessage("ReSharper", "StringLiteralTypo")]
public class PrintSubscriptionsCheckListDocumentBuilder
{
    /// <summary>
    /// Shared state filled by CreateDocument and its helpers. m_document must exist before
    /// CreateBody runs, and m_note stays null until the first subscription is left out.
    /// </summary>
    private TsDocument? m_document;
    private SubscriptionsCheckList? m_settings;
    private StringBuilder? m_note;

    /// <summary>
    /// InitializeDocument must come before CreateBody, because the body adds its elements to
    /// m_document.
    /// </summary>
    public TsDocument CreateDocument(SubscriptionsCheckList settings)
    {
        m_settings = settings;

        InitializeDocument();
        CreateBody();

        return m_document;
    }

    private void InitializeDocument()
    {
        m_document = new TsDocument { OneLinePerTextElement = false };
        var margins = m_document.PageMargins;
        margins.Bottom = 8;
        margins.Top = 8;
        margins.Right = 8;
        margins.Left = 8;
        m_document.PaperKind = PaperKind.A4;
        m_document.Landscape = true;
        m_document.OneLinePerTextElement = false;
        (Dependency.Resolve<IDocumentBuilder>() as IDocumentBuilder)!.SetFooterDefault(m_document);
    }

    private List<Tuple<ts_DataSubscription, List<ts_DataActivitySubscription>>> LoadData()
    {
        // Registers the selected subscriptions in the data cache, then loads the activities of all
        // of them in one collection.
        ts_evt.DataCache.AddRangeDataClass<ts_DataSubscriptionType>(m_settings!.Subscriptions);
        var subscriptionActivities = new ts_DataActivitySubscription_C(ts_evt.aktConnection!, m_settings.Subscriptions);
        subscriptionActivities.LoadActivities();
        // A null Variants list means no variant filter.
        var variants = m_settings.Variants?.ToHashSet();

        // Keeps entries that have an activity, drops canceled ones unless WithCanceled is set, and
        // applies the variant filter. The results are grouped by subscription id.
        var activities = subscriptionActivities
            .Where(n => n.Activity != null && (!n.Activity.IsCanceled || m_settings.WithCanceled) &&
                        (variants == null || variants.Contains(n.Activity.Variant)))
            .ToLookup(n => n.SubscriptionId);

        List<Tuple<ts_DataSubscription, List<ts_DataActivitySubscription>>> result = new(m_settings.Subscriptions.Count);
        foreach (var subscription in m_settings.Subscriptions)
        {
            var acts = activities[subscription.SubscriptionId].OrderBy(n => n.Activity!.Date).ToList();

            // A subscription over the limit is left out of the table. For example, with
            // MaxPerformances 10 and 12 activities, the note gets a tab-indented line with the
            // subscription and the count 12. The note's heading text is written only once.
            if (acts.Count > m_settings.MaxPerformances)
            {
                if (m_note == null)
                {
                    m_note = new();
                    m_note.Append(Resources.PrintSubscriptionsCheckListDocumentBuilder_AbosNotInListText);
                }

                m_note.AppendLine();
                m_note.Append("\t");
                m_note.Append(subscription);
                m_note.AppendFormat(Resources.PrintSubscriptionsCheckListDocumentBuilder_AbosNotInListCount,
                    acts.Count);
            }
            else
                result.Add(Tuple.Create(subscription, acts));
        }

        // Rows are ordered by the main subscription's Sort value, then by name, not by the
        // settings order.
        return result.OrderBy(n => n.Item1.SubscriptionMain.Sort).ThenBy(n => n.Item1.Name).ToList();
    }

    private void CreateBody()
    {
        m_document!.Elements.Add(new TextElement(m_document,
            string.Format(Resources.PrintSubscriptionsCheckListDocumentBuilder_ReportHeader,
                m_settings!.Season.Name)));

        TsBorder border = new();
        border.SetForAllDefault();

        TsFormat cellFormat = new()
        {
            Font = ts_evt.DefaultFontTable,
            Border = border,
        };
        // Clones of the base cell format: red text marks a failed check, and a strikeout font
        // marks a canceled performance.
        TsFormat cellFormatWrong = (TsFormat)cellFormat.Clone();
        cellFormatWrong.ForeColor = Color.Red;

        TsFormat cellFormatCanceled = (TsFormat)cellFormat.Clone();
        cellFormatCanceled.Font = new(cellFormatCanceled.Font, FontStyle.Strikeout);

        var subscriptionActivities = LoadData();

        int maxPerformances = subscriptionActivities.Count > 0 ? subscriptionActivities.Max(n => n.Item2.Count) : 0;
        // With no performances at all, no table is added. The note is not added either, because
        // this return comes before it.
        if (maxPerformances == 0)
            return;
        // One column per performance plus the name column, and one row per subscription plus the
        // header row.
        var table = new TableElement(m_document, maxPerformances + 1, subscriptionActivities.Count + 1)
        {
            Format = cellFormat
        };
        table.Format.Border.SetForAllDefault();
        // Integer division spreads 255 over the performance columns; for example, 10 performances
        // give 25 each.
        table.DefaultColWidth = 255 / maxPerformances;
        table.Cols[0].ColWidth = 25d;
        for (int i = 1; i <= maxPerformances; i++)
            table.Rows[0].Cells[i].Text = i.ToString();
        int rowIndex = 0;
        // Row 0 holds the column numbers 1 to maxPerformances, so data starts at row 1.
        rowIndex++;
        // Holds the previous performance's date for the gap check; reset for each subscription.
        var date = default(DateTime);
        foreach (var subscriptionActivity in subscriptionActivities)
        {
            var columnIndex = 1;
            // Because the date is reset to DateTime's default, the first performance of a row is
            // never flagged by the gap check.
            date = default(DateTime);
            table.Rows[rowIndex].Cells[0].Text = subscriptionActivity.Item1.Name;
            if (subscriptionActivity.Item1.SubscriptionMain.WeekDays != DayOfWeekFlag.None)
                table.Rows[rowIndex].Cells[0].Text += "\n(" +
                                                      subscriptionActivity.Item1.SubscriptionMain.WeekDays
                                                          .ConvertToString() + ")";
            // Counts the non-regular activities. Subtracting this count from the column index
            // gives the number that is compared with CountPerformances further down.
            var regularOffset = subscriptionActivity.Item2.Count(n => !n.Activity!.IsRegular);
            foreach (var c in subscriptionActivity.Item2)
            {
                // First part of the cell: the abbreviated weekday, red when the weekday check
                // returns a message. Each check helper returns text, and an empty result is
                // treated as passed.
                TextElement child = new(m_document, c.Activity!.Date.ToString("ddd."))
                {
                    Format = cellFormat
                };

                var subRules = c.Subscription.SubscriptionMain;
                var activity = c.Activity;
                if (activity.ActivityStatus.IsCancelStatus)
                {
                    child.Format = cellFormatCanceled;
                }
                else if (!string.IsNullOrEmpty(CheckWeekday(subRules.WeekDays, activity.Date2,
                             subRules.WeekdayCheckText)))
                {
                    child.Format = cellFormatWrong;
                }

                table.Rows[rowIndex].Cells[columnIndex].ChildElements.Add(child);
                table.Rows[rowIndex].Cells[columnIndex].IsTextWrapped = true;

                child = new(m_document, " " + c.Activity.Date.ToShortDateString())
                {
                    Format = cellFormat
                };
                if (activity.ActivityStatus.IsCancelStatus)
                {
                    child.Format = cellFormatCanceled;
                }
                else
                {
                    // The gap check compares with the previous non-canceled performance of the
                    // same row. For example, with DaysBetween 7, a performance on the 6th after
                    // one on the 1st gives 5 days, which is 7 or less, so it is flagged with the
                    // wrong-time text.
                    if (c.Activity.Date.Subtract(date).Days <= c.Subscription.SubscriptionMain.DaysBetween)
                    {
                        child.Format = cellFormatWrong;
                        child.Text += Resources.PrintSubscriptionsCheckListDocumentBuilder_WrongTime;
                    }

                    // The date is updated only here, so canceled performances are skipped in the
                    // gap check.
                    date = c.Activity.Date;

                    if (!string.IsNullOrEmpty(IsHolidayCountManual(subRules.NotOnBankHolidays, activity.Date2)))
                    {
                        child.Format = cellFormatWrong;
                        child.Text += Resources.PrintSubscriptionsCheckListDocumentBuilder_NoBankHoliday;
                    }

                    if (!string.IsNullOrEmpty(CheckSchoolHoliday(c.Subscription, activity.Date2, c.Activity.ActivityId)))
                    {
                        child.Format = cellFormatWrong;
                        child.Text += Resources.PrintSubscriptionsCheckListDocumentBuilder_SchoolHolidays;
                    }

                    // The count rules get the selected variants. Any message they return is
                    // appended to the date text as it stands.
                    string message = CheckCountRules(c.Subscription, activity, m_settings.Variants, true);
                    if (!string.IsNullOrEmpty(message))
                    {
                        child.Format = cellFormatWrong;
                        child.Text += message;
                    }

                    if (!string.IsNullOrEmpty(CheckPremiere(subRules.OnPremiere, activity.ActivityType.IsPremiere)))
                    {
                        child.Format = cellFormatWrong;
                        child.Text += c.Activity.ActivityType.PrintName;
                    }
                }

                table.Rows[rowIndex].Cells[columnIndex].ChildElements.Add(child);
                // The time-of-day, performance-count, main/sub-subscription and seat checks sit
                // outside the canceled branch, so they also run for canceled performances.
                if (!string.IsNullOrEmpty(CheckTimeOfDay(subRules.TimeOfDayRule, activity.Period)))
                    table.Rows[rowIndex].Cells[columnIndex].ChildElements.Add(
                        new TextElement(m_document, " " + c.Activity.Start.ToShortTimeString())
                        {
                            Format = cellFormatWrong
                        });
                // For example, with CountPerformances 8 and 2 non-regular activities, column 11
                // gives 9, which is over 8, so " 9" plus the number-performance text is added. A
                // CountPerformances of 0 turns this check off.
                if (c.Subscription.SubscriptionMain.CountPerformances > 0 &&
                    columnIndex - regularOffset > c.Subscription.SubscriptionMain.CountPerformances)
                    table.Rows[rowIndex].Cells[columnIndex].ChildElements.Add(
                        new TextElement(m_document,
                            " " + (columnIndex - regularOffset) +
                            Resources.PrintSubscriptionsCheckListDocumentBuilder_NumberPerformance)
                        {
                            Format = cellFormatWrong
                        });
                if (!string.IsNullOrEmpty(CheckChild(c.Subscription, activity)))
                    table.Rows[rowIndex].Cells[columnIndex].ChildElements.Add(
                        new TextElement(m_document,
                            " " + Resources.PrintSubscriptionsCheckListDocumentBuilder_MainAndSubSubscription)
                        {
                            Format = cellFormatWrong
                        });
                if (!string.IsNullOrEmpty(CheckSeats(c.Subscription, activity)))
                    table.Rows[rowIndex].Cells[columnIndex].ChildElements.Add(
                        new TextElement(m_document, " " + Resources.PrintSubscriptionsCheckListDocumentBuilder_Seats)
                        {
                            Format = cellFormatWrong
                        });

                // Last part: the title on its own line. The double-production check runs only when
                // the settings ask for it and the performance is not canceled, and its message is
                // added in parentheses.
                child = new(m_document, Environment.NewLine + c.Activity.Title)
                {
                    Format = cellFormat
                };
                if (activity.ActivityStatus.IsCancelStatus)
                {
                    child.Format = cellFormatCanceled;
                }
                else if (m_settings.CheckDoubleProductions)
                {
                    var extra = CheckDouble(c.Subscription, activity, true);
                    if (!string.IsNullOrEmpty(extra))
                    {
                        child.Format = cellFormatWrong;
                        child.Text += string.Format(" ({0})", extra);
                    }
                }

                table.Rows[rowIndex].Cells[columnIndex].ChildElements.Add(child);
                columnIndex++;
            }

            // Missing performances are marked in red. For example, with CountPerformances 8 and 5
            // entries, cells 6 to 8 get the not-scheduled text. Math.Min keeps the filler inside
            // the table's columns.
            if (columnIndex - 1 < subscriptionActivity.Item1.SubscriptionMain.CountPerformances)
            {
                for (
                    int i = columnIndex;
                    i <= Math.Min(subscriptionActivity.Item1.SubscriptionMain.CountPerformances, maxPerformances);
                    i++)
                    table.Rows[rowIndex].Cells[i].ChildElements.Add(
                        new TextElement(m_document,
                            Resources.PrintSubscriptionsCheckListDocumentBuilder_NotSheduled)
                        {
                            Format = cellFormatWrong
                        });
            }

            rowIndex++;
        }

        m_document.Elements.Add(table);

        // The note on left-out subscriptions is printed after the table only when at least one
        // subscription exceeded the limit.
        if (m_note == null)
            return;
        TextElement note = new(m_document, m_note.ToString());
        m_document.Elements.Add(note);
    }
}
