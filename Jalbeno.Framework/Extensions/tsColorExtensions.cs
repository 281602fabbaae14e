using System.Drawing;

namespace Jalbeno.Framework.Extensions
{
    public static class tsColorExtensions
    {
        /// <summary>
        /// The colour without transparency (alpha 255), so that stored half-transparent colours print as they show;
        /// an empty colour stays empty (no colour set).
        /// </summary>
        public static Color GetOpaqueColorIfNotEmpty(this Color color) => color.IsEmpty ? color : Color.FromArgb(255, color);
    }
}
