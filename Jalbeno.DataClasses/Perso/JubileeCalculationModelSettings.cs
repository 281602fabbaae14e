namespace Jalbeno.DataClasses.Perso
{
    /// <summary>How the jubilee days of an entitlement model are calculated (its XmlSettings).</summary>
    public class JubileeCalculationModelSettings
    {
        /// <summary>Contracts of a person no more than this many days apart count as one employment.</summary>
        public int MaxDays { get; set; }
    }
}
