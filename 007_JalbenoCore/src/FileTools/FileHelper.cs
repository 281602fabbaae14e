/*
 * Writes a stream to a uniquely named file in a "jalbeno" folder under the user's temp path. It
 * then asks the shell to open that file with the program registered for its type. The caller's
 * stream is disposed after copying. Only the launch is guarded: a launch failure is reported
 * through the resolved IMessageService, while errors during writing propagate to the caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using Jalbeno.Core;
using Jalbeno.Core.InversionOfControl;

namespace Jalbeno.Core.FileTools
{
    public static class FileHelper
    {
        /// <summary>
        /// Opens the document.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="fileName">The file name.</param>
        public static void OpenFileFromStream(Stream stream, string fileName)
        {
            string tempFolderPath = Path.Combine(Path.GetTempPath(), "jalbeno");

            // The prefix has the form yyyyMMddHHmmssffff, down to ten-thousandths of a second, so
            // repeated opens of one file name get distinct paths.
            string filePath = Path.Combine(
                tempFolderPath,
                DateTime.Now.ToString("yyyyMMddHHmmssffff") + "-" + fileName);


            using (Stream str = stream)
            {
                // CreateDirectory does nothing if the folder already exists.
                Directory.CreateDirectory(tempFolderPath);

                using (
                    FileStream fileStream = new FileStream(filePath,  FileMode.Create, FileAccess.Write))
                {
                    str.CopyTo(fileStream);
                }
            }

            OpenDocument(filePath);
        }

        /// <summary>
        /// Opens the document.
        /// </summary>
        /// <param name="filename">The filename.</param>
        private static void OpenDocument(string filename)
        {
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo
                                            {
                                                Verb = "open",
                                                UseShellExecute = true,
                                                FileName = filename
                                            };


                Process.Start(startInfo);
            }
            catch (Exception exception)
            {
                IMessageService msg = Dependency.Resolve<IMessageService>();

                msg.ShowError(filename, exception);
            }
        }
    }
}
