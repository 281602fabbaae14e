using System;

namespace Jalbeno.Perso.Forms.Personaleinsatzplaner
{
    /// <summary>A change point of a demand sweep: from this time on, Anzahl persons are required (or assigned).</summary>
    public class Auslastungspunkt
    {
        public DateTime Zeitpunkt { get; set; }
        public int Anzahl { get; set; }
    }
}
