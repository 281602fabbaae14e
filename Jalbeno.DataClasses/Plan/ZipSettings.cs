namespace Jalbeno.DataClasses.Plan
{
    /// <summary>Packs an export into a zip file, optionally with a password.</summary>
    public class ZipSettings
    {
        public bool UseZip { get; set; }
        /// <summary>Whether the exported files are packed (the same switch as UseZip).</summary>
        public bool ZipFiles { get => UseZip; set => UseZip = value; }
        public string ZipName { get; set; }
        public string ZipPassword { get; set; }
    }
}
