/*
 * Fills a Word template with cash command data through mail merge and returns the merged result as
 * one Aspose document. CreateDocument inspects the template's merge field names to choose a
 * layout. If the template has one of three table-start regions, every cash command is merged into
 * a single copy of the template, together with filter fields and per-currency totals. Otherwise
 * each command is merged into its own template copy, and the copies are appended one after
 * another. Both paths read the static
 * CashCommandConverter.IgnoreDateAndDescriptionForCompactOutput flag, which CreateDocument sets
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter.Payment;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose.Word;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;


namespace Jalbeno.Dispo.Payment
{
    /// <summary>
    /// Builds the output from the template, the commands, an optional filter and the settings held
    /// by the service; each call reads these fields and does not change them.
    /// </summary>
    public class CashCommandDocumentBuilder
    {
        /// <summary>
        /// Commands to print, kept in their given order; the inlined path passes the same list to
        /// every region.
        /// </summary>
        private readonly IList<ts_DataCashCommand>                       m_cashCommands;
        /// <summary>
        /// Template that is never merged itself; each merge works on a Clone of it, so
        /// CreateDocument can be called repeatedly.
        /// </summary>
        private readonly Aspose.Words.Document                                    m_templateDocument;
        private readonly ICashCommandService                                      m_cashCommandService;
        /// <summary>
        /// Null means no filter is active; GetFilterConverter then supplies an EmptyConverter for
        /// the "filter." fields.
        /// </summary>
        [CanBeNull] private readonly CashCommandFilter m_currentFilter;

        [NotNull]
        public Aspose.Words.Document CreateDocument()
        {
            // The flag is static, so it is shared by every CashCommandConverter user; it must be
            // set before the compact positions are built here and in CreateCashCommandDocument.
            CashCommandConverter.IgnoreDateAndDescriptionForCompactOutput = m_cashCommandService.CashCommandsSettings.IgnoreDateAndDescriptionForCompactOutput;

            // The clone serves only as the destination; its sections are cleared next, so the
            // result holds nothing but the documents appended by the chosen build method.
            var document     = m_templateDocument.Clone();
            // Inverts the table check: a template with, say, a "TableStart:cashcommands" field
            // gives false here and takes the inlined path; a template with none of the three
            // regions takes the per-command path.
            var containsHtml = !TemplateContainsTableFields(document);

            ( (Aspose.Words.NodeCollection) document.Sections ).Clear();

            // Both branches append to the cleared clone; with an empty command list the
            // per-command branch appends nothing and the result has no sections.
            if (containsHtml)
            {
                BuildDocumentWithEachCashCommandInNewDocument(document, m_cashCommands, m_currentFilter);
            }
            else
            {
                BuildDocumentWithInlinedCashCommands(document, m_cashCommands, m_currentFilter);
            }

            return document;
        }

        /// <summary>
        /// Scans the template's mail merge field names and returns true at the first that matches
        /// one of the three region starts; a template with no merge fields returns false.
        /// </summary>
        private static bool TemplateContainsTableFields(Aspose.Words.Document dstDoc)
        {
            foreach (var fieldName in dstDoc.MailMerge.GetFieldNames())
            {
                if (fieldName.EqualsAnyIC("tablestart:cashcommands",
                                          "tablestart:allcashcommandpositions",
                                          "tablestart:allcompactcashcommandpositions"))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Merges all commands into one fresh template copy, then appends that copy to dstDoc;
        /// dstDoc supplies no content of its own.
        /// </summary>
        private void BuildDocumentWithInlinedCashCommands(
            Aspose.Words.Document                                                 dstDoc,
            IList<ts_DataCashCommand>                                             cashCommands,
            [CanBeNull] CashCommandFilter currentFilter)
        {
            // A second clone is needed because dstDoc has already had its sections removed.
            var document        = m_templateDocument.Clone();
            // Wraps each command once so that the "cashcommands" region gets one row per command,
            // in list order.
            var cashCommandData = cashCommands.Select(c => new CashCommandDocumentData(c)).ToList();

            document.MailMergeWithRegions(
                                          "cashcommands",
                                          () => new FieldConverterDataSource(new CashCommandDocumentConverter(cashCommandData), "cashcommands"));

            // Flattens the positions of all commands into one list, keeping command order and each
            // command's position order.
            var positionsConverter = new CashCommandPositionConverter(cashCommands.SelectMany(c => c.Positions).ToList());
            document.MailMergeWithRegions(
                                          "allcashcommandpositions",
                                          () => new FieldConverterDataSource(positionsConverter, "allcashcommandpositions"));

            // Compact positions are built per command and then concatenated, so positions from two
            // different commands are never combined with each other.
            var compactPositionsConverter = new CashCommandPositionConverter(cashCommands.SelectMany(c => c.Positions.CreateCompactPositions(CashCommandConverter.IgnoreDateAndDescriptionForCompactOutput)).ToList());

            document.MailMergeWithRegions(
                                          "allcompactcashcommandpositions",
                                          () => new FieldConverterDataSource(compactPositionsConverter, "allcompactcashcommandpositions"));

            // Filter fields use an empty data source name, so they fill plain "filter." fields
            // outside any region.
            var filterConverter = GetFilterConverter(currentFilter);
            document.ExecuteMailMerge(new FieldConverterDataSource(filterConverter, string.Empty));

            // Groups every position by ForeignCurrency and sums both totals per group; for
            // example, positions of 10 and 5 in one currency and 7 in another give two tuples,
            // (first, 15, …) and (second, 7, …). Positions without a currency form their own group
            // with a null key.
            var sumDataSource = GetCashCommandSumsConverter(cashCommands.SelectMany(c => c.Positions).GroupBy(p => p.ForeignCurrency).Select(g => Tuple.Create(g.Key , g.Sum(p => p.TotalCashValue) , g.Sum(p => p.TotalCashValueWithTax))));
            document.ExecuteMailMerge(new FieldConverterDataSource(sumDataSource, string.Empty));

            //Outputting all cash commands at once is not supported, because this would involve
            //merging the mail merge regions more than once. Instead, empty regions are removed.
            document.Accept(new RemoveEmptyRegions());
            dstDoc.AppendDoc(document);
        }

        /// <summary>
        /// Returns a converter for the "filter." prefix in both cases, so the filter fields are
        /// handled even when no filter is set.
        /// </summary>
        [NotNull]
        private static IConverter GetFilterConverter([CanBeNull] CashCommandFilter cashCommandFilter)
        {
            // When a filter is present, each field reads one part of it: billingPeriod falls back
            // to ts_DateTime.BaseDatePeriod when BillingPeriod is null, list fields are joined
            // with commas, and departments collects the distinct departments of the work areas or
            // yields an empty string when Workareas is null.
            return cashCommandFilter == null
                       ? new EmptyConverter(string.Empty, "filter.")
                       : new DynamicConverter<CashCommandFilter>(
                                                                 cashCommandFilter,
                                                                 "filter.",
                                                                 fields: new IConverterField[]
                                                                               {
                                                                                   new DynamicStringConverterField<CashCommandFilter>("AllFilter", c => c.ToString()),
                                                                                   new DynamicPeriodConverterField<CashCommandFilter>("billingPeriod", (a, setting) => Tuple.Create(a.BillingPeriod ?? ts_DateTime.BaseDatePeriod, setting.Pattern)),
                                                                                   new DynamicStringConverterField<CashCommandFilter>("allocationGroups", c => c.AllocationGroups.JoinToString(",", n => n.AllocationGroupDescription)),
                                                                                   new DynamicStringConverterField<CashCommandFilter>("ownerGroupNames", a => a.ModulGroups.JoinToString(",", n => n.Name)),
                                                                                   new DynamicStringConverterField<CashCommandFilter>("costUnitName", a => a.CostUnit.Description),
                                                                                   new DynamicStringConverterField<CashCommandFilter>("costUnitNo", a => a.CostUnit.Number),
                                                                                   new DynamicStringConverterField<CashCommandFilter>("personName", a => a.Person.Fullname),
                                                                                   new DynamicStringConverterField<CashCommandFilter>("workAreas", a => a.Workareas.JoinToString(",", n => n.Name)),
                                                                                   new DynamicStringConverterField<CashCommandFilter>("departments", n => n.Workareas?.Select(w   => w.Department).Distinct().JoinToString(",", w => w.Name) ?? string.Empty)
                                                                               });
        }

        /// <summary>
        /// Exposes the per-currency totals as a "document.totalSums" list whose items use the
        /// "sum." prefix; the root is a bare object because every value comes from the captured
        /// sequence.
        /// </summary>
        [NotNull]
        private static DynamicConverter<object> GetCashCommandSumsConverter(IEnumerable<Tuple<ts_DataCurrency, double, double>> cashCommandSums)
        {
            return new DynamicConverter<object>(
                                                new object(),
                                                "document.",
                                                fields: new IConverterField[]
                                                              {
                                                                  new DynamicListConverterField<object, Tuple<ts_DataCurrency, double, double>, DynamicConverter<Tuple<ts_DataCurrency, double, double>>>(
                                                                                                                                                                                                                          "totalSums",
                                                                                                                                                                                                                          o => cashCommandSums,
                                                                                                                                                                                                                          (o, items) => new DynamicConverter<Tuple<ts_DataCurrency, double, double>>(
                                                                                                                                                                                                                                                                                                     items,
                                                                                                                                                                                                                                                                                                     "sum.",
                                                                                                                                                                                                                                                                                                     fields: new IConverterField[]
                                                                                                                                                                                                                                                                                                                   {
                                                                                                                                                                                                                                                                                                                       new DynamicNumberConverterField<Tuple<ts_DataCurrency, double, double>>("value"          , t => t.Item2 , "N2"),
                                                                                                                                                                                                                                                                                                                       new DynamicNumberConverterField<Tuple<ts_DataCurrency, double, double>>("valueWithTax"   , t => t.Item3, "N2"),
                                                                                                                                                                                                                                                                                                                       new DynamicConverterField<Tuple<ts_DataCurrency, double, double>>("currencySymbol"  , (c, s) => c.Item1 != null ? c.Item1.CurrencySymbol : ts_evt.CurrencySymbol),
                                                                                                                                                                                                                                                                                                                       new DynamicConverterField<Tuple<ts_DataCurrency, double, double>>("currencyName"    , (c, s) => c.Item1 != null ? c.Item1.CurrencyName : ts_evt.CurrencyName),
                                                                                                                                                                                                                                                                                                                       new DynamicConverterField<Tuple<ts_DataCurrency, double, double>>("currencyISOCode" , (c, s) => c.Item1 != null ? c.Item1.CurrencyISOCode : ts_evt.CurrencyISOCode)
                                                                                                                                                                                                                                                                                                                   }
                                                                                                                                                                                                                                                                                                    ),
                                                                                                                                                                                                                          (item, filter) => false)
                                                              },
                                                directSubConverter: new List<Func<object, IConverter>> { o => new CommonDocumentDataConverter(new CommonDocumentData()) }
                                               );
        }

        /// <summary>
        /// Gives each command a separate template copy, so region and plain fields are merged once
        /// per command; copies are appended in the order of the sequence.
        /// </summary>
        private void BuildDocumentWithEachCashCommandInNewDocument(
            [NotNull] Aspose.Words.Document         dstDoc,
            [NotNull] IEnumerable<ts_DataCashCommand> cashCommands,
            [CanBeNull] CashCommandFilter currentFilter)
        {
            // An empty sequence leaves dstDoc without any sections.
            foreach (var cashCommand in cashCommands)
            {
                var newDocument = m_templateDocument.Clone();
                CreateCashCommandDocument(new CashCommandDocumentData(cashCommand), newDocument, currentFilter);

                dstDoc.AppendDoc(newDocument);
            }
        }

        /// <summary>
        /// Merges one command into doc: four regions first, then the command's plain fields, then
        /// the filter fields, all on the same document instance.
        /// </summary>
        private static void CreateCashCommandDocument(CashCommandDocumentData data, Aspose.Words.Document doc, [CanBeNull] CashCommandFilter currentFilter)
        {
            // Budget item groups come from the wrapper built for this single command.
            doc.MailMergeWithRegions("budgetitemgroups",
                                     () => new FieldConverterDataSource(new BudgetItemGroupConverter(data.BudgetItemGroups), "budgetitemgroups"));

            // Cost unit groups of all budget item groups are flattened into one region, in group
            // order.
            doc.MailMergeWithRegions("cashcommandcostunitgroups",
                                     () => new FieldConverterDataSource(new CostUnitGroupConverter(data.BudgetItemGroups.SelectMany(b => b.CostUnitGroups)), "cashcommandcostunitgroups"));

            doc.MailMergeWithRegions("cashcommandpositions",
                                     () => new FieldConverterDataSource(new CashCommandPositionConverter(data.CashCommand.Positions.ToList()), "cashcommandpositions"));

            // Uses the static flag set in CreateDocument; calling this method without that step
            // would use whatever value the flag last held.
            doc.MailMergeWithRegions("compactcashcommandpositions",
                                     () => new FieldConverterDataSource(new CashCommandPositionConverter(data.CashCommand.Positions.CreateCompactPositions(CashCommandConverter.IgnoreDateAndDescriptionForCompactOutput).ToList()), "compactcashcommandpositions"));

            // An empty data source name means the command's fields fill the parts of the document
            // outside the named regions.
            doc.ExecuteMailMerge(new FieldConverterDataSource(new CashCommandDocumentConverter(data), string.Empty));

            var filterConverter = GetFilterConverter(currentFilter);
            doc.ExecuteMailMerge(new FieldConverterDataSource(filterConverter, string.Empty));

            //Outputting all cash commands at once is not supported, because this would involve
            //merging the mail merge regions more than once. Instead, empty regions are removed.
            doc.Accept(new RemoveEmptyRegions());
        }
    }
}
