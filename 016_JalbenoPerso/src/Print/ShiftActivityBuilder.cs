/*
 * Builds a mail-merge report document with one section per staff contract for a given period. The
 * public CreateDocument unpacks its parameter object and calls the private overload. That overload
 * loads the duty days for all contracts in one query, groups them per contract, and collects the
 * day notes whose categories belong to the contracts' departments. Each contract is wrapped in a
 * ShiftActivityReportData, and that object drives a converter in the contract's own section. The
 * output service given to the constructor is used only when a template is applied at the end.
 */
using Jalbeno.Framework;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;
using Jalbeno.Core.Documents;
using Jalbeno.Core;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Extensions;
using Jalbeno.Perso.Properties;
using Jalbeno.Perso.Report;
using Jalbeno.DataClasses.Plan;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Perso.Print
{
    public class ShiftActivityBuilder
    {
        /// <summary>
        /// Needed only to apply the template in CreateDocument.
        /// </summary>
        private readonly IDocumentOutputService m_dos;

        public ShiftActivityBuilder(IDocumentOutputService dos)
        {
            m_dos = dos;
        }

        public static string Caption => Resources.ShiftActivityReport_Caption;

        /// <summary>
        /// Erstellt ein TsDocument aus den Parametern.
        /// </summary>
        /// <param name="parameter">Parameter</param>
        /// <param name="template">Vorlage</param>
        public TsDocument CreateDocument(RalviViaDocumentParameter parameter, ts_DataTemplate template) =>
            CreateDocument(parameter.Period.Period, parameter.Contracts, parameter.DescriptionOfSelection, template);

        /// <summary>
        /// Erstellt ein TsDocument anhand der übergebenen Parameter.
        /// </summary>
        /// <param name="period">Zeitraum der Report-Daten</param>
        /// <param name="contracts">Personalverträge</param>
        /// <param name="descriptionOfSelection">Beschreibung der Auswahl</param>
        /// <param name="template">Vorlage</param>
        private TsDocument CreateDocument(Zeitraum period, IList<ts_DataContract> contracts, string descriptionOfSelection, ts_DataTemplate template)
        {
            var doc = new TsDocument();

            // A null or empty contract list returns a blank document, with no data query and no
            // template applied.
            if (contracts == null || contracts.Count == 0) return doc;

            // daten extrahieren

            var duties = GetData(period, contracts);
            // Contracts without duty days have no key here, so the lookup below falls back to an
            // empty sequence for them.
            var dutiesLookup = duties.GroupBy(d => d.Contract).ToDictionary(g => g.Key, g => g.AsEnumerable());
            // Contracts for which GetContractDepartment returns null for the period are dropped.
            // The set keeps each department once, even when several contracts share it.
            var departments = contracts
                .Select(c => c.GetContractDepartment(period)?.WorkArea.Department)
                .Where(n => n != null).ToHashSet();
            // Restricts day-note categories to the selected departments; if no department was
            // found, the list is empty.
            var dayNoteCategories = ts_evt.DataCache.GetMasterDataList<ts_DataDayNoteCategory_C, ts_DataDayNoteCategory>()
                .Where(c => departments.Contains(c.Department)).ToList();
            var dayNotes = new ts_DataDayNote_C(ts_evt.aktConnection, dayNoteCategories, period);

            foreach (var v in contracts.Select(v => new ShiftActivityReportData(v, dutiesLookup.GetOrDefault(v, Enumerable.Empty<DutyDay>()), period,
                         dayNotes)))
            {
                

                // The converter is bound to this contract's report data, so each section merges
                // its fields from one contract only.
                var section = new SectionElement(doc)
                {
                    // MailMerge - Felder befüllen
                    MailMergeOptions = new TsDocumentMailMergeOptions
                    {
                        FieldConverter = new ShiftActivityReportConverter(v),
                        // Diese Options sind der Grund, warum eien neue Section angelegt wird, da die Options pro Section gelten
                        MailMergeChildConverter = true,
                        RemoveUnusedRegions = true
                    }
                };

                doc.Elements.Add(section);
            }

            // Report-Einstellungen
            // Template

            if (template != null)
            {
                // Margins come from the template rather than from the document defaults.
                doc.UseMarginsFromTemplate = true;
                doc.SetTemplate(m_dos, template);
            }

            return doc;
        }

        private IList<DutyDay> GetData(Zeitraum period, IList<ts_DataContract> contracts)
        {
            // The roster type is restricted to the work plan, and both preload flags are combined
            // into one query for all contracts, which GetDutyDays flattens into a list.
            var duties = new ts_DataDutyRoster_C(ts_evt.aktConnection,
                new DienstplanFilter(period)
                    {
                        Contracts = contracts,
                        NoEmpty = true,
                        DutyRosterType = ts_DataRosterType_C.GetArbeitsplan(),
                        PreLoad = DienstplanFilter.PreLoading.LoadTemporary 
                                  | DienstplanFilter.PreLoading.LoadPermanent
                    })
                .GetDutyDays().ToList();

            return duties;
        }
    }
}
