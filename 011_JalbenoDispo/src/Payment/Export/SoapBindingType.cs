// ReSharper disable once CheckNamespace
namespace Jalbeno.Dispo.Payment.Export
{
	using Framework.Localization;

	/// <summary>
	/// SOAP protocol version shown with localized names.
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(LocalizedEnumConverter))]
	public enum SoapBindingType
	{
		[LocalizedName("Soap 1.1")]
		Soap11,
		[LocalizedName("Soap 1.2")]
		Soap12
	}
}
