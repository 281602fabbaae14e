/*
 * Holds image file bytes and decodes them into an Image only on the first read of Image, caching
 * that result. Size and ratio settings are plain properties left for the renderer named by
 * Renderer.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace Jalbeno.Framework.Document
{
    /// <summary>An image made from image file data (the data is read when the image is first used).</summary>
    public class ImageElement : ElementBase, IImageElement
    {
        private readonly byte[] m_data;
        private Image m_image;
        private bool m_converted;

        public ImageElement(TsDocument doc, byte[] data) : base(doc)
        {
            m_data = data;
        }

        public Image Image
        {
            get
            {
                if (!m_converted)
                {
                    // Marked before decoding, so a failure is not retried and later reads return
                    // the cached null.
                    m_converted = true;
                    // Null or empty data gives a null Image and leaves ConvertImageDataFailed
                    // false.
                    if (m_data != null && m_data.Length > 0)
                    {
                        try
                        {
                            m_image = Image.FromStream(new MemoryStream(m_data));
                        }
                        catch (Exception e) when (e is ArgumentException || e is ExternalException || e is OutOfMemoryException)
                        {
                            // Bytes that cannot be decoded leave the image null and raise this
                            // flag.
                            ConvertImageDataFailed = true;
                        }
                    }
                }

                return m_image;
            }
        }

        public int? Width { get; set; }

        public int? Height { get; set; }

        public bool ChangeRatio { get; set; }

        public bool DisableResizing { get; set; }

        public bool DisableZooming { get; set; }

        /// <summary>
        /// Stays false until Image has been read at least once.
        /// </summary>
        public bool ConvertImageDataFailed { get; private set; }

        public bool SuppressInvalidDataImage { get; set; }

        public override Type Renderer => typeof(IImageElementRenderer);
    }
}
