namespace Jalbeno.DataClasses.Perso.PersBedarf
{
    /// <summary>The point of the main activity a countdown's activities are planned from.</summary>
    public enum tsCountdownStartPoint
    {
        /// <summary>The whole event: the countdown moves with start and end.</summary>
        GesamteVeranstaltung = 0,
        /// <summary>The start of the activity.</summary>
        Beginn = 1,
        /// <summary>The end of the whole event.</summary>
        VeranstaltungsEnde = 2,
        /// <summary>The end of the activity.</summary>
        Ende = 3,
        /// <summary>The names the countdown manager plans with: before or after the start, before or after the end.</summary>
        VORSTELLUNGSSTART = Beginn,
        VORSTELLUNGSSTART_NACH_BEGINN = GesamteVeranstaltung,
        VORSTELLUNGS_ABSCHLUSS = Ende,
        VORSTELLUNGS_ABSCHLUSS_NACH_ENDE = VeranstaltungsEnde,
    }
}
