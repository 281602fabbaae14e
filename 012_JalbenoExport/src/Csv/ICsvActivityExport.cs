namespace Jalbeno.Export.Csv
{
	/// <summary>
	/// This interface is implemented by activity exports that can state whether they support UTF-8 encoding.
	/// </summary>
	public interface ICsvActivityExport
	{
		/// <summary>
		/// Gets a flag indicating whether the activity export supports UTF-8 encoding.
		/// </summary>
		bool SupportsUtf8 { get; }
	}
}
