using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Services
{
    public partial class CashCommandService
    {
        /// <summary>
        /// Adds a position for each contract date, sorted after the positions the command already has. False when there
        /// is no contract date.
        /// </summary>
        public bool AddCashCommandPositions([NotNull] IEnumerable<ts_DataContractDate> contractDates, [NotNull] ts_DataCashCommand command, [NotNull] CashCommandInformation information)
        {
            var dates = contractDates.ToList();
            if (dates.Count == 0)
            {
                return false;
            }

            int nextSort = command.Positions.Count == 0 ? 1 : command.Positions.Max(p => p.Sort) + 1;
            CreatePositionsByContractDates(dates, command, information, nextSort);
            return true;
        }

        /// <summary>
        /// The remarks of the casts, each once and in their order, joined by ", "; empty remarks are left out.
        /// </summary>
        public string GetRemarksValue([NotNull] IEnumerable<ts_DataCast> cast, [CanBeNull] ts_DataDepartment department)
        {
            return string.Join(", ", cast.Select(c => GetRemarksValue(c, department)).Where(r => !string.IsNullOrEmpty(r)).Distinct());
        }

        /// <summary>
        /// The remark configured for the module of the cast's role, whether it is a replacement, and the department.
        /// </summary>
        public string GetRemarksValue([NotNull] ts_DataCast cast, [CanBeNull] ts_DataDepartment department)
        {
            return GetRemark(cast.Role?.OwnerGroup?.Modul ?? ts_Module.None, cast.IsReplacement, department);
        }
    }
}
