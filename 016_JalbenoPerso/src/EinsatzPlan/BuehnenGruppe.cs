/*
 * Holds one or more stages; its caption is the single stage's name, or a shared group text when
 * there are several.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.EinsatzPlan
{
	public partial class BuehnenGruppe
	{
		private readonly ts_DataLocation[] m_stages;

		private bool IsGroup => m_stages.Length > 1;

		public int NumBuehnen => m_stages.Length;

		public ts_DataLocation this[int index] => m_stages[index];

		public string Caption => IsGroup ? Resources.BuehnenGruppe_GroupedStages_Caption : m_stages[0].Name;
	}
}
