namespace Jalbeno.Core.Import
{
    /// <summary>Describes a file to import together with its origin.</summary>
    public class FileWithSettings
    {
        /// <summary>Gets or sets the name of the file.</summary>
        public string FileName { get; set; }

        /// <summary>Gets or sets the base uri the file was downloaded from.</summary>
        public string BaseUri { get; set; }
    }
}
