namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    public static class TimeAccountTools
    {
        /// <summary>
        /// The part of a value that lies between from and to: nothing up to from, at most to - from beyond it;
        /// to null (or not above from) leaves the top open. E.g. 300 minutes from 120 to 240 give 120.
        /// </summary>
        public static int GetValueInBounds(int value, int from, int? to)
        {
            if (value <= from) return 0;
            if (to.HasValue && to.Value > from && value > to.Value) value = to.Value;
            return value - from;
        }
    }
}
