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
        [LocalizedName("Unknown", typeof(DataClasses.Properties.Resources))]
		Unknown = 0,

		/// <summary>
		/// Cast person name.
		/// </summary>
		[XmlEnum("CastPerson")]
        [LocalizedName("Cast Person (e.g. Mr.)", typeof(DataClasses.Properties.Resources))]
		CastPerson,

		/// <summary>
		/// Contract person name.
		/// </summary>
		[XmlEnum("ContractPerson")]
        [LocalizedName("Person of Contract (e.g. Mr.Affe)", typeof(DataClasses.Properties.Resources))]
		ContractPerson,

		/// <summary>
		/// Ensemble nn name.
		/// </summary>
		[XmlEnum("EnsembleNn")]
        [LocalizedName("Ensemble NN", typeof(DataClasses.Properties.Resources))]
		EnsembleNn,

		/// <summary>
		/// Guest nn name.
		/// </summary>
		[XmlEnum("GuestNn")]
        [LocalizedName("Guest NN", typeof(DataClasses.Properties.Resources))]
		GuestNn,

        /// <summary>
        /// BasicCast
        /// </summary>
        [XmlEnum("BasicCast")]
        [LocalizedName("Basic Cast", typeof(DataClasses.Properties.Resources))]
        BasicCast
    }
}
