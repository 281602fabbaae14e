namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The category code of a role type category (column RoleTypeCategories.RoleTypeCategory, a byte): the values
    /// its callers name, each its own code.
    /// </summary>
    public enum RoleTypeCategory : byte
    {
        None = 0,
        Solist = 1,
        Leading = 2,
        Regiearbeit = 3,
        RegieteamdispoSTANDARD = 4,
        Studio = 5,
        Director = 6,
        Artistic = 7,
        Graphics = 8,
        SoloistAriaGroup = 9,
        SoloistDuettGroup = 10,
        SoloistUberLarger = 11,
        SoloistArioso = 12,
        OrganizerController = 13,
        JudgeOnCourse = 14,
        RunnersOnCourse = 15,
        OrganizerHelper = 16
    }
}
