/*
 * Turns an image element into an inline Aspose image shape. It uses the element's image, or a
 * built-in placeholder when conversion failed and is not suppressed, and resizes it through
 * WordTools.TransformImage. The shape is kept in a node list that GetNodes returns. If the element
 * has no parent, the shape is also appended, inside a new paragraph, to the end of the last
 * section's body.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using Aspose.Words;
using Aspose.Words.Drawing;
using Jalbeno.Framework.Aspose.Properties;
using Jalbeno.Framework.Document;

namespace Jalbeno.Framework.Aspose.Word.TsDocumentRenderer
{
    using Document = global::Aspose.Words.Document;

    /// <summary>
    /// Dieser Renderer wurde für den Template-Driven-Report geschrieben.
    /// </summary>
    public class ImageElementRenderer : IImageElementRenderer, IAsposeWordRenderer
    {
        /// <summary>
        /// Holds only the nodes from the latest Render call, because each call starts a new list.
        /// Read GetNodes before rendering the next element.
        /// </summary>
        private IList<Node> m_nodes;
        private readonly Document m_doc;

        public ImageElementRenderer(Document doc)
        {
            m_nodes = new List<Node>();
            m_doc = doc;
        }

        public void Render(IElement element)
        {
            m_nodes = new List<Node>();
            IImageElement imageElement = element as IImageElement;
            if (imageElement == null)
            {
                throw new ArgumentException("element ist nicht vom Typ TextElement");
            }
            Image sourceImage = imageElement.Image;
            // With no image, the placeholder is used only when conversion failed and showing it is
            // not suppressed. Otherwise nothing is rendered and GetNodes returns an empty list.
            if (sourceImage == null)
            {
                if (imageElement.ConvertImageDataFailed && !imageElement.SuppressInvalidDataImage)
                {
                    sourceImage = Resources.InvalidImageData_400x400_en;
                }
                else
                {
                    return;
                }
            }
            // Keeping the aspect ratio is passed as the negation of ChangeRatio.
            var imageMergingData = WordTools.TransformImage(null, sourceImage, imageElement.Width, imageElement.Height, !imageElement.ChangeRatio, imageElement.DisableResizing, true, imageElement.DisableZooming);
            var converter = TypeDescriptor.GetConverter(typeof(Image));
            // The image is turned into a byte array by its type converter and wrapped in a stream
            // that Aspose reads. The stream is disposed once the shape is built.
            using (Stream imageStream = new MemoryStream((byte[])converter.ConvertTo(imageMergingData.Image, typeof(byte[]))))
            {
                var shape = new Shape(m_doc, ShapeType.Image);
                shape.ImageData.SetImage(imageStream);
                shape.WrapType = WrapType.Inline;
                shape.RelativeHorizontalPosition = RelativeHorizontalPosition.Column;
                shape.RelativeVerticalPosition = RelativeVerticalPosition.Paragraph;
                // If either dimension is -1, the shape's width and height are not set here.
                if (imageMergingData.ImageWidth != -1 && imageMergingData.ImageHeight != -1)
                {
                    shape.Width = imageMergingData.ImageWidth;
                    shape.Height = imageMergingData.ImageHeight;
                }
                m_nodes.Add(shape);
                // A shape with no parent goes into a new paragraph at the end of the last
                // section's body. A shape with a parent is only added to the node list.
                if (imageElement.ParentElement == null)
                {
                    var para = new Paragraph(m_doc);
                    para.GetChildNodes(NodeType.Any, false).Add(shape);
                    m_doc.Sections[m_doc.Sections.Count - 1].Body.GetChildNodes(NodeType.Any, false).Add(para);
                }
            }
        }

        public IList<Node> GetNodes()
        {
            return m_nodes;
        }
    }
}
