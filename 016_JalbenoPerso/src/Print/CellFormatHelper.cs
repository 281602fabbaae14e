/*
 * Writes a value into a document table cell with alignment, word wrap, format string and optional
 * background. When the resulting text is wider than the cell, it shrinks the font to fit. A
 * Graphics object on a 1×1 bitmap, set to millimetre units, is created once per helper and reused
 * for every measurement.
 */
using System.Drawing;
using System.Linq;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;



namespace Jalbeno.Perso.Print;
public class CellFormatHelper
{
	private readonly Graphics m_gdiGraphics;

	public CellFormatHelper()
	{
		var bmp = new Bitmap(1, 1);
		this.m_gdiGraphics = Graphics.FromImage(bmp);
		this.m_gdiGraphics.PageUnit = GraphicsUnit.Millimeter;
	}

	/// <summary>
	/// Zero shows as an empty cell; other values use "#,0.0#", e.g. 1234.5 gives "1,234.5".
	/// </summary>
	public void SetValueAndFormatCell(double value, CellElement cell)
	{
		if (value != 0.0)
		{
			this.SetValueAndFormatCell(value, true, cell, "#,0.0#", HAlign.Center);
		}
		else
		{
			this.SetValueAndFormatCell(string.Empty, true, cell);
		}
	}

	public void SetValueAndFormatCell(object value, bool autoSizeText, CellElement cell, string formatString = null, HAlign horizontalAlignment = HAlign.Center, VAlign verticalAligne = VAlign.Bottom, Color? backColor = default)
	{
		cell.Format.HorizontalAlignment = horizontalAlignment;
		cell.Format.VerticalAlignment = verticalAligne;
		cell.Format.WordWrap = true;
		cell.FormatString = formatString;
		cell.Value = value;
		if (backColor != null)
		{
			cell.Format.BackColor = (Color)backColor;
		}
		// Nothing to measure when auto-sizing is off or the text is empty.
		if (!autoSizeText || string.IsNullOrEmpty(cell.Text))
		{
			return;
		}

		// Note: MeasureString has missing pixels. We subtract a known width from our column width before calculating the ratio.

		const float minSize = 4.5f;

		var sz = this.m_gdiGraphics.MeasureString(cell.Text, cell.Format.Font);
		// Example: cell width 20.5 and measured width 25 give ratio 0.8, so size 10 becomes 8.
		// Size 5 would become 4 and is clamped to 4.5.
		var ratio = (cell.Width - 0.5) / sz.Width;
		if (ratio >= 1.0) // MeasureString hat zuweilen "fehlende Pixel".
		{
			return;
		}
		var newSize = cell.Format.Font.Size * (float)ratio;
		cell.Format.Font = new Font(cell.Format.Font.FontFamily, (newSize > minSize ? newSize : minSize));
	}
}
