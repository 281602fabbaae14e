namespace Jalbeno.ApiServer;

/// <summary>
/// Files of the thumbnail cache: a cached image is read back whole; caching writes the stream from its current
/// position, creating the folder when needed.
/// </summary>
public static class ImageCacheTools
{
    /// <summary>The cached image as a stream at position 0, or null when nothing is cached under that path.</summary>
    public static MemoryStream? GetImage(string path)
    {
        if (!File.Exists(path))
            return null;
        return new MemoryStream(File.ReadAllBytes(path));
    }

    public static void CacheImage(string folder, string fileName, Stream stream)
    {
        Directory.CreateDirectory(folder);
        using var file = new FileStream(Path.Combine(folder, fileName), FileMode.Create, FileAccess.Write);
        stream.CopyTo(file);
    }
}
