/*
 * Runs file-system work through one static SemaphoreSlim of count 1, shared by every method and
 * caller, so creates, deletes, reads into memory and writes do not overlap. The semaphore is not
 * reentrant, so methods that build on others call them before taking it; waiting while already
 * holding it would block forever. WriteStreamToDisk first creates the folders and an empty file,
 * then copies the source under the lock. ReadFileStreamFromDiskAsync holds the lock only while
 * opening the file, and the caller must dispose the stream it returns.
 */
using Microsoft.IdentityModel.Tokens;
using Jalbeno.Framework.Extensions;
using Jalbeno.DataTypes.Exceptions;

namespace Jalbeno.ApiServer;

public class IOService
{
    private static readonly SemaphoreSlim _semaphoreSlim = new(1, 1);
    
    public static async Task CreateDirectoryIfNotExists(string directoryPath)
    {
        try
        {
            await _semaphoreSlim.WaitAsync();
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }
        }
        finally
        {
            _semaphoreSlim.Release();
        }
    }

    public static async Task CreateFileAndDirectoriesIfNotExists(string filePath)
    {
        try
        {
            await CreateDirectoryIfNotExists(Path.GetDirectoryName(filePath));
            await _semaphoreSlim.WaitAsync();
            
            if (!File.Exists(filePath))
            {
                using (File.Create(filePath)) { }
            }
        }
        finally
        {
            _semaphoreSlim.Release();
        }
    }

    public static async Task DeleteIfExists(string path, bool recursive = false)
    {
        try
        {
            await _semaphoreSlim.WaitAsync();
            
            if (File.Exists(path)) 
            {
                File.Delete(path);
            }
            else if (Directory.Exists(path)) 
            {
                Directory.Delete(path, recursive);
            }
        }
        finally
        {
            _semaphoreSlim.Release();
        }
    }

    public static async Task<byte[]> GetBytesFromStream(Stream stream)
    {
        try
        {
            var data = new byte[stream.Length];
            await _semaphoreSlim.WaitAsync();
            // Reads up to Length bytes. If the stream ends early, the rest of the array stays zero
            // instead of an exception being thrown.
            await stream.ReadAtLeastAsync(data, data.Length, throwOnEndOfStream: false);
            return data;
        }
        finally
        {
            _semaphoreSlim.Release();
        }
    }

    public static async Task WriteStreamToDisk(Stream byteStream, string filePath, FileMode fileMode = FileMode.Create )
    {
        await CreateFileAndDirectoriesIfNotExists(filePath);

        var fileStream = new FileStream(filePath, fileMode, FileAccess.Write);
            
        try {
            await _semaphoreSlim.WaitAsync();

            // The source must be seekable. It is always copied from its start, wherever the caller
            // left its position.
            byteStream.Position = 0;
            await byteStream.CopyToAsync(fileStream);
            await fileStream.FlushAsync();
        }
        catch (Exception e)
        {
            await fileStream.DisposeAsync();
            File.Delete(filePath);
            throw new InternalServerErrorException("Couldnt write stream to disk", e);
        }
        finally
        {
            await fileStream.DisposeAsync();
            _semaphoreSlim.Release();
        }
    }
    
    public static async Task<FileStream> ReadFileStreamFromDiskAsync(string path)
    {
        try
        {
            await _semaphoreSlim.WaitAsync();

            if (File.Exists(path)) 
            {
                // Opened with FileShare.Read so other readers can open the same file while this
                // stream is open.
                return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, useAsync: true) ;
            }
            
            throw new FileNotFoundException($"The file at path {path} does not exist.");
        }
        finally
        {
            _semaphoreSlim.Release();
        }
    }
}
