/*
 * Holds three strings that can be set and read: an identifier, expenses, a production identifier.
 */
namespace Jalbeno.Perso.EinsatzPlan
{
	public class TrmExportData
	{
		public string TrmId { get; set; }
		public string Expenses { get; set; }
		public string ProductionID { get; set; }
	}
}
