namespace Jalbeno.Core.Interfaces
{
	/// <summary>
	/// Einstellungen zur Validierung von Objekten via Workflow.
	/// </summary>
	public class ValidationSettingsBase : IValidationSettings
	{
		/// <summary>
		/// Die Abteilung die als nächstes folgen soll benachrichtigen?
		/// </summary>
		public bool NotifyNextDepartment { get; set; }

		/// <summary>
		/// Betreff der Mail
		/// </summary>
		public string NotifyNextDepartmentSubject { get; set; }

		/// <summary>
		/// Text der Mail.
		/// </summary>
		public string NotifyNextDepartmentBody { get; set; }

		/// <summary>
		/// Ersteller der Belegsbescheinigung benachrichtigen?
		/// </summary>
		public bool NotifyCreator { get; set; }

		/// <summary>
		/// Betreff der Mail
		/// </summary>
		public string NotifyCreatorSubject { get; set; }

		/// <summary>
		/// Text der Mail.
		/// </summary>
		public string NotifyCreatorBody { get; set; }
	}
}
