using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Perso.EinsatzPlan
{
	// The half of BuehnenGruppe the first commit lacks: its constructor.
	public partial class BuehnenGruppe
	{
		public BuehnenGruppe(params ts_DataLocation[] stages)
		{
			m_stages = stages;
		}
	}
}
