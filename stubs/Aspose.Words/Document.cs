// Stand-in for Aspose.Words.Document (paid library, not served). It keeps the tree built through it; saving writes
// the document's text (DocumentText), and loading reads that text back.
using System;
using System.IO;
using System.Text;
using Aspose.Words.MailMerging;
using Aspose.Words.Properties;
using Aspose.Words.Saving;

namespace Aspose.Words
{
    public class Document : DocumentBase
    {
        public Document()
        {
            MailMerge = new MailMerge(this);
            var section = new Section(this);
            AppendChild(section);
            section.AppendChild(new Body(this));
            section.Body.AppendChild(new Paragraph(this));
        }

        public Document(string fileName) : this(File.OpenRead(fileName), true) { OriginalFileName = Path.GetFullPath(fileName); }

        public Document(Stream stream) : this(stream, false) { }

        private Document(Stream stream, bool dispose)
        {
            MailMerge = new MailMerge(this);
            try
            {
                var reader = new StreamReader(stream, Encoding.UTF8);
                DocumentText.Read(this, reader.ReadToEnd());
            }
            finally
            {
                if (dispose) stream.Dispose();
            }
        }

        public override NodeType NodeType => NodeType.Document;
        public MailMerge MailMerge { get; private set; }
        public SectionCollection Sections => new SectionCollection(this);
        public Section FirstSection => (Section)GetChild(NodeType.Section, 0, false);
        public Section LastSection => (Section)GetChild(NodeType.Section, -1, false);
        public string OriginalFileName { get; private set; }
        public string AttachedTemplate { get; set; } = string.Empty;
        public BuiltInDocumentProperties BuiltInDocumentProperties { get; private set; } = new BuiltInDocumentProperties();
        public CustomDocumentProperties CustomDocumentProperties { get; private set; } = new CustomDocumentProperties();
        public StyleCollection Styles { get; private set; } = new StyleCollection();

        protected override void CloneFormats()
        {
            MailMerge = new MailMerge(this);
            Styles = Styles.Copy();
            BuiltInDocumentProperties = BuiltInDocumentProperties.Copy<BuiltInDocumentProperties>();
            CustomDocumentProperties = CustomDocumentProperties.Copy<CustomDocumentProperties>();
        }

        public Document Clone()
        {
            var clone = (Document)Clone(true);
            clone.Document = clone;
            clone.SetDocument(clone);
            return clone;
        }

        public void AppendDocument(Document srcDoc, ImportFormatMode importFormatMode)
        {
            foreach (Section section in srcDoc.Sections) AppendChild(ImportNode(section, true, importFormatMode));
        }

        public void EnsureMinimum()
        {
            if (FirstSection == null) AppendChild(new Section(this));
            FirstSection.EnsureMinimum();
        }

        /// <summary>
        /// Both do nothing in this stub, whereas Aspose.Words recomputes field results and builds
        /// the page layout.
        /// </summary>
        public void UpdateFields() { }
        public void UpdatePageLayout() { }

        public override bool Accept(DocumentVisitor visitor) => AcceptCore(visitor, visitor.VisitDocumentStart(this), () => visitor.VisitDocumentEnd(this));

        public void Save(string fileName) => Save(fileName, SaveFormatOf(fileName));

        public void Save(string fileName, SaveFormat saveFormat)
        {
            using (var stream = File.Create(fileName)) Save(stream, saveFormat);
        }

        /// <summary>
        /// Every option except SaveFormat is ignored here, whereas Aspose.Words applies the other
        /// options too.
        /// </summary>
        public void Save(string fileName, SaveOptions saveOptions) => Save(fileName, saveOptions.SaveFormat);

        public void Save(Stream stream, SaveOptions saveOptions) => Save(stream, saveOptions.SaveFormat);

        public void Save(Stream stream, SaveFormat saveFormat)
        {
            // Every format other than Text writes GetText's raw text, control characters included,
            // instead of the file format Aspose.Words would produce.
            var bytes = Encoding.UTF8.GetBytes(saveFormat == SaveFormat.Text ? ToString(SaveFormat.Text) : GetText());
            stream.Write(bytes, 0, bytes.Length);
        }

        private static SaveFormat SaveFormatOf(string fileName)
        {
            var extension = Path.GetExtension(fileName).TrimStart('.');
            return Enum.TryParse(extension, true, out SaveFormat format) ? format : SaveFormat.Docx;
        }
    }
}
