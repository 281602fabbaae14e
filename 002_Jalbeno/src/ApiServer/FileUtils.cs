/*
 * Builds file responses. The MIME type comes from the extension of the name, so 'a.pdf' gives
 * application/pdf, and an unknown extension falls back to application/octet-stream.
 * FileDownloadName is set only when download is true, which makes the response an attachment.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;

namespace Jalbeno.ApiServer;

public static class FileUtils
{
    public static string GetFileMetaData(string fileName) {
        var provider = new FileExtensionContentTypeProvider();

        if (!provider.TryGetContentType(fileName, out var contentType))
        {
            contentType = "application/octet-stream";
        }

        return contentType;
    }

    public static FileContentResult GetFileContentResult(MemoryStream memoryStream, string fileName, bool download) {
        var result = new FileContentResult(memoryStream.ToArray(), GetFileMetaData(fileName));
        if (download) {
            result.FileDownloadName = fileName;
        }

        return result;
    }
}
