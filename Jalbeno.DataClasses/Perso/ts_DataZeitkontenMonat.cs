namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// The month value of a time account under its older name (table ABZeitkontenMonat of the older exports), with the
    /// older names of its kinds. The kinds with a counterpart among today's kinds have its number; the standing order
    /// and the hour and time settlements have none and are numbered here.
    /// </summary>
    public class ts_DataZeitkontenMonat : ts_DataTimeAccountMonthValue
    {
        public enum zkMonatsZm
        {
            manuell = eZmType.ManualCorrection,
            abgabe = eZmType.PayOut,
            Bereinigung = eZmType.PayOutCorrection,
            Verrechnung = eZmType.Transfer,
            dauerauftrag = 16,
            StdAbrechnung = 17,
            Zeitabrechnung = 18,
        }
    }
}
