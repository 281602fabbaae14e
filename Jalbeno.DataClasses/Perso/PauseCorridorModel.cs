using System;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A break corridor: a break of DurationMinutes to be taken between StartMinutes and EndMinutes (minutes of the day).</summary>
    public class PauseCorridorModel
    {
        public int StartMinutes { get; set; }
        public int EndMinutes { get; set; }
        public int DurationMinutes { get; set; }

        /// <summary>As "10:30-12:00 (30′)".</summary>
        public override string ToString()
            => $@"{TimeSpan.FromMinutes(StartMinutes):hh\:mm}-{TimeSpan.FromMinutes(EndMinutes):hh\:mm} ({DurationMinutes}′)";
    }
}
