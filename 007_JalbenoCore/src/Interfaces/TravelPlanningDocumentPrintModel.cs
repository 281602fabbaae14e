using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using static Jalbeno.Framework.Tools.ts_FileTools;

namespace Jalbeno.Core.Interfaces
{
	/// <summary>
	/// Stellt Eigenschaften zum Drucken des Reiseauftrag / Dienstreiseantrag zur Verfügung.
	/// </summary>
	public class TravelPlanningDocumentPrintModel
	{
		/// <summary>
		/// Vertrag der Person
		/// </summary>
		[CanBeNull]
		public ts_DataContract Contract { get; set; }

		/// <summary>
		/// Person der die Reise unternimmt.
		/// </summary>
		public ts_DataPerson Person { get; set; }

		/// <summary>
		/// Format in dem die Datei geöffnet oder gedruckt werden soll.
		/// </summary>
		public FileFormat FileFormat { get; set; }
		
		/// <summary>
		/// Gibt die ausgewählten TravelStep an
		/// </summary>
		public IList<ts_DataTravelStep> SelectedTravelSteps { get; set; }
	}
}
