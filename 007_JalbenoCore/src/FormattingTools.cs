using System;
using System.Globalization;

namespace Jalbeno.Core;

/// <summary>
/// Collection of formatting helpers
/// </summary>
public sealed class FormattingTools
{
    static readonly string[] ByteSuffixes = new[] { " Bytes", " KB", " MB", " GB", " TB", " PB", " EB" };

    /// <summary>
    /// Converts a byte count to string
    /// </summary>
    /// <param name="byteCount">The byte count to convert</param>
    /// <returns>A humanreadable string that represents the byte count</returns>
    /// <remarks>Source: http://stackoverflow.com/a/281679 </remarks>
    public static string BytesToString(long byteCount)
    {
        if (byteCount == 0)
        {
            return "0" + ByteSuffixes[0];
        }
        long bytes = Math.Abs(byteCount);
        // Picks the largest 1024 power that fits, e.g. 1536 gives place 1 and returns "1.5 KB".
        int place = Convert.ToInt32(Math.Floor(Math.Log(bytes, 1024)));
        double num = Math.Round(bytes / Math.Pow(1024, place), 1);
        // Restores the sign of negative counts; InvariantCulture always uses a dot as the decimal
        // separator.
        return (Math.Sign(byteCount) * num).ToString(CultureInfo.InvariantCulture) + ByteSuffixes[place];
    }
}
