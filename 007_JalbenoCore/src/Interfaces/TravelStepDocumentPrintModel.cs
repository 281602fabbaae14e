using Jalbeno.DataClasses;
using static Jalbeno.Framework.Tools.ts_FileTools;

namespace Jalbeno.Core.Interfaces
{
	/// <summary>
	/// Stellt Eigenschaften zum Drucken eines TravelStep zur Verfügung.
	/// </summary>
	public class TravelStepDocumentPrintModel
	{
		/// <summary>
		/// Format in dem die Datei geöffnet oder gedruckt werden soll.
		/// </summary>
		public FileFormat FileFormat { get; set; }

		/// <summary>
		/// Gibt die ausgewählten TravelStep an
		/// </summary>
		public ts_DataTravelStep SelectedTravelStep { get; set; }
	}
}
