namespace Jalbeno.Perso.Forms.Personaleinsatzplaner
{
    /// <summary>
    /// The staff demand of a role type on one day, in three time bands (early, day, late): the peak number required
    /// (Soll) and assigned (Ist), with one tooltip text per band.
    /// </summary>
    public class Auffuehrungsanforderung
    {
        public int SollFrueh { get; set; }
        public int SollTag { get; set; }
        public int SollAbend { get; set; }
        public int IstFrueh { get; set; }
        public int IstTag { get; set; }
        public int IstAbend { get; set; }
        public string TooltipEarly { get; set; }
        public string TooltipDay { get; set; }
        public string TooltipLate { get; set; }
    }
}
