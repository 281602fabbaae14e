namespace Jalbeno.Dispo.Mailing
{
    using System.Xml.Serialization;

	using Framework.Localization;

	/// <summary>
    /// Enum for letter receiver.
    /// </summary>
	[System.ComponentModel.TypeConverter(typeof(LocalizedEnumConverter))]
	public enum LetterReceiver
    {
        /// <summary>
        /// Letter is assigned to the soloist.
        /// </summary>
        [LocalizedName("Soloist", typeof(Dispo.Properties.Resources))]
        [XmlEnum("Soloist")]
        Soloist = 0,

        /// <summary>
        /// Letter is assigned to the agency or theater with the highest priority.
        /// </summary>
        [LocalizedName("Primary agency or theater", typeof(Dispo.Properties.Resources))]
        [XmlEnum("PrimaryAgencyOrTheater")]
        PrimaryAgencyOrTheater = 1,

        /// <summary>
        /// Letter is assigned to the soloist and agencies and theaters that have marked the mailing option 'Always in mailing list'.
        /// </summary>
        [LocalizedName("Soloist with agencies and theaters in mailing list", typeof(Dispo.Properties.Resources))]
        [XmlEnum("SoloistWithAgenciesAndTheatersInMailingList")]
        SoloistWithAgenciesAndTheatersInMailingList = 2,

        /// <summary>
        /// Letter is assigned to the soloist and all agencies and theaters of the outgoing mailing list.
        /// </summary>
        [LocalizedName("Soloist with all agencies and theaters of the mailing list", typeof(Dispo.Properties.Resources))]
        [XmlEnum("SoloistAllAgenciesAndTheaters")]
        SoloistAllAgenciesAndTheaters = 3,

        /// <summary>
        /// Letter is assigned to all soloists with roles in the same productions and agencies and theaters that have marked the mailing option 'Always in mailing list'.
        /// </summary>
        [LocalizedName("Per production with soloists in mailing list", typeof(Dispo.Properties.Resources))]
        [XmlEnum("PerProductionWithSoloistsInMailingList")]
        PerProductionWithSoloistsInMailingList = 4,

        /// <summary>
        /// Letter is assigned to all soloists with roles in the same productions and to all agencies and theaters of the outgoing mailing list.
        /// </summary>
        [LocalizedName("Per production with soloists with all agencies and theaters of the mailing list", typeof(Dispo.Properties.Resources))]
        [XmlEnum("PerProductionWithSoloistsAndAllAgenciesAndTheatersInMailingList")]
        PerProductionWithSoloistsAndAllAgenciesAndTheatersInMailingList = 5
    }
}
