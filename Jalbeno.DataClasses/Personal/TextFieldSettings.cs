namespace Jalbeno.DataClasses.Personal
{
    /// <summary>The settings of a text field: the text a new value starts with, and whether the value holds field tokens filled in from its record.</summary>
    public class TextFieldSettings
    {
        public string DefaultText { get; set; }

        public bool MergeData { get; set; }
    }
}
