namespace Jalbeno.Dispo.Cast
{
	using Framework.Localization;

	using System.Xml.Serialization;

    /// <summary>
    ///  Enum for the displayed fee type in the cast print manager.
    /// </summary>
    public enum DisplayedFeeType
	{
		/// <summary>
		/// No fee type.
		/// </summary>
        [LocalizedName("No Fee", typeof(DataClasses.Properties.Resources))]
        [XmlEnum("NoFee")]
        NoFee = 0,

		/// <summary>
		/// Contract fee type.
		/// </summary>
        [LocalizedName("Contract Fee", typeof(DataClasses.Properties.Resources))]
        [XmlEnum("ContractFee")]
        ContractFee,

		/// <summary>
		/// Role fee type.
		/// </summary>
        [LocalizedName("Role Fee", typeof(DataClasses.Properties.Resources))]
        [XmlEnum("RoleFee")]
        RoleFee,

        /// <summary>
        /// Contract and uncasted fee type.
        /// </summary>
        [LocalizedName("Contract/Uncasted Fee", typeof(DataClasses.Properties.Resources))]
        ContractUncastedFee
    }
}
