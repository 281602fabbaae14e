using System;
using System.IO;
using System.Linq;
using Aspose.Words;
using Aspose.Words.MailMerging;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Framework.Aspose.Word
{
    using Document = global::Aspose.Words.Document;

    public static partial class WordTools
    {
        /// <summary>
        /// Reads the whole file into memory, so the template file is not held open while the
        /// document is built.
        /// </summary>
        public static Stream GetStream(string fileName)
        {
            return new MemoryStream(File.ReadAllBytes(fileName));
        }

        /// <summary>
        /// Opens the template file. For a mail merge the loaded document is used as it is; otherwise
        /// its sections are copied into a new document that names the file as attached template.
        /// </summary>
        public static Document GetNewDocumentFromTemplate(string templateFileName, bool forMailMerge)
        {
            return CreateNewDocumentFromTemplate(templateFileName, forMailMerge);
        }

        /// <summary>
        /// Merges the fields outside regions from the data source. The default handlers (quotes,
        /// images, HTML) are added to the given callback.
        /// </summary>
        public static void ExecuteMailMerge(this Document document, IMailMergeDataSource dataSource, IFieldMergingCallback fieldMergingCallback = null)
        {
            document.MailMerge.FieldMergingCallback = EnsureDefaultFieldMergingCallbacksIncluded(fieldMergingCallback);
            document.MailMerge.Execute(dataSource);
        }

        /// <summary>
        /// Fills every region "TableStart:tableName" of the document, each from a data source of its
        /// own made by the callback. The node changing callback is set only while the regions merge.
        /// </summary>
        public static void MailMergeWithRegions(this Document document, string tableName, Func<IMailMergeDataSource> createDataSourceCallback,
            IFieldMergingCallback fieldMergingCallback = null, INodeChangingCallback nodeChangingCallback = null)
        {
            string regionStart = "TableStart:" + tableName;
            int regions = document.MailMerge.GetFieldNames().Count(n => n.Equals(regionStart, StringComparison.OrdinalIgnoreCase));
            if (regions == 0)
            {
                return;
            }

            document.MailMerge.FieldMergingCallback = EnsureDefaultFieldMergingCallbacksIncluded(fieldMergingCallback);
            document.NodeChangingCallback = nodeChangingCallback;
            try
            {
                for (int i = 0; i < regions; i++)
                {
                    document.MailMerge.ExecuteWithRegions(createDataSourceCallback());
                }
            }
            finally
            {
                document.NodeChangingCallback = null;
            }
        }

        /// <summary>
        /// Appends the sections of source to target. Without separateWithPageBreak the first
        /// appended section continues on the page of the last one.
        /// </summary>
        public static void AppendDoc(this Document target, Document source, bool separateWithPageBreak = true)
        {
            bool first = true;
            foreach (Section section in source.Sections)
            {
                var imported = (Section)target.ImportNode(section, true, ImportFormatMode.KeepSourceFormatting);
                if (first && !separateWithPageBreak)
                {
                    imported.PageSetup.SectionStart = SectionStart.Continuous;
                }
                target.Sections.Add(imported);
                first = false;
            }
        }

        /// <summary>
        /// Saves in the format that the target's file extension names; unknown extensions save as Doc.
        /// </summary>
        public static void Save(Document document, string targetPath)
        {
            document.Save(targetPath, GetFormatByExtension(Path.GetExtension(targetPath).TrimStart('.')));
        }

        /// <summary>
        /// Merges data into the template; regions are filled by the converters the factory makes
        /// for them. The result is saved under document.
        /// </summary>
        public static void CreateMailMergeDocument(string document, Stream template, string tableName, IConverter data, IMailMergeRegionConverterFactory factory)
        {
            AsposeTools.LoadLicense();
            Document doc = CreateNewDocumentFromTemplate(template);
            ExecuteMailMerge(doc, new FieldConverterDataSource(data, tableName), new MailMergeHandler(factory));
            Save(doc, document);
        }
    }
}
