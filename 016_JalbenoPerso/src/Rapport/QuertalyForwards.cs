namespace Jalbeno.Perso.Rapport
{
    /// <summary>
    /// La classe <see cref="QuertalyForwards"/> représente les reports pour un trimestre donné.
    /// Elle contient des informations sur le temps de travail et les montants versés pour ce trimestre.
    /// </summary>
    public class QuertalyForwards
    {
        /// <summary>
        /// Working time logged in the quarter, in minutes; plain int with no range check.
        /// </summary>
        public int QuartalWorkingMinutes { get; set; }
        /// <summary>
        /// Time paid out, in minutes, despite the monthly name.
        /// </summary>
        public int MonthlyPaidOutMinutes { get; set; }
    }
}
