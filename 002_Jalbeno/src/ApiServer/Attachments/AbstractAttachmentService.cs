/*
 * Stores uploaded files on disk and records them as Attachment rows through the EF context, as the
 * base for attachment controllers; it also serves JPEG thumbnails from a disk cache. Derived
 * classes supply the parent-container lookup, the read and write permission checks, and the
 * mapping from client-sent partial metadata to domain records. Ids come from request headers first
 * and then the query string. The base directory is read once from a settings row and cached, every
 * stored-file path is resolved under base/category and must stay inside that folder, and
 * thumbnails live under base/_cache/category/x<size>. Multipart uploads are split into a JSON
 * metadata part and a file part whose bytes are buffered in memory.
 */
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.WebUtilities;
using System.Threading.Tasks;
using Giraffe;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using Microsoft.Net.Http.Headers;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.DataClasses;
using Attachment = Jalbeno.Data.Models.Attachment;

namespace Jalbeno.ApiServer.Attachments
{
    /// <summary>
    /// The container type exposes its attachment links through GetAttachments, each link wraps an
    /// Attachment row, and the partial type is what clients send as JSON and MapPartial or Create
    /// turn into a link.
    /// </summary>
    public abstract class AbstractAttachmentService<TAttachmentsContainer, TAttachmentDomainMetadata, TPartialAttachmentDomainMetadata> : ControllerBase
        where TAttachmentsContainer: class, IHasAttachments<TAttachmentDomainMetadata>
        where TAttachmentDomainMetadata: class, IAttachment
        where TPartialAttachmentDomainMetadata : class
    {
        
        protected readonly ILogger<AttachmentService<TAttachmentsContainer, TAttachmentDomainMetadata>> Logger;
        
        /// <summary>
        /// Names the subfolder under the base path, is stamped on new Attachment rows, and is what
        /// FailIfCategoryIsNotCorrect compares against.
        /// </summary>
        protected readonly string AttachmentStorageCategory;

        protected readonly JalbenoContext Ctx;
        
        
        

        /// <summary>
        /// Static in a generic class, so each closed generic type keeps its own copy. It stays null
        /// until GetBasePath succeeds and nothing in this class resets it, so a changed setting is
        /// not picked up by a running process.
        /// </summary>
        private static string? m_basePath;
        protected abstract void MapPartial(TAttachmentDomainMetadata attachment, TPartialAttachmentDomainMetadata partial);
        
        protected abstract TAttachmentDomainMetadata Create(TPartialAttachmentDomainMetadata partial);
        
        protected abstract bool CanReadAttachmentLinks(TAttachmentsContainer attachmentParent);
        /// <summary>
        /// newAttachmentLinkOwnerId may be null, so implementations must decide what a missing
        /// owner means.
        /// </summary>
        protected abstract bool CanWriteAttachmentLinks(TAttachmentsContainer attachmentParent, int? newAttachmentLinkOwnerId);
        protected abstract Task<TAttachmentsContainer> GetAttachmentParent(int attachmentParentId);
        private int? TryReadFromHeader(string name)
        {
            // StringValues converts to a comma-joined string, so a header sent twice, such as
            // "3,4", fails int.TryParse and yields null.
            if (HttpContext.Request.Headers.TryGetValue(name, out var values) && int.TryParse(values, out var type))
            {
                return type;
            }

            return null;
        }
        
        private int? TryReadFromQueryParameter(string name)
        {
            if (HttpContext.Request.Query.TryGetValue(name, out var values) && int.TryParse(values, out var type))
            {
                return type;
            }

            return null;
        }
 

        /// <summary>
        /// The header wins over the query string: header AttachmentId: 5 with ?AttachmentId=7 gives
        /// 5, while a non-numeric header falls through to the query value.
        /// </summary>
        private int? TryReadFromRequestMetadata(string name)
        {
            var value = TryReadFromHeader(name);
            if (value.HasValue)
            {
                return value.Value;
            }

            var value2 = TryReadFromQueryParameter(name);
            if (value2.HasValue)
            {
                return value2.Value;
            }

            return null;
        }

        /// <summary>
        /// Turns a missing or unparseable id into a BadRequestException so callers can rely on a
        /// value.
        /// </summary>
        private int GetAttachmentContainerId()
        {
            var containerId = TryGetAttachmentContainerId();
            if (containerId == null)
            {
                throw new BadRequestException("AttachmentContainerId not found in request metadata");
            }

            return containerId.Value;
        }
        
        private int? TryGetAttachmentId()
        {
            return TryReadFromRequestMetadata("AttachmentId");
        }
        
        private int? TryGetAttachmentContainerId()
        {
            return TryReadFromRequestMetadata("AttachmentContainerId");
        }

        private int GetAttachmentId()
        {
            var attachmentId = TryGetAttachmentId();
            if (attachmentId == null)
            {
                throw new BadRequestException("AttachmentId not found in request metadata");
            }

            return attachmentId.Value;
        }


        /// <summary>
        /// Only these exact strings are accepted for the file part; the check uses ordinal string
        /// equality, so "image/PNG" does not match.
        /// </summary>
        private readonly string[] allowedContentTypes =
            { "image/png", "image/jpeg", "image/gif", "image/bmp", "application/octet-stream" };


        protected AbstractAttachmentService(string category, IServiceProvider serviceProvider, JalbenoContext ctx)
        {
            Logger = serviceProvider.GetRequiredService<ILogger<AttachmentService<TAttachmentsContainer, TAttachmentDomainMetadata>>>();
            Ctx = ctx;
            AttachmentStorageCategory = category;
        }
        
        
        /// <summary>
        /// Loads the Settings row for section AttachmentService and key BasicSettings and
        /// deserializes its DataValue into AttachmentServiceSettings. The directory is checked
        /// before caching, so a missing directory throws on every call and is never cached.
        /// </summary>
        private async Task<string> GetBasePath()
        {
            if (m_basePath != null) return m_basePath;
            var s = await Ctx.Settings.FirstOrDefaultAsync(x => x.Section == "AttachmentService" && x.KeyName == "BasicSettings");

            if (s == null)
            {
                throw new ConfigurationException("No AttachmentService BasicSettings found");
            }

            var settings = s.DataValue.Deserialize<AttachmentServiceSettings>();
            if (settings == null)
            {
                throw new ConfigurationException("No AttachmentService BasicSettings found (settings are empty)");
            }

            ThrowIfBasePathDirectoryDoesNotExist(settings.BasePath);
            m_basePath = settings.BasePath;
            return m_basePath;
        }
        
        /// <summary>
        /// Creates the category folder on first use, then rejects any file name that resolves
        /// outside it.
        /// </summary>
        private async Task<string> GetPath(string fileName)
        {
            string path = Path.Combine(await GetBasePath(), AttachmentStorageCategory);

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // Trimming the trailing separator and then appending exactly one makes the prefix test
            // exact. With folder /data/att/docs, "../x" resolves to /data/att/x and a sibling
            // docs2 does not start with "/data/att/docs/", so both are rejected; a rooted name
            // replaces the folder in Path.Combine and fails the same way.
            var folder = Path.TrimEndingDirectorySeparator(Path.GetFullPath(path));
            var fullPath = Path.GetFullPath(Path.Combine(folder, fileName));
            if (!fullPath.StartsWith(folder + Path.DirectorySeparatorChar, StringComparison.Ordinal))
            {
                throw new BadRequestException("Invalid file name");
            }

            return Path.Combine(path, fileName);
        }

        private void ThrowIfBasePathDirectoryDoesNotExist(string? path)
        {
            if (!Directory.Exists(path))
            {
                throw new ConfigurationException("BasePath Directory '$" + path + "' does not exists");
            }
        }

        /// <summary>
        /// The thumbnail folder is not created here; readers check for existence themselves.
        /// </summary>
        private async Task<string> GetThumbnailBasePath(string category)
        {
            string path = Path.Combine(await GetBasePath(), "_cache", category);

            return path;
        }
        
        /// <summary>
        /// Readers pass create false so a lookup never leaves empty size folders behind.
        /// </summary>
        private async Task<string> GetThumbnailPath(string category, int size, bool create)
        {
            string path = Path.Combine(await GetThumbnailBasePath(category), "x" + size);
            if (create)
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }

            return path;
        }


        /// <summary>
        /// FileShare.Read lets other readers open the file at the same time; the caller owns the
        /// returned stream and must dispose it.
        /// </summary>
        protected async Task<FileStream> GetFileStream(string fileName)
        {
            var path = await GetPath(fileName);
            if (!System.IO.File.Exists(path))
            {
                throw new BadRequestException(string.Format(Properties.Resources.AttachmentService_GetStream_FileNotExists, path));
            }

            return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
        }
        
        
        private async Task<string> CheckFile(string fileName)
        {
            var path = await GetPath(fileName);
            if (!System.IO.File.Exists(path))
            {
                throw new BadRequestException(string.Format(Properties.Resources.AttachmentService_GetStream_FileNotExists, path));
            }

            return path;
        }
        

        /// <summary>
        /// The file is written before the row is saved. A zero-length write throws before any row
        /// is added.
        /// </summary>
        protected async Task<Attachment> WriteFileToDiskAndCreateAttachmentAsync(string originalFileName, Stream fileStream)
        {
            var (storageFileName, fileLength) = await WriteFileContentToDisk(originalFileName, fileStream);

            if (fileLength == 0)
            {
                throw new Exception("File length is 0. This is probably a bug");
            }
        
            var attachment = NewAttachment(originalFileName, fileLength, storageFileName);
            Ctx.Attachments.Add(attachment);
            await Ctx.SaveChangesAsync();
        
            return attachment;
        }

        private async Task<(string StorageFileName, long fileLength)> WriteFileContentToDisk(string originalFileName, Stream fileStream)
        {
            var storageFileName = GetStorageFileName(originalFileName);
            var path = await GetPath(storageFileName);

            var fileLength = await WriteFileContetToDiskAsync(fileStream, path);
            return (storageFileName, fileLength);
        }

        /// <summary>
        /// AttachmentName drops the extension, so "report.pdf" gives "report", while
        /// OriginalFileName keeps the full string as sent.
        /// </summary>
        private Attachment NewAttachment(string originalFileName, long fileLength, string storageFileName)
        {
            var originalName = Path.GetFileNameWithoutExtension(originalFileName);
        
            var attachment = new Attachment()
            {
                AttachmentName = originalName,
                Category = AttachmentStorageCategory,
                FileLength = (int)fileLength,
                OriginalFileName = originalFileName,
                StoredFileName = storageFileName,
            };
            return attachment;
        }

        /// <summary>
        /// Overwrites the stored file in place under its existing StoredFileName and updates the
        /// length and original name on the tracked entity. It does not call SaveChangesAsync, so
        /// the caller must save. Every cached thumbnail for the file, in any size folder, is
        /// deleted so the next request regenerates it from the new content.
        /// </summary>
        protected async Task UpdateAttachmentFileContent(Attachment attachment, string originalFileName, Stream fileStream)
        {
            var ext = Path.GetExtension(originalFileName);
            var path = await GetPath(attachment.StoredFileName);
            attachment.FileLength = (int)(await WriteFileContetToDiskAsync(fileStream, path));
            attachment.OriginalFileName = originalFileName;
            var thumbnailBasePath = await GetThumbnailBasePath(attachment.Category);
            if (Directory.Exists(thumbnailBasePath))
            {
                var thumbnailFileName = Path.ChangeExtension(attachment.StoredFileName, ".jpg");
                foreach (var dir in Directory.GetDirectories(thumbnailBasePath))
                {
                    var thumbnail = Path.Combine(dir, thumbnailFileName);
                    if (System.IO.File.Exists(thumbnail))
                    {
                        System.IO.File.Delete(thumbnail);
                    }
                }
            }
        }
        
        /// <summary>
        /// Path.GetFileName drops any client directory part, so "C:\tmp\photo.png" becomes an
        /// 18-digit local timestamp followed by "photo.png". Two uploads with the same name in the
        /// same ten-thousandth of a second map to the same file.
        /// </summary>
        protected string GetStorageFileName(string originalFileName)
        {
            return DateTime.Now.ToString("yyyyMMddHHmmssffff") + Path.GetFileName(originalFileName);
        }

        /// <summary>
        /// FileMode.Create truncates an existing file. Copying starts at the stream's current
        /// position, and the returned length is that of the written file.
        /// </summary>
        protected async Task<long> WriteFileContetToDiskAsync(Stream stream, string path)
        {
            using FileStream fs = new FileStream(path, FileMode.Create);
            await stream.CopyToAsync(fs);
            fs.Flush();
            return fs.Length;
        }

        /// <summary>
        /// Both ids are required. Single throws when the container has no link, or more than one,
        /// with that AttachmentId.
        /// </summary>
        private async Task<TAttachmentDomainMetadata> LoadAttachmentAndDomainMetadata()
        {
            var containerId = GetAttachmentContainerId();
            var attachmentId = GetAttachmentId();

            var d = (await GetAttachmentParent(containerId)).GetAttachments()
                .Single(v => v.AttachmentId == attachmentId);

            return d;
        }

        /// <summary>
        /// The file goes first: CheckFile throws when it is missing, which leaves both database
        /// rows untouched. The link and the Attachment row are then removed in one
        /// SaveChangesAsync.
        /// </summary>
        protected async Task DeleteAttachmentAndFileAsync(TAttachmentDomainMetadata attachment)
        {
            await DeleteFile(attachment.Attachment);
            Ctx.Set<TAttachmentDomainMetadata>().Remove(attachment);
            Ctx.Attachments.Remove(attachment.Attachment);
            await Ctx.SaveChangesAsync();
        }
        

        /// <summary>
        /// Only the size folders listed here are searched for cached thumbnails; a missing
        /// thumbnail is skipped quietly, but a missing original throws before anything is deleted.
        /// </summary>
        protected async Task DeleteFile(Attachment attachment)
        {
            var path = await CheckFile(attachment.StoredFileName);
            System.IO.File.Delete(path);
            var sizes = new[]
            {
                20,
                100, 150,
                250,
                300, 350, 400,
                500,
                750, 800, 850, 900, 950, 1000, 1050
            };

            var fileName = Path.ChangeExtension(attachment.StoredFileName, ".jpg");
            foreach (var nPixelSize in sizes)
            {
                var tpath = await GetThumbnailPath(attachment.Category, nPixelSize, false);
                var filename = Path.Combine(tpath, fileName);
                if (System.IO.File.Exists(filename))
                {
                    System.IO.File.Delete(filename);
                }
            }
        }

        private enum AttachmentFileType
        {
            Document,
            Workbook,
            Text,
            Picture,
            Pdf,
            Unknown
        }

        /// <summary>
        /// Expects the leading dot that Path.GetExtension returns; matching is case-insensitive
        /// through ToLower, so ".JPG" is a Picture.
        /// </summary>
        private AttachmentFileType GetFileType(string fileExtension)
        {
            switch (fileExtension.ToLower())
            {
                case ".doc":
                case ".dot":
                case ".rtf":
                case ".docx":
                case ".docm":
                case ".dotx":
                case ".dotm":
                    return AttachmentFileType.Document;
                case ".xls":
                case ".xlsx":
                    return AttachmentFileType.Workbook;
                case ".txt":
                    return AttachmentFileType.Text;
                case ".jpg":
                case ".gif":
                case ".png":
                case ".bmp":
                case ".jpeg":
                case ".tiff":
                    return AttachmentFileType.Picture;
                case ".pdf":
                    return AttachmentFileType.Pdf;
                default:
                    return AttachmentFileType.Unknown;
            }
        }

        protected void FailIfCategoryIsNotCorrect(Attachment attachment)
        {
            if (attachment.Category != AttachmentStorageCategory)
            {
                throw new BadRequestException($"Attachment category is not correct. Expected '{AttachmentStorageCategory}' but got '{attachment.Category}'");
            }
        }

        
        /// <summary>
        /// On a cache miss, only Picture types are rendered: the thumbnail is saved as JPEG into
        /// memory, cached under the size folder, and returned. Any other type throws.
        /// </summary>
        protected async Task<Stream> GetAttachmentThumbnail(Attachment attachment, int nPixelSize, bool bPortrait)
        {
            string thumbnailPath = await GetThumbnailPath(attachment.Category, nPixelSize, false);

            // The cached image file name always has an extension of '.jpg'
            string thumbnailFileName = Path.ChangeExtension(attachment.StoredFileName, ".jpg");
                
            MemoryStream? stream = ImageCacheTools.GetImage(Path.Combine(thumbnailPath, thumbnailFileName));
            if (stream != null)
            {
                return stream;
            }

            stream = new MemoryStream();
            string path = await CheckFile(attachment.StoredFileName);
            
            Console.WriteLine("name/path "+path);
            string ext = Path.GetExtension(attachment.StoredFileName);
            switch (GetFileType(ext))
            {
                case AttachmentFileType.Picture:
                    var image = (new Thumbnail()).GetThumbnail(path, nPixelSize, bPortrait);
                    image.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
                    break;
                default:
                    string message = "No Thumbnail can be created for " + ext + "!";
                    throw new Exception(message);
            }
            // Rewinding before caching lets the cache read the whole image, and rewinding again
            // afterwards lets the caller read from the start.
            stream.Position = 0;
            ImageCacheTools.CacheImage(thumbnailPath, thumbnailFileName, stream);
            stream.Position = 0;
            
            return stream;
        }

        private bool IsAllowedContentType(string? contentType)
        {
            return allowedContentTypes.Contains(contentType);
        }

        /// <summary>
        /// Requires a multipart/form-data body and reads its sections in order. A section with no
        /// parseable content type, or with application/json, is deserialized as the partial
        /// metadata. A section with an allowed type is taken as the file, and any other type
        /// throws. Later sections of the same kind replace earlier ones. If no metadata part
        /// arrives, jsonData stays null and is returned as such.
        /// </summary>
        private async Task<(Stream stream, TPartialAttachmentDomainMetadata data, string fileName)> ReadBinaryAndJsonData()
        {
            var ctx = this.HttpContext;

            MediaTypeHeaderValue? mediaTypeHeader;
            if (!MediaTypeHeaderValue.TryParse(ctx.Request.ContentType, out mediaTypeHeader) ||
                // Not a multipart request
                !mediaTypeHeader.MediaType.Equals("multipart/form-data", StringComparison.OrdinalIgnoreCase))
            {
                throw new BadRequestException("Incorrect mime-type");
            }

            var serializer = ctx.RequestServices.GetService<Giraffe.Json.ISerializer>();

            byte[]? binaryData = null;
            Stream? fileStream = null;
            TPartialAttachmentDomainMetadata? jsonData = null;
            // 70 is the boundary length limit enforced by GetBoundary.
            var boundary = GetBoundary(mediaTypeHeader, 70);
            var multipartReader = new MultipartReader(boundary, ctx.Request.Body);
            string? fname = null;
            Console.WriteLine("Reading multipart data with boundary " + boundary);
            while (await multipartReader.ReadNextSectionAsync() is { } section)
            {
                if (!MediaTypeHeaderValue.TryParse(section.ContentType, out var sectionMediaType))
                {
                    Console.WriteLine("Invalid or no content type in section. ContentType=" + section.ContentType);
                    jsonData = await serializer.DeserializeAsync<TPartialAttachmentDomainMetadata>(section.Body)!;
                    continue;
                }

                if (sectionMediaType.MediaType.Equals("application/json", StringComparison.OrdinalIgnoreCase))
                {
                    jsonData = await serializer.DeserializeAsync<TPartialAttachmentDomainMetadata>(section.Body)!;
                }
                else if (IsAllowedContentType(sectionMediaType.MediaType.Value))
                {
                    Console.WriteLine("content type is image/png");
                    // For `form-data; name="file"; filename="a.png"`, the split picks `
                    // filename="a.png"`, the "=" split takes `"a.png"`, and removing the quotes
                    // leaves `a.png`.
                    var uploadFileName = section.Headers["Content-Disposition"].FirstOrDefault()!.Split(";").FirstOrDefault(v => v.Contains("filename"));
                    fname = uploadFileName?.Split("=")[1];
                    fname = fname?.Replace("\"", "");

                    fileStream = section.Body;
                    // The whole file is buffered in memory because the section body can only be
                    // read once.
                    using (var ms = new MemoryStream())
                    {
                        await section.Body.CopyToAsync(ms, ctx.RequestAborted);
                        binaryData = ms.ToArray();
                    }
                }
                else
                {
                    throw new Exception("Invalid/unhandled content type in section. ContentType=" + section.ContentType);
                }
            }

            Console.WriteLine("Finished reading multipart data with boundary " + boundary);
            if (fname == null)
            {
                throw new BadRequestException("Could not detect filename");
            }
            
            if (fileStream == null)
            {
                throw new BadRequestException("Could not read file content");
            }

            Console.WriteLine("data: " + serializer.SerializeToString(jsonData));
            // A fresh MemoryStream over the buffered bytes is returned, because section.Body has
            // already been read to its end.
            MemoryStream stream = new MemoryStream(binaryData!);
            stream.Position = 0;
            return (stream, jsonData!, fname);
        }

        /// <summary>
        /// Strips surrounding quotes, so boundary="abc" gives abc. An empty boundary, or one longer
        /// than lengthLimit, throws InvalidDataException.
        /// </summary>
        internal static string GetBoundary(MediaTypeHeaderValue contentType, int lengthLimit)
        {
            var boundary = HeaderUtilities.RemoveQuotes(contentType.Boundary);
            if (StringSegment.IsNullOrEmpty(boundary))
            {
                throw new InvalidDataException("Missing content-type boundary.");
            }

            if (boundary.Length > lengthLimit)
            {
                throw new InvalidDataException($"Multipart boundary length limit {lengthLimit} exceeded.");
            }

            return boundary.ToString();
        }
    }
}
