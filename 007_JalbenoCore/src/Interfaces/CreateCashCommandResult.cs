/*
 * Reports whether creating a cash command succeeded, together with the command, which may be null.
 */
using Jalbeno.Framework.Annotations;

using Jalbeno.DataClasses.CashCommand;

namespace Jalbeno.Core.Interfaces
{
    public class CreateCashCommandResult
    {
        public bool Successful { get; set; }

        [CanBeNull]
        public ts_DataCashCommand CashCommand { get; set; }
    }
}
