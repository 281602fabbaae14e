using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Interfaces
{
	/// <summary>
	/// Für den Aufruf der Kontakt hinzufügen Maske.
	/// </summary>
	public class AddContactParameter
	{
		/// <summary>
		/// Gruppe für anzuzeigende Module.
		/// </summary>
		public ts_DataOwnerGroup ModuleGroup { get; set; }
		/// <summary>
		/// Text für das Öffnen der Maske.
		/// </summary>
		[LocalizationRequired]
		public string OpenText { get; set; }
		/// <summary>
		/// Gibt die zu standarisierende Kategorie an.
		/// </summary>
		public ts_DataContactCategory DefaultContactCategory { get; set; }
		/// <summary>
		/// Gibt den Nachnamen der zu Anlegenden Person an.
		/// </summary>
		public string LastName { get; set; }
		/// <summary>
		/// Gibt den Typen der Adresse an.
		/// </summary>
		public ts_DataContactCategory.ralviVianCategoryType? AddressType { get; set; }
		/// <summary>
		/// Gibt an ob es eine Firma oder Privatperson ist.
		/// </summary>
		public ts_DataContactCategory.CompanyPerson? CompanyOrPerson { get; set; }
		/// <summary>
		/// Gibt die Anrede an
		/// </summary>
		public ts_DataSalutation Salutation { get; set; }
		/// <summary>
		/// Gibt den Vornamen der zu Anlegenden Person an.
		/// </summary>
		public string FirstName { get; set; }
		/// <summary>
		/// Gibt die Telefondaten der zu Anlegenden Person an.
		/// </summary>
		public string Phone { get; set; }
	}
}
