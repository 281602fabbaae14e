using System.IO;

namespace Jalbeno.Framework.Document
{
    /// <summary>Saves a <see cref="TsDocument"/> in one file format, optionally into a template.</summary>
    public interface ITsDocumentExporter
    {
        /// <summary>The extension of the files written, without dot.</summary>
        string FileExtension { get; }

        string Description { get; }

        void Save(TsDocument document, string saveInFilename, string templateFileName = null);

        void Save(TsDocument document, Stream saveInStream, string templateFileName = null);

        void Save(TsDocument document, string saveInFilename, Stream templateStream);

        void Save(TsDocument document, Stream saveInStream, Stream templateStream);
    }
}
