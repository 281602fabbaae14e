namespace Jalbeno.DataClasses.Personal
{
    /// <summary>Special use of a person attachment (PersonAttachments.Category).</summary>
    public enum SpecialUsages
    {
        None = 0,
        Personenfoto = 1,
        ProfilePicture = Personenfoto,
        Portrait = 2,
    }
}
