/*
 * Stores uploaded files below a base directory that is read from the settings table, and keeps one
 * database row per file. Files live at base/Category/StoredFileName and thumbnails at
 * base/_cache/category/x{size}/ under the stored name with a .jpg extension. Every path is built
 * through BuildPathFromBasePath, which keeps it inside the base directory. Creating a file writes
 * it and then adds its row inside one transaction, and deletes the file if that fails. Update and
 * delete first read the current file into memory, so that on failure they can roll back and write
 * those bytes back. All disk access goes through IOService's static methods.
 */
using System.Drawing.Imaging;
using System.IO;
using Microsoft.EntityFrameworkCore;
using Jalbeno.ApiServer.Attachments;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.DataClasses;
using Exception = System.Exception;

namespace Jalbeno.ApiServer;

public class FilesAndAttachmentsService
{
    /// <summary>
    /// Context on which every transaction here is opened; reads, saves and rollbacks all go through
    /// it.
    /// </summary>
    private JalbenoContext _ctx;
    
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
    /// Matches the extension without regard to case, so '.JPG' and '.jpg' both give Picture.
    /// Anything unlisted, including an empty extension, gives Unknown. Only the Picture result is
    /// tested, before a thumbnail is made.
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
    private ILogger<FilesAndAttachmentsService> _logger;
    public FilesAndAttachmentsService(JalbenoContext context, ILogger<FilesAndAttachmentsService> logger)
    {
        _ctx = context ?? throw new ArgumentNullException(nameof(context));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }
    /// <summary>
    /// Queries the row with section AttachmentService and key BasicSettings on every call and
    /// returns its BasePath. A missing row, settings that deserialize to null, or a directory that
    /// does not exist each raise ConfigurationException.
    /// </summary>
    public async Task<string> GetBasePath()
    {
        var settingsEntry = await _ctx.Settings.FirstOrDefaultAsync(x => x.Section == "AttachmentService" && x.KeyName == "BasicSettings");
        if (settingsEntry == null)
        {
            throw new ConfigurationException("No AttachmentService BasicSettings found", false);
        }
        var settings = ts_DataSetting_C.Deserialize<AttachmentServiceSettings>(settingsEntry.DataValue, null);
        if (settings == null)
        {
            throw new ConfigurationException("No AttachmentService BasicSettings found (settings are empty)", false);
        }
        if (!Directory.Exists(settings.BasePath))
        {
            throw new ConfigurationException("BasePath Directory '$" + settings.BasePath + "' does not exists", false);
        }

        return settings.BasePath;
    }
    /// <summary>
    /// Joins the segments under the base path and rejects any result outside it. For the segments
    /// 'docs' and '../../etc' the relative path starts with '..', so ArgumentException is thrown. A
    /// rooted segment makes Path.Combine drop everything before it, and the same checks catch that
    /// case. The combined path is returned as built, not normalized.
    /// </summary>
    public async Task<string> BuildPathFromBasePath(params string[] pathSegments) {
        var basePath = await GetBasePath();
        var path = Path.Combine(basePath, Path.Combine(pathSegments));
        // GetRelativePath returns an absolute path when the two paths share no root, which the
        // IsPathRooted test catches.
        var relativePath = Path.GetRelativePath(Path.GetFullPath(basePath), Path.GetFullPath(path));
        if (relativePath == ".."
            || relativePath.StartsWith(".." + Path.DirectorySeparatorChar)
            || relativePath.StartsWith(".." + Path.AltDirectorySeparatorChar)
            || Path.IsPathRooted(relativePath))
        {
            throw new ArgumentException("The path must stay inside the attachment base directory.", nameof(pathSegments));
        }
        return path;
    }
    public async Task<string> GetPathForAttachment(Attachment attachment) {
        return await BuildPathFromBasePath(attachment.Category, attachment.StoredFileName);
    }

    public async Task<string> GetAttachmentPathById(int attachmentId) {
        var attachment = await GetAttachmentById(attachmentId);
        return await GetPathForAttachment(attachment);
    }

    public async Task<FileStream> GetFileStreamForAttachmentId(int attachmentId) {
        return await IOService.ReadFileStreamFromDiskAsync(await GetAttachmentPathById(attachmentId));
    }

    /// <summary>
    /// The '_cache' folder sits inside the base directory, so thumbnail paths pass the same
    /// containment check.
    /// </summary>
    public async Task<string> BuildPathFromThumbnailBasePath(params string[] pathSegments) {
        return await BuildPathFromBasePath("_cache", Path.Combine(pathSegments));
    }
    
    /// <summary>
    /// For category 'photos' and size 128 this gives base/_cache/photos/x128. When create is set,
    /// the folder is made if it is absent.
    /// </summary>
    public async Task<string> GetThumbnailPath(string category, int size, bool create) {
        var filePath = await BuildPathFromThumbnailBasePath(category, "x" + size);
        
        if (create)
            await IOService.CreateDirectoryIfNotExists(filePath);
        
        return filePath;
    }

    /// <summary>
    /// Writes the stream to disk, then adds the row, and commits only after both succeed. The
    /// stored name puts an 18-digit local timestamp, down to ten-thousandths of a second, in front
    /// of the original name, so 'a.pdf' becomes those digits followed by 'a.pdf'. On failure the
    /// transaction is rolled back, the stream is disposed and any file that was written is deleted.
    /// On success the stream is left to the caller.
    /// </summary>
    public async Task<Attachment> CreateAttachmentAndFile(Stream stream, string fileName, string pathNameOrCategory, int? ownerGroupId = null, string? displayName = null, string? note = null, int? sort = null)
    {
        var fileNameOnDisk = DateTime.Now.ToString("yyyyMMddHHmmssffff") + fileName;
        
        // Empty input is refused before any transaction or file exists. The stream must support
        // Length.
        if (stream.Length == 0)
        {
            throw new Exception("Datei enthaelt keine Daten");
        }

        using var transaction = await _ctx.Database.BeginTransactionAsync();
        // Stays null if the path check throws, so the catch deletes a file only once a path was
        // built.
        string? filePath = null;
        try {
            filePath = await BuildPathFromBasePath(pathNameOrCategory, fileNameOnDisk);
                                
            await IOService.WriteStreamToDisk(stream, filePath, FileMode.Create);

            // The display name defaults to the original name without its extension ('report.pdf'
            // gives 'report'). Sort defaults to 0, and FileLength is the stream length cast to
            // int.
            var attachment = new Attachment()
            {
                AttachmentName = (displayName == null) ? Path.GetFileNameWithoutExtension(fileName) : displayName,
                Category = pathNameOrCategory,
                FileLength = (int)stream.Length,
                OriginalFileName = fileName,
                StoredFileName = fileNameOnDisk,
                OwnerGroupId = ownerGroupId,
                Note = note,
                Sort = sort == null ? (short)0 : (short)sort,
            };

            var res = _ctx.Attachments.Add(attachment);
            await _ctx.SaveChangesAsync();
            await transaction.CommitAsync();

            return res.Entity;
        }
        catch (Exception e)
        {
            await transaction.RollbackAsync();
            await stream.DisposeAsync();
            if (filePath != null)
            {
                await IOService.DeleteIfExists(filePath);
            }
            throw new Exception("Couldn't create File.", e);
        }
    }

    /// <summary>
    /// A missing id raises NotFoundException instead of returning null.
    /// </summary>
    public async Task<Attachment> GetAttachmentById(int attachmentId)
    {
        Attachment? attachment = await _ctx.Attachments.FindAsync(attachmentId);

        if (attachment == null)
        {
            throw new NotFoundException($"Couldnt find attachment on db. Id: {attachmentId}");
        }

        return attachment;
    }

    /// <summary>
    /// Saves the changed row inside one transaction. When a stream is given, it also overwrites the
    /// file and clears its cached thumbnails in the same transaction. The current file is read
    /// fully into memory first, so an attachment whose file is missing fails before anything
    /// changes. On failure the transaction is rolled back and the backup bytes are written back,
    /// whether or not a stream was given. If that recovery itself fails, an IOException naming the
    /// id and path is thrown instead.
    /// </summary>
    public async Task<Attachment> UpdateAttachment(Attachment updatedFile, Stream? stream = null)
    {
        var backupFileStream = await GetFileStreamForAttachmentId(updatedFile.AttachmentId);
        byte[] backupByteArray = new byte[backupFileStream.Length];
        backupFileStream.ReadExactly(backupByteArray);
        await backupFileStream.DisposeAsync();

        using var transaction = await _ctx.Database.BeginTransactionAsync();
        try {
            // FileLength follows the new stream only when one is passed; otherwise the value the
            // caller set is saved as is.
            if (stream != null) updatedFile.FileLength = (int)stream.Length;
            _ctx.Update(updatedFile);
            // The row is saved before the file is written, so a failed write still ends in the
            // rollback below.
            await _ctx.SaveChangesAsync();
            
            if (stream != null) {
                // FileMode.Create truncates, so a shorter new file keeps none of the old one's tail.
                await IOService.WriteStreamToDisk(stream, await GetPathForAttachment(updatedFile), FileMode.Create);
                // The cached thumbnails of the old content, one folder per size, are dropped.
                var thumbnailBasePath = await BuildPathFromThumbnailBasePath(updatedFile.Category);
                // File.Delete does nothing for a missing file, so size folders without this
                // thumbnail cause no error.
                if (Directory.Exists(thumbnailBasePath))
                    foreach (var dir in Directory.GetDirectories(thumbnailBasePath))
                        File.Delete(Path.Combine(dir, Path.ChangeExtension(updatedFile.StoredFileName, ".jpg")));
            }

            await transaction.CommitAsync();
        }
        catch (Exception e)
        {
            try
            {
                await transaction.RollbackAsync();
                // FileMode.Create truncates, so the restored file ends up exactly as long as the
                // backup.
                await IOService.WriteStreamToDisk(new MemoryStream(backupByteArray), await GetAttachmentPathById(updatedFile.AttachmentId), FileMode.Create);

            }
            catch(Exception ex)
            {
                throw new IOException($"Critical error during file update. Contact support. \r\n\r\n FileId: {updatedFile.AttachmentId}\r\n Path: {await GetAttachmentPathById(updatedFile.AttachmentId)}", ex);
            }
            throw new Exception("Couldn't update File", e);
        }

        return updatedFile;
    }
    
    /// <summary>
    /// Deletes by the entity's id, so the row is looked up again.
    /// </summary>
    public async Task DeleteAttachment(Attachment attachment) => await DeleteAttachment(attachment.AttachmentId);

    /// <summary>
    /// Removes the row and the file in one transaction. The file is deleted after the row is saved
    /// but before commit, so a failed delete still rolls back the row. The file is read into memory
    /// first, so a missing file stops the delete with FileNotFoundException, and any later failure
    /// writes those bytes back.
    /// </summary>
    public async Task DeleteAttachment(int attachmentId)
    {
        var backupFileStream = await GetFileStreamForAttachmentId(attachmentId);
        byte[] backupByteArray = new byte[backupFileStream.Length];
        backupFileStream.ReadExactly(backupByteArray);
        await backupFileStream.DisposeAsync();
        var attachment = await GetAttachmentById(attachmentId);
        var attachmentPath = await GetPathForAttachment(attachment);
        
        await using var transaction = await _ctx.Database.BeginTransactionAsync();
        try {
            _ctx.Remove(attachment);

            await _ctx.SaveChangesAsync();
            
            await IOService.DeleteIfExists(attachmentPath);
            await transaction.CommitAsync();
        }
        catch (Exception e)
        {
            try
            {
                await transaction.RollbackAsync();
                // OpenOrCreate does not truncate; if the file still exists, the backup overwrites
                // it from the start.
                await IOService.WriteStreamToDisk(new MemoryStream(backupByteArray), attachmentPath, FileMode.OpenOrCreate);

            }
            catch(Exception ex)
            {
                throw new IOException($"Critical error during file delete. Contact support. \r\n\r\n FileId: {attachmentId}\r\n Path: {attachmentPath}", ex);
            }
            throw new Exception("Couldn't delete File", e);
        }
    }
        
    /// <summary>
    /// Returns a JPEG thumbnail. A cached copy from the size folder is served when the cache
    /// returns one. Otherwise only picture extensions are accepted: the image is scaled by
    /// Thumbnail, saved as JPEG into memory and cached under the stored name with a .jpg extension.
    /// The size folder is not created here, because create is false.
    /// </summary>
    public async Task<Stream> GetAttachmentThumbnail(Attachment attachment, int nPixelSize, bool bPortrait) {
        var thumbnailPath = await GetThumbnailPath(attachment.Category, nPixelSize, false);
        var thumbnailFileName = Path.ChangeExtension(attachment.StoredFileName, ".jpg");
        var stream = ImageCacheTools.GetImage(Path.Combine(thumbnailPath, thumbnailFileName));

        if (stream != null) {
            return stream;
        }
        
        stream = new MemoryStream();
        
        var bm = await GetPathForAttachment(attachment);
        Console.WriteLine("name/path " + bm);
        var myExtension = Path.GetExtension(attachment.StoredFileName);

        // This check comes after the cache lookup, so a cached thumbnail is returned whatever the
        // file type.
        if (GetFileType(myExtension) != AttachmentFileType.Picture) {
            throw new Exception("No Thumbnail can be created for " + myExtension + "!");
        }

        Thumbnail tmpThumbnail = new Thumbnail();
        var thumbnail = tmpThumbnail.GetThumbnail(bm, nPixelSize, bPortrait);
        thumbnail.Save(stream, ImageFormat.Jpeg);
        // The stream is rewound before caching so the whole image is stored. It is rewound again
        // afterwards because that call may leave the position at the end.
        stream.Position = 0;
        
        ImageCacheTools.CacheImage(thumbnailPath, thumbnailFileName, stream);
        
        stream.Position = 0;
        
        return stream;
    }
}
