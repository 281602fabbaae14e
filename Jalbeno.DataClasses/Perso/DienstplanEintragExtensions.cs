using System.Linq;

namespace Jalbeno.DataClasses.Perso
{
    public static class DienstplanEintragExtensions
    {
        /// <summary>Whether a shift of the day books to the account; shifts without working time count only with <paramref name="countEmptyShift"/>.</summary>
        public static bool ContainsTimeAccount(this IDataDienstplanEintrag entry, ts_DataTimeAccount account, bool countEmptyShift = false)
        {
            return account != null && entry.GetWorkShifts().Any(s => s?.TimeAccount != null && s.TimeAccount.TimeAccountId == account.TimeAccountId && (countEmptyShift || s.WorkingMinutes > 0));
        }
    }
}
