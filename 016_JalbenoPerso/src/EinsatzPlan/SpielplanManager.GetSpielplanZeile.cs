namespace Jalbeno.Perso.EinsatzPlan
{
    // The member of SpielplanManager the first commit lacks: the row of a stage group the duty roster print asks for.
    public partial class SpielplanManager
    {
        /// <summary>The row of the stage group in the loaded play plan.</summary>
        public SpielplanZeile GetSpielplanZeile(BuehnenGruppe stageGroup) => new SpielplanZeile(m_spielplan, stageGroup, m_layout);
    }
}
