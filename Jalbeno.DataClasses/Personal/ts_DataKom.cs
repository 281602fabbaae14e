namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A contact entry of a person (table PersonContactData) under its legacy name.</summary>
    public class ts_DataKom : ts_DataPersonContactData
    {
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        /// <summary>The entry's value (number, address).</summary>
        public string Communication => DataValue;
    }
}
