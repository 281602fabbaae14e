namespace Jalbeno.DataClasses.Personal
{
    /// <summary>The options of an option field: the stored value of each and the text put out for it.</summary>
    public class LookupOptionsFieldSettings
    {
        public LookupValue[] LookupValues { get; set; } = new LookupValue[0];

        public class LookupValue
        {
            public string Value { get; set; }
            public string OutputText { get; set; }
        }
    }
}
