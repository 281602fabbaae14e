using System.Linq;

namespace Jalbeno.DataClasses.Perso
{
    public static class DienstplanEintragExtensions
    {
        /// <summary>The day's shifts, then its services (with <paramref name="withCasts"/>) and its possible services (with <paramref name="withPossibleCasts"/>).</summary>
        public static System.Collections.Generic.IEnumerable<IShift> AllShifts(this IDataDienstplanEintrag entry, bool withCasts, bool withPossibleCasts)
        {
            var shifts = entry.GetWorkShifts();
            if (withCasts)
                shifts = shifts.Concat(entry.GetCastShifts());
            if (withPossibleCasts && entry is DutyDay day)
                shifts = shifts.Concat(day.GetPossibleCastShifts());
            return shifts;
        }

        /// <summary>Whether a shift of the day books to the account; shifts without working time count only with <paramref name="countEmptyShift"/>.</summary>
        public static bool ContainsTimeAccount(this IDataDienstplanEintrag entry, ts_DataTimeAccount account, bool countEmptyShift = false)
        {
            return account != null && entry.GetWorkShifts().Any(s => s?.TimeAccount != null && s.TimeAccount.TimeAccountId == account.TimeAccountId && (countEmptyShift || s.WorkingMinutes > 0));
        }

        /// <summary>
        /// Whether a used shift of the day books to an account of the formula; with <paramref name="allShifts"/> false
        /// only the first used shift counts.
        /// </summary>
        public static bool ContainsFormula(this IDataDienstplanEintrag entry, ts_DataTimeAccount.eFormula formula, bool allShifts = true)
            => entry.ContainsFormula(formula, allShifts, out _);

        /// <summary>As <see cref="ContainsFormula(IDataDienstplanEintrag, ts_DataTimeAccount.eFormula, bool)"/>, giving the first such shift.</summary>
        public static bool ContainsFormula(this IDataDienstplanEintrag entry, ts_DataTimeAccount.eFormula formula, bool allShifts, out IShift shift)
        {
            var shifts = entry.GetWorkShifts().Where(s => s != null);
            if (!allShifts) shifts = shifts.Take(1);
            shift = shifts.FirstOrDefault(s => s.TimeAccount != null && s.TimeAccount.Formula == formula);
            return shift != null;
        }
    }
}
