namespace Jalbeno.Contract.Export {
	/// <summary>
	/// How a contract export definition matches contracts against its export period. Stored with the definition by
	/// number; no caller names a value yet.
	/// </summary>
	public enum ExportPeriodEvaluationType {
	}
}
