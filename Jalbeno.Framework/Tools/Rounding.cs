using System;

namespace Jalbeno.Framework.Tools
{
    public static class Rounding
    {
        /// <summary>The value rounded to the step of <paramref name="round"/> (None leaves it as it is).</summary>
        public static double RoundValue(double value, Round round)
        {
            double step = round switch
            {
                Round.Full => 1.0,
                Round.Half => 0.5,
                Round.Quarter => 0.25,
                Round.OneTenth => 0.1,
                Round.OneHundredth => 0.01,
                _ => 0.0,
            };
            return step == 0.0 ? value : Math.Round(Math.Round(value / step, MidpointRounding.AwayFromZero) * step, 2);
        }

        public static decimal RoundValue(decimal value, Round round) => (decimal)RoundValue((double)value, round);
    }
}
