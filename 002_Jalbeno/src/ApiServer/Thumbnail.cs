using System.Drawing;

namespace Jalbeno.ApiServer;

/// <summary>
/// Scales a picture down to a thumbnail, keeping its proportions: the size bounds the height of a portrait
/// thumbnail and the width of any other. Smaller pictures keep their size.
/// </summary>
public class Thumbnail
{
    public Image GetThumbnail(string path, int pixelSize, bool portrait)
    {
        using var picture = Image.FromFile(path);
        var scale = Math.Min(1d, (double)pixelSize / (portrait ? picture.Height : picture.Width));
        var width = Math.Max(1, (int)Math.Round(picture.Width * scale));
        var height = Math.Max(1, (int)Math.Round(picture.Height * scale));
        return new Bitmap(picture, width, height);
    }
}
