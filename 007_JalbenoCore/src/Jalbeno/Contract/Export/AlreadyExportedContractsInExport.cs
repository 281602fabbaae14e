namespace Jalbeno.Contract.Export {
	/// <summary>
	/// How a contract export definition treats contracts an earlier export already wrote. Stored with the
	/// definition by number; no caller names a value yet.
	/// </summary>
	public enum AlreadyExportedContractsInExport {
	}
}
