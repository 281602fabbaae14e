/*
 * Uploads local files to a remote folder, keeping at most the first subfolder below a local base
 * directory. UploadFileToFolder wraps a single path.
 */
using System.IO;

namespace Jalbeno.Core.FileTransfer
{
    public static class FileTransferClientExtension
    {
        public static void UploadFilesToFolder(this IFileTransferClient client, string localBaseDirectory, string[] localFilePaths, string remoteDirectory)
        {
            // Skips the base plus one separator. Base C:\data (7 chars) gives 8, so
            // C:\data\img\a\x.png leaves img\a\x.png. With remote folder out, this becomes
            // out\img, and the file goes to out\img\x.png; the inner folder a is dropped. Every
            // path must start with the base, or Substring may throw.
            int cutLength = localBaseDirectory.Length + (localBaseDirectory.EndsWith(@"\") ? 0 : 1);

            foreach (string localFilePath in localFilePaths)
            {
                string itemToCut = localFilePath.Substring(cutLength);

                string upperDirectory = remoteDirectory;
                int separatorIndex = itemToCut.IndexOf(Path.DirectorySeparatorChar);
                if (separatorIndex >= 0)
                {
                    string leadingDirectory = itemToCut.Substring(0, separatorIndex);
                    upperDirectory = string.IsNullOrEmpty(upperDirectory) ? leadingDirectory : Path.Combine(upperDirectory, leadingDirectory);
                }


                string fileName = Path.GetFileName(localFilePath);
                string remoteFilePath = string.IsNullOrEmpty(upperDirectory) ? fileName : Path.Combine(upperDirectory, fileName);


                client.UploadFile(localFilePath, remoteFilePath);
            }
        }

        public static void UploadFileToFolder(this IFileTransferClient client, string localBaseDirectory, string localFilePath, string remoteDirectory)
        {
            UploadFilesToFolder(client, localBaseDirectory, new[] { localFilePath }, remoteDirectory);
        }
    }
}
