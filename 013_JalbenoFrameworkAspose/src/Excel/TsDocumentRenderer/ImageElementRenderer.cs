/*
 * Places an image element at the worksheet's active cell. The cell first gets the element's text
 * and style, then the image is scaled by WordTools.TransformImage and inserted as a picture
 * anchored at that cell. The row and column are widened to fit it, and the active cell moves one
 * row down, so consecutive image elements stack in one column.
 */
using System;
using System.ComponentModel;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Jalbeno.Framework.Aspose.Word;
using Jalbeno.Framework.Document;

namespace Jalbeno.Framework.Aspose.Excel.TsDocumentRenderer
{
    internal class ImageElementRenderer : IImageElementRenderer
    {
        private readonly Workbook m_wBook;

        public ImageElementRenderer(Workbook wBook)
        {
            m_wBook = wBook;
        }

        public void Render(IElement element)
        {
            var imageElement = element as IImageElement;
            if (imageElement == null)
                throw new ArgumentException("element ist nicht vom Typ IImageElement");

            Worksheet w = ExcelTools.GetWorksheet(m_wBook, element);

            int row, column;

            // The active cell's name, such as "B3", becomes zero-based indices, here row 2 and
            // column 1.
            CellsHelper.CellNameToIndex(w.ActiveCell, out row, out column);
            Cell c = w.Cells[row, column];
            Style s = c.GetStyle();

            RendererFactory.PutValue(element, c, s);
            RendererFactory.SetStyle(m_wBook, ((IElement)imageElement).Format, s, ((IElement)imageElement).Doc, true);
            c.SetStyle(s);

            System.Drawing.Image image = imageElement.Image;
            // With no image, a placeholder is used only when conversion failed and is not
            // suppressed. Otherwise Render returns after writing the cell, without advancing the
            // active cell.
            if (image == null)
            {
                if (imageElement.ConvertImageDataFailed && !imageElement.SuppressInvalidDataImage)
                    image = Properties.Resources.InvalidImageData_400x400_en;
                else
                    return;
            }

            ImageMergingData resizedImage = WordTools.TransformImage(null, image, imageElement.Width, imageElement.Height, !imageElement.ChangeRatio, imageElement.DisableResizing, true, imageElement.DisableZooming);

            // The resized image is turned into a byte array by its type converter, and the picture
            // is built from that stream.
            using (MemoryStream ms = new MemoryStream((byte[])TypeDescriptor.GetConverter(typeof(System.Drawing.Image)).ConvertTo(resizedImage.Image, typeof(byte[]))))
            {
                int pos = w.Pictures.Add(row, column, ms);
                Picture pic = w.Pictures[pos];
                // A width or height of -1 keeps the size the picture got from the inserted data.
                if (resizedImage.ImageWidth != -1 && resizedImage.ImageHeight != -1)
                {
                    pic.WidthPt = resizedImage.ImageWidth;
                    pic.HeightPt = resizedImage.ImageHeight;
                }

                // Wenn die aktuelle Höhe der Zeile kleiner als die des Bildes ist, die Größe der Zeile auf die des Bildes setzen
                if (w.Cells.GetRowHeightPixel(row) < pic.Height)
                    w.Cells.SetRowHeightPixel(row, pic.Height);

                // Wenn die aktuelle Breite des Columns kleiner als die des Bildes ist, die Größe des Columns auf die des Bildes setzen
                if (w.Cells.GetColumnWidthPixel(column) < pic.Width)
                    w.Cells.SetColumnWidthPixel(column, pic.Width);
            }

            //Active Cell um eins weiter setzen
            w.ActiveCell = CellsHelper.CellIndexToName(row + 1, column);
        }
    }
}
