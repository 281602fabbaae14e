namespace Jalbeno.ApiServer;

public static class PathTools
{
    /// <summary>
    /// The path of <paramref name="fileName"/> inside <paramref name="directory"/>; a name that leads out of the
    /// directory (for example "../x" or a rooted path) is refused.
    /// </summary>
    public static string GetFilePathWithinDirectory(string directory, string fileName)
    {
        var path = Path.GetFullPath(Path.Combine(directory, fileName));
        var relativePath = Path.GetRelativePath(Path.GetFullPath(directory), path);
        if (relativePath == ".." || relativePath.StartsWith(".." + Path.DirectorySeparatorChar) || Path.IsPathRooted(relativePath))
        {
            throw new ArgumentException("The file must lie inside the directory.", nameof(fileName));
        }
        return path;
    }
}
