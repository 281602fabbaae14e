/*
 * StringBuilder extensions that write the export log: a cash-command header, position errors and
 * lists of validation errors, using format strings from the resources. Each call ends with line
 * breaks, so entries can be appended one after another.
 */
using System.Collections.Generic;
using System.Text;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Validation;

namespace Jalbeno.Dispo.Payment.Export
{
    public static class ExportStringBuilderExtensions
    {
        public static void AppendCashCommandInfo(this StringBuilder stringBuilder, ts_DataCashCommand cashCommand)
        {
            string line = string.Format(Resources.CashCommandExport_LogCashCommandInfo, cashCommand.Person,
                cashCommand.CashDate.ToShortDateString(), cashCommand.BillingPeriod);
            stringBuilder.AppendLine(line);
            // Underlines the header with as many dashes as it has characters, so a 40-character
            // line gets 40 dashes.
            stringBuilder.AppendLine(new string('-', line.Length));
        }

        public static void AppendPositionValidationErrors(this StringBuilder stringBuilder, ICashCommandPosition position,
            ValidationResult vr)
        {
            string message = string.Format(Resources.CashCommandExport_PositionInvalid, position.Description);
            AppendValidationErrors(stringBuilder, vr, message);
        }

        public static void AppendPositionError(this StringBuilder stringBuilder, ICashCommandPosition position,
            string error)
        {
            // The two AppendLine calls end the error line and then add a blank line that separates
            // it from the next entry.
            stringBuilder.AppendFormat(Resources.ExportStringBuilderExtensions_AppendPositionError_Text, position.Description,
                    error)
                .AppendLine()
                .AppendLine();
        }

        public static void AppendValidationErrors(this StringBuilder stringBuilder, ValidationResult validationResult,
	        string message)
        {
	        // A null or empty message writes no heading, only the tab-indented "- " error lines
	        // and a closing blank line.
	        if (!string.IsNullOrEmpty(message))
	        {
		        stringBuilder.AppendLine(message);
	        }
            foreach (var validationError in validationResult.ValidationErrors)
            {
                stringBuilder.Append("\t- ")
                    .AppendLine(validationError);
            }

            stringBuilder.AppendLine();
        }

        public static StringBuilder AppendLines(this StringBuilder builder, ICollection<string> lines)
        {
            foreach (string line in lines)
            {
                builder.AppendLine(line);
            }

            // Returns the builder for chaining; a null collection throws when it is enumerated.
            return builder;
        }
    }
}
