namespace Jalbeno.DataClasses.Personal
{
    /// <summary>The person filter the person view's filter control shows and sets.</summary>
    public class ExtendedPersonFilter : PersonFilter
    {
    }
}
