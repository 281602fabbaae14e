using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// File names, document and template extensions, and working folders for generated documents.
    /// Extensions are compared case-insensitively, with or without the leading dot.
    /// </summary>
    public static class ts_FileTools
    {
        /// <summary>Output format of a document. The lower-case and s_ff names are older names of the same values.</summary>
        public enum FileFormat
        {
            Word = 0,
            Excel = 1,
            Pdf = 2,
            Html = 3,
            Rtf = 4,
            Xls = Excel,
            xlsx = Excel,
            s_ff_Word = Word,
        }

        private static readonly string[] s_wordExtensions = { ".doc", ".docx", ".docm", ".dot", ".dotx", ".dotm", ".rtf", ".odt", ".ott", ".htm", ".html", ".txt" };
        private static readonly string[] s_excelExtensions = { ".xls", ".xlsx", ".xlsm", ".xlt", ".xltx", ".xltm", ".csv", ".ods", ".ots" };
        private static readonly (string Template, string Document)[] s_templateExtensions =
        {
            (".dot", ".doc"), (".dotx", ".docx"), (".dotm", ".docm"), (".ott", ".odt"),
            (".xlt", ".xls"), (".xltx", ".xlsx"), (".xltm", ".xlsm"), (".ots", ".ods"),
        };

        private static string Normalize(string extension)
        {
            if (string.IsNullOrEmpty(extension))
                return string.Empty;
            extension = extension.Trim().ToLowerInvariant();
            return extension.StartsWith(".") ? extension : "." + extension;
        }

        public static bool IsExtensionSupportedByWord(string extension) => s_wordExtensions.Contains(Normalize(extension));
        public static bool IsExtensionSupportedByExcel(string extension) => s_excelExtensions.Contains(Normalize(extension));
        public static bool IsFileWordDocument(string fileName) => IsExtensionSupportedByWord(Path.GetExtension(fileName ?? string.Empty));

        /// <summary>".dotx" gives ".docx"; an extension that is no template extension is returned as given.</summary>
        public static string GetDocumentExtensionForTemplateExtension(string extension)
        {
            var match = s_templateExtensions.FirstOrDefault(t => t.Template == Normalize(extension));
            return match.Document ?? extension;
        }

        /// <summary>".docx" gives ".dotx"; an extension without a template form is returned as given.</summary>
        public static string GetTemplateExtensionForDocumentExtension(string extension)
        {
            var match = s_templateExtensions.FirstOrDefault(t => t.Document == Normalize(extension));
            return match.Template ?? extension;
        }

        public static void EnsureDirectoryExists(string directory)
        {
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);
        }

        /// <summary>The name with every character that is not allowed in file names replaced by '_'.</summary>
        public static string GetSafeFileName(this string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return fileName;
            var invalid = Path.GetInvalidFileNameChars().Concat(new[] { '<', '>', ':', '"', '/', '\\', '|', '?', '*' }).ToArray();
            return new string(fileName.Select(c => invalid.Contains(c) || char.IsControl(c) ? '_' : c).ToArray());
        }

        /// <summary>The path with a safe file name; the folder part is kept.</summary>
        public static string GetSafeFilePath(this string filePath)
        {
            if (filePath == null)
                throw new ArgumentNullException(nameof(filePath));
            string directory = Path.GetDirectoryName(filePath);
            string name = GetSafeFileName(Path.GetFileName(filePath));
            return string.IsNullOrEmpty(directory) ? name : Path.Combine(directory, name);
        }

        /// <summary>"c:\x\report.docx" gives "c:\x\report_250314093000.docx" (separator and time format as given).</summary>
        public static string AppendTimeStamp(string filePath, string separator = "_", string format = "yyyyMMddHHmmss")
        {
            string directory = Path.GetDirectoryName(filePath);
            string name = Path.GetFileNameWithoutExtension(filePath) + separator + DateTime.Now.ToString(format, CultureInfo.InvariantCulture) + Path.GetExtension(filePath);
            return string.IsNullOrEmpty(directory) ? name : Path.Combine(directory, name);
        }

        /// <summary>The path itself if no such file exists, else the first free "name (n).ext".</summary>
        public static string GetNextPossibleFileName(string filePath)
        {
            if (!File.Exists(filePath))
                return filePath;
            string directory = Path.GetDirectoryName(filePath) ?? string.Empty;
            string name = Path.GetFileNameWithoutExtension(filePath);
            string extension = Path.GetExtension(filePath);
            for (int i = 1; ; i++)
            {
                string candidate = Path.Combine(directory, $"{name} ({i}){extension}");
                if (!File.Exists(candidate))
                    return candidate;
            }
        }

        /// <summary>The working folder for documents of an area (a sub folder of the temp folder), created if missing.</summary>
        public static string GetDocumentsStorage(string area)
        {
            string folder = Path.Combine(Path.GetTempPath(), "Jalbeno", string.IsNullOrEmpty(area) ? "Documents" : GetSafeFileName(area));
            EnsureDirectoryExists(folder);
            return folder;
        }

        /// <summary>A free path for the document name and extension in the folder.</summary>
        public static string GetDocName(string folder, string name, string extension)
        {
            EnsureDirectoryExists(folder);
            return GetNextPossibleFileName(Path.Combine(folder, name + Normalize(extension)));
        }

        /// <summary>A new, unused file path in the temp folder: "prefix_suffix_&lt;guid&gt;.extension".</summary>
        public static string GetTemplateFileName(string extension, string prefix, string suffix) =>
            Path.Combine(Path.GetTempPath(), $"{prefix}_{suffix}_{Guid.NewGuid():N}{Normalize(extension)}");
    }
}
