namespace Jalbeno.Perso.EinsatzPlan
{
    // The half of SpielplanZeile the first commit lacks: the constructor SpielplanManager.GetSpielplanZeile calls.
    public partial class SpielplanZeile
    {
        /// <summary>The row of the stage group in the play plan, its activities laid out in rows by the layout's cut points.</summary>
        public SpielplanZeile(Spielplan spielplan, BuehnenGruppe buehne, SpielplanLayout layout)
        {
            m_spielplan = spielplan;
            m_buehne = buehne;
            m_layout = layout;
            LoadData();
        }
    }
}
