namespace Jalbeno.Dispo.Cast
{
	using System.Xml.Serialization;

	using Framework.Localization;

    /// <summary>
    /// Enum for the displayed name type in the cast print manager.
    /// </summary>
    public enum DisplayedNameType
	{
		/// <summary>
		/// Unknown name type.
		/// </summary>
		[XmlEnum("Unknown")]
        [LocalizedName("Unknown", typeof(Data.Properties.Resources))]
		Unknown = 0,

		/// <summary>
		/// Cast person name.
		/// </summary>
		[XmlEnum("CastPerson")]
        [LocalizedName("Cast Person (e.g. Mr.)", typeof(Data.Properties.Resources))]
		CastPerson,

		/// <summary>
		/// Contract person name.
		/// </summary>
		[XmlEnum("ContractPerson")]
        [LocalizedName("Person of Contract (e.g. Mr.Affe)", typeof(Data.Properties.Resources))]
		ContractPerson,

		/// <summary>
		/// Ensemble nn name.
		/// </summary>
		[XmlEnum("EnsembleNn")]
        [LocalizedName("Ensemble NN", typeof(Data.Properties.Resources))]
		EnsembleNn,

		/// <summary>
		/// Guest nn name.
		/// </summary>
		[XmlEnum("GuestNn")]
        [LocalizedName("Guest NN", typeof(Data.Properties.Resources))]
		GuestNn,

        /// <summary>
        /// BasicCast
        /// </summary>
        [XmlEnum("BasicCast")]
        [LocalizedName("Basic Cast", typeof(Data.Properties.Resources))]
        BasicCast
    }
}
