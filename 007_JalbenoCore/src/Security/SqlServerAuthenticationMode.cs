using System.ComponentModel;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Security
{
	/// <summary>
	/// Values are implicit, 0 to 2 in declaration order, so Integrated is the default.
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter))]
	public enum SqlServerAuthenticationMode 
	{
		/// <summary>
		/// Anmeldeinformationen aus Umgebungsvariable [USER] auslesen
		/// </summary>
		Integrated,
		/// <summary>
		/// Inputfenster zur manuellen Eingabe öffnen
		/// </summary>
		Normal,
		/// <summary>
		/// Anmeldeinformationen aus .config laden
		/// </summary>
		jalbenoWeb
	}
}
