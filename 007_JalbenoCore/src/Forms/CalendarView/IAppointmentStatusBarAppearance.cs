using System.Drawing;

namespace Jalbeno.Core.Forms.CalendarView
{
    /// <summary>
    /// When OverwriteDefault is false, the standard status colors apply.
    /// </summary>
    public interface IAppointmentStatusBarAppearance
    {
        /// <summary>
        /// Specifies whether the standard appointment status color is overwritten.
        /// </summary>
        bool OverwriteDefault { get; set; }

        /// <summary>
        /// Gets or sets the value of a color for the range in the status bar.
        /// </summary>
        Color BackgroundColor { get; set; }

        /// <summary>
        /// Gets or sets the color value to be used for text in the status bar.
        /// </summary>
        Color ForegroundColor { get; set; }

        /// <summary>
        /// Gets or sets the edge color value.
        /// </summary>
        Color BorderColor { get; set; }
    }
}
