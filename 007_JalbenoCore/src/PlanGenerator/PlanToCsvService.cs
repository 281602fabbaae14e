/*
 * Writes an exportable plan as CSV to a stream, taking separators and quoting from the plan, then
 * writing an optional header row from the column headers and one record for each row the converter
 * advances to. Each cell is the concatenation of its column's layout entries, each fetched by
 * path, inserted into its format and optionally evaluated as an expression.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Csv;

namespace Jalbeno.Core.PlanGenerator;

public static class PlanToCsvService
{
    public static void CreateCsv(IExportablePlan plan, IConverter converter, Stream stream)
    {
        Export(plan, converter, stream);
    }

    private static void Export(IExportablePlan plan, IConverter converter, Stream stream)
    {
        var writer = new CsvWriter(stream, Encoding.Default)
        {
            NewLine = plan.RowSeparator,
            ValueSeparator = plan.ColumnSeparator
        };

        // A null character means no delimiting, so values are written bare and the writer is told
        // not to raise its value-requires-delimiting exception.
        if (plan.ValueDelimiter == '\0')
        {
            writer.ValueDelimiter = null;
            writer.SuppressValueRequiresDelimitingException = true;
        }
        else
        {
            writer.ForceDelimit = plan.AlwaysDelimit;
            writer.ValueDelimiter = plan.ValueDelimiter;
        }

        using (writer)
        {
            var headerRow = plan.Plan.PlanCols.Select(c => c.ColumnHeader).ToList();

            // The header row is written only if at least one column has a header; null headers
            // become empty cells.
            if (headerRow.Any(a => !string.IsNullOrEmpty(a)))
            {
                writer.WriteRecord(headerRow.Select(h => h ?? string.Empty));
            }
            var expressionConverter = new ExpressionConverter();
            expressionConverter.MoveNext();
            var regex = new Regex(@"\[value\]", RegexOptions.IgnoreCase);


            while (converter.MoveNext())
            {
                var csvRecord = new List<string>();

                foreach (var planCol in plan.Plan.PlanCols)
                {
                    var builder = new StringBuilder();

                    foreach (var content in planCol.Layout)
                    {
                        Do(converter, builder, content, regex, expressionConverter);
                    }
                    csvRecord.Add(builder.ToString());
                }

                writer.WriteRecord(csvRecord.Select(d => d ?? string.Empty));
            }

            writer.Close();
        }
    }

    private static void Do(IConverter converter, StringBuilder builder, ts_DataPlanColumnContent content, Regex regex, ExpressionConverter expressionConverter)
    {
        string strTemp;

        converter.GetValue(content.ContentPath, out strTemp, string.Empty, content.ConverterSettings);

        // An empty value drops the whole entry, format text included, unless
        // CharsNotContentAddicted is set; e.g. format "Tel: [value]" with an empty value appends
        // nothing.
        if (content.CharsNotContentAddicted || !string.IsNullOrEmpty(strTemp))
        {
            // Replaces every "[value]", in any case, with the value; the evaluator keeps "$" in
            // the value from being read as a substitution pattern.
            strTemp = regex.Replace(content.ContentFormat, m => strTemp);

            // Only text containing "expression.eval", in any case, goes through the expression
            // converter.
            if (strTemp.IndexOf("expression.eval", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                strTemp = expressionConverter.EvaluateString(strTemp);
            }

            builder.Append(strTemp);
        }
    }
}
