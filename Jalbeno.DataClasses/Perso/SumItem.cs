using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// A sum cell of a contract: a formula's value (or text) with caption, colours and information, or a time-account
    /// balance with its booked parts and the value taken from the rosters.
    /// </summary>
    public class SumItem
    {
        public double Sum { get; set; }
        /// <summary>A text shown instead of <see cref="Sum"/>; null when the value is a number.</summary>
        public string SumText { get; set; }
        public string Caption { get; set; }
        public string Info { get; set; }
        public BackAndForeColor BackAndForeColor { get; set; } = new BackAndForeColor();
        /// <summary>The period summed.</summary>
        public Zeitraum Period { get; set; }
        public TimeAccountSum TimeAccountSum { get; set; } = new TimeAccountSum();
        /// <summary>The value booked by the rosters (the shifts' time accounts) in the period.</summary>
        public double ValueFromDispo { get; set; }

        public override string ToString()
        {
            var value = SumText ?? Sum.ToString("0.##");
            var text = string.IsNullOrEmpty(Caption) ? value : $"{Caption}: {value}";
            return string.IsNullOrEmpty(Info) ? text : text + System.Environment.NewLine + Info;
        }
    }
}
