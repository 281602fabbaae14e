// ReSharper disable once CheckNamespace
namespace Jalbeno.Dispo.Payment.Export
{
	using Framework.Localization;

	/// <summary>
	/// Chooses the system default web proxy or none.
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(LocalizedEnumConverter))]
	public enum WebProxyUsage
	{
		[LocalizedName("System default")]
		SystemDefault,
		[LocalizedName("No web proxy")]
		None
	}
}
