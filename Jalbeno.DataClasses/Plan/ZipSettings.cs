namespace Jalbeno.DataClasses.Plan
{
    /// <summary>Packs an export into a zip file, optionally with a password.</summary>
    public class ZipSettings
    {
        public bool UseZip { get; set; }
        public string ZipName { get; set; }
        public string ZipPassword { get; set; }
    }
}
