/*
 * A collection of payment orders, read all, by id or through a CashCommandFilter; LoadPositions
 * fills the position lists of many orders with one query.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.CashCommand
{
    public class ts_DataCashCommand_C : ts_DataBase_C<ts_DataCashCommand>
    {
        public ts_DataCashCommand_C(TsDBA connection) : base(connection, false) { }
        public ts_DataCashCommand_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataCashCommand_C(TsDBA connection, CashCommandFilter filter) : base(connection, filter, null) { }

        /// <summary>Reads the positions of all given orders in one query, hands each order its own and returns them all.</summary>
        public static IList<ICashCommandPosition> LoadPositions(IEnumerable<ts_DataCashCommand> cashCommands)
        {
            var commands = cashCommands.Where(n => !n.IsNew).ToList();
            // With no saved orders an empty list is returned without a query.
            if (commands.Count == 0) return new List<ICashCommandPosition>();
            var positions = new ts_DataCashCommandPos_C(commands[0].Connection ?? ts_evt.aktConnection, commands.Select(n => n.CashCommandId)).ToLookup(n => n.CashCommandId);
            foreach (var command in commands)
                command.Positions = command.Attach(positions[command.CashCommandId]);
            // Positions come out grouped by order, in the order the orders were given.
            return commands.SelectMany(n => n.Positions).ToList();
        }
    }
}
