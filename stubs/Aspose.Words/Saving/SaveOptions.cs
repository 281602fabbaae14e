// Stand-in for Aspose.Words.Saving.SaveOptions (paid library, not served).
namespace Aspose.Words.Saving
{
    public abstract class SaveOptions
    {
        public abstract SaveFormat SaveFormat { get; set; }
    }
}
