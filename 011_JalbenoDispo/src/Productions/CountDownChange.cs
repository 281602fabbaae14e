/*
 * Carries a countdown activity and a Remove flag, both fixed at construction; the flag defaults to
 * false.
 */
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Dispo.Productions
{
    public class CountDownChange : ICountDownChange
    {
        public CountDownChange(ts_DataActivity countDownActivity, bool remove = false)
        {
            CountDownActivity = countDownActivity;
            Remove = remove;
        }

        public ts_DataActivity CountDownActivity { get; }
        public bool Remove { get; }
    }
}
