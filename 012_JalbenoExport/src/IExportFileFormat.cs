using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Jalbeno.Export
{
	/// <summary>
	/// This interface defines the characteristics of all export file format types. Each format adheres to the same rules and regulations.
	/// </summary>
	public interface IExportFileFormat
	{
		/// <summary>
		/// Gets the file extension used for the "Save As" dialog box.
		/// </summary>
		/// <example>.txt</example>
		[Localizable(false)]
		string FileExtension { get; }

		/// <summary>
		/// Gets the file mask used for the "Save As" dialog box.
		/// </summary>
		[Localizable(false)]
		string FileFilter { get; }

		/// <summary>
		/// The unique identifier of the export type.
		/// </summary>
		int ID { get; }

		/// <summary>
		/// The localized description of this export type. Returned by <code>ToString()</code> if this type is selected in the "Save As" dialog box.
		/// </summary>
		[Localizable(false)]
		string Description { get; }
	}
}
