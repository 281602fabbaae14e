/*
 * Builds a vacation report as a TsDocument. The data object is resolved from the container, given
 * the settings, and asked for per-person data for the selected contracts and period. Each person
 * who is not filtered out gets one table: a caption row with name, personnel number and one column
 * per non-free time account, then one row per entry. An optional sum row and optional entitlement
 * lines follow. Rows are added ahead of use, so every table ends with an empty row that is
 * included in its row group.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Report;
using Jalbeno.Perso.Rapport;
using System; // exposes Math

namespace Jalbeno.Perso.Print;

/// <summary>
/// Einstellungen für den Urlaubsbericht.
/// </summary>
public class UrlaubReportSettings
{
    /// <summary>
    /// Accounts listed here are removed from the report columns through Except.
    /// </summary>
    public List<ts_DataTimeAccount> FreeAccount { get; set; } = new List<ts_DataTimeAccount>();
    public List<ts_DataTimeAccount> TimeAccounts { get; set; } = new List<ts_DataTimeAccount>();
    public bool AddEmptyEntries { get; set; }
    public bool ShowVacationData { get; set; }
    public bool ShowSums { get; set; }
    public bool ShowEmptyEntries { get; set; }
    public bool UseBrokenCountAlgorithm { get; set; }
    /// <summary>
    /// A person is skipped when the total of their per-account sums is below this value. For
    /// example, sums of 3 and 2 make 5, which is skipped when MinCount is 6.
    /// </summary>
    public int MinCount { get; set; }
}


/// <summary>
/// Erzeugt einen Urlaubsbericht in einem TsDocument
/// </summary>
public class UrlaubsReportBuilder
{
    /// <summary>
    /// Formats an entry's from and to dates as day.month.year separated by a dash.
    /// </summary>
    private const string EntryPeriodFormat = "{0:dd.MM.yyyy} - {1:dd.MM.yyyy}";
    private UrlaubsReportData m_vacationData;
    /// <summary>
    /// Same object as the settings argument. It is read for ShowSums and ShowVacationData.
    /// </summary>
    private UrlaubReportSettings m_settings;
    /// <summary>
    /// Kept so that the entitlement lines can compare against the report period's start.
    /// </summary>
    private RalviViaDocumentParameter m_parameter;

    public static string Caption => Jalbeno.Perso.Properties.Resources.UrlaubsReport_ReportName; // Urlaubsbericht

    public TsDocument CreateDocument(RalviViaDocumentParameter parameter, UrlaubReportSettings settings)
    {
        m_settings = settings;   // Diese Klasse liefert sonst Defaults bei denen das FrontEnd nix weiss
        m_parameter = parameter; // Dieses Systemweit.
        // A fresh data object is resolved for each call. It receives the settings before FetchData
        // runs.
        m_vacationData = Core.InversionOfControl.Dependency.Resolve<UrlaubsReportData>();
        m_vacationData.Settings = settings;

        // Daten vorbereiten
        var allPersons = m_vacationData.FetchData(parameter.Contracts, parameter.Period.Period, settings.UseBrokenCountAlgorithm);
        // Urlaubsbuchungen ohne Freizeiten ausblenden
        var items = m_vacationData.TimeAccounts.Except(settings.FreeAccount).ToList();

        // Dokument/Tabelle initialisieren
        var doc = new TsDocument();
        doc.AddHeader(
                string.Format(Jalbeno.Perso.Properties.Resources.UrlaubsReport_PageHeaderFormat, parameter.DescriptionOfSelection, items.JoinToString(", ", a => a.Name))
                , parameter.Period.ToString()); // Seitenüberschrift "Personal in Urlaubsabrechnung (mit/ohne Anspruch)"
        // A text element holding a vertical tab separates the header from the first table.
        doc.Elements.Add(new TextElement(doc, "\v"));

        foreach (var person in allPersons)
        {
            // Wenn keine summe grösser als min count abgebrochen werden.
            if (person.Summen.Sum(s => s.Value) < settings.MinCount)
                continue;
            int currentRow = 0;
            // Two fixed columns hold the person, followed by one column per remaining account.
            TableElement tbl = new TableElement(doc, items.Count + 2, 1);
            tbl.Format.Font = Jalbeno.DataClasses.Global.DefaultReportFonts.DefaultTableFont;
            tbl.Rows[currentRow].Format.Border.Bottom = TsBorderLine.GetDefaultBorder();
            tbl.Rows[currentRow].Cells[0].Text = person.Vetrag.Person.Fullname;
            tbl.Rows[currentRow].Cells[0].Format.Font = DefaultReportFonts.DefaultBoldFont;
            tbl.Cols[0].ColWidth = 40;
            tbl.Rows[currentRow].Cells[1].Text = person.Vetrag.Person.PersonnelNo;
            tbl.Rows[currentRow].Cells[1].Format.Font = DefaultReportFonts.DefaultBoldFont;
            tbl.Cols[1].ColWidth = 30;
            // The paper width minus the fixed 40 + 30 is split evenly among the accounts. For
            // example, 190 with 4 accounts gives 30 each.
            double width = (doc.GetPaperWith() - 70) / Math.Max(items.Count, 1); // Sicherheitshalber 1 als Min Wert angeben
            int c = 0;
            foreach (ts_DataTimeAccount item in items)
            {
                tbl.Rows[currentRow].Cells[c + 2].Text = item.Name;
                tbl.Rows[currentRow].Cells[c + 2].Format.HorizontalAlignment = HAlign.Center;
                tbl.Cols[c + 2].ColWidth = width;
                c++;
            }
            tbl.AddNewRow();
            currentRow++;
            if (person.HasEintraege)
            {
                foreach (UrlaubsReportData.Eintrag eintrag in person.Eintraege)
                {
                    tbl.Rows[currentRow].Cells[0].Text = string.Format(EntryPeriodFormat, eintrag.Von, eintrag.Bis);
                    // When all three absence statuses are equal, one name is shown, or an empty
                    // text when they are null. Otherwise all three are joined with commas.
                    if( eintrag.Aztyp1 == eintrag.Aztyp2 && eintrag.Aztyp1 == eintrag.Aztyp3 )
                    {
                        tbl.Rows[currentRow].Cells[1].Text = (eintrag.Aztyp1 == null) ? string.Empty : eintrag.Aztyp1.Name;
                    } else
                    {
                        tbl.Rows[currentRow].Cells[1].Text = new IAbsentStatus[] {
                            eintrag.Aztyp1,
                            eintrag.Aztyp2,
                            eintrag.Aztyp3
                        }.JoinToString(", ", a => a?.Name, JoinToStringOptions.All);
                    }
                    var step = 0;
                    foreach (ts_DataTimeAccount item in m_vacationData.TimeAccounts.Except(settings.FreeAccount))
                    {
                        var value = eintrag.GetAnzahl(item);
                        // Minute-based accounts whose unit is not days are converted with
                        // MinutesToHour before display.
                        if ((item.IsMinute) && item.Unit != ts_DataTimeAccount.zkEinheit.Tage)
                            value = value.MinutesToHour();
                        // Accounts whose Formula value is 1230 are displayed with the sign
                        // inverted. The same rule is applied in the sum row.
                        if ((int)item.Formula == 1230)
                            value *= -1;
                        // The "0.##" format shows at most two decimals, so 3 becomes "3" and 1.234
                        // becomes "1.23".
                        tbl.Rows[currentRow].Cells[2 + step].Text = value.ToString("0.##");
                        tbl.Rows[currentRow].Cells[2 + step].Format.HorizontalAlignment = HAlign.Center;
                        step++;
                    }
                    // The new row is added right after filling, so currentRow always points at an
                    // empty row that has not been written yet.
                    tbl.AddNewRow();
                    currentRow++;
                }
            }
            else
            {
                tbl.Rows[currentRow].Cells[0].Text = Jalbeno.Perso.Properties.Resources.UrlaubsReport_NoEntryFoundText; // Keine Daten gefunden
                tbl.AddNewRow();
                currentRow++;
            }
            // Underlines every cell of the last written row, which is either the last entry or the
            // no-entry row.
            int y = 0;
            foreach (Jalbeno.Framework.Document.IElement element in tbl.Cols)
            {
                tbl.Rows[currentRow - 1].Cells[y].Format.Border.Bottom = TsBorderLine.GetDefaultBorder();
                y++;
            }

            if (m_settings.ShowSums)
            {
                int i = 0;
                foreach (ts_DataTimeAccount item in m_vacationData.TimeAccounts.Except(settings.FreeAccount))
                {
                    // If an account has no sum, TryGetValue leaves v at 0, so the column shows
                    // "0".
                    person.Summen.TryGetValue(item, out var v);
                    // Umrechnen wenn nicht tag und Tage (Arbeitstage sind auch tage)
                    if ((item.IsMinute) && item.Unit != ts_DataTimeAccount.zkEinheit.Tage)
                        v = v.MinutesToHour();
                    if ((int)item.Formula == 1230)
                        v *= -1;
                    tbl.Rows[currentRow].Cells[2 + i].Text = v.ToString("0.##");
                    tbl.Rows[currentRow].Cells[2 + i].Format.HorizontalAlignment = HAlign.Center;
                    i++;
                }
                tbl.AddNewRow();
                currentRow++;
            }
            // Each entitlement adds its row before writing into it. The empty row left by the
            // previous step therefore stays blank above the first entitlement line.
            if (m_settings.ShowVacationData)
                foreach (UrlaubsReportData.Urlaubsanspruch urlaubsanspruch in person.Urlaubsanspruch)
                {
                    tbl.AddNewRow();
                    currentRow++;
                    // The "data from" suffix is added only for a month/week-period account when
                    // the report starts on 1 January and the entitlement period starts on a
                    // different day.
                    string text = (urlaubsanspruch.Account.IsMonthWeekPeriod && m_parameter.Period.Period.Start != urlaubsanspruch.Period.Start && m_parameter.Period.Period.Start.Day == 1 && m_parameter.Period.Period.Start.Month == 1) ? 
                        string.Format(Jalbeno.Perso.Properties.Resources.UrlaubsReport_CreateDocument_DataFrom, urlaubsanspruch.Period.Start.ToShortDateString()) : string.Empty; // Daten ab {0}
                    // The text spans all columns of the table.
                    tbl.Rows[currentRow].Cells[0].ColSpan = tbl.Cols.Count;
                    tbl.Rows[currentRow].Cells[0].Text = string.Format( // Jahressoll: {0}, Vorjahr: {1}, Genommen: {2}. Korrektur: {3}, Rest: {4}
                        Jalbeno.Perso.Properties.Resources.UrlaubsReport_VacationSumFormat, // Jahressoll: {0}, Vorjahr: {1}, Genommen: {2}. Korrektur: {3}, Rest: {4}
                        urlaubsanspruch.Jahressoll, 
                        urlaubsanspruch.Vorjahr, 
                        urlaubsanspruch.Genommen, 
                        urlaubsanspruch.Korrektur, 
                        urlaubsanspruch.Rest, 
                        urlaubsanspruch.Account.Name.AddWithSpace(text)
                    );
                }
            // One row group covers every row of this person's table, including the trailing empty
            // row.
            tbl.RowGroups.Add(new TableElement.RowGroup
            {
                Length = tbl.Rows.Count
            });
            doc.Elements.Add(tbl);
            // An empty text element follows each person's table as spacing.
            doc.Elements.Add(new TextElement(doc, ""));
        }
        doc.SetDefaultFooter();
        return doc;
    }
}
