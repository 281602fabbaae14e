/*
 * Fills image merge fields. The field name is wrapped in brackets and parsed for key/value
 * options, which ImageFieldMergingParameter turns into size and flag settings. The field value,
 * either a byte array or an Image, becomes an Image that WordTools.TransformImage resizes against
 * the field's place in the document. The result is re-encoded into a stream and handed back to the
 * merge engine with its width and height in points. Fields with a null value or no usable image
 * are removed, while names the parser returns null for are left to the engine's default handling.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using Aspose.Words.MailMerging;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose.Properties;
using Jalbeno.Framework.FieldConverter;

namespace Jalbeno.Framework.Aspose.Word
{
    public class ImageFieldMergingCallback : IFieldMergingCallback
    {
        private readonly FieldParser m_parser;

        public ImageFieldMergingCallback()
        {
             m_parser = new FieldParser
             {
                 IgnoreBadFormat = true
             };
        }

        public void FieldMerging([NotNull] FieldMergingArgs args)
        {
        }

        public void ImageFieldMerging([NotNull] ImageFieldMergingArgs args)
        {
            // A null result means there is no parsed field, and the callback returns without
            // touching args.
            var field = GetField(args.FieldName);
            if (field == null)
            {
                return;
            }

            if (args.FieldValue == null)
            {
                args.Field.Remove();
                return;
            }

            var param = GetImageFieldMergingParameter( field.Properties );
            var image = GetImage(args, param.SuppressInvalidDataImage);
            if (image == null)
            {
                args.Field.Remove();
                return;
            }

            // ChangeRatio is passed inverted, so this argument is true unless the field sets
            // ChangeRatio to true or 1; the anchor node is the parent of the field start.
            var data = WordTools.TransformImage(args.Field.Start.ParentNode, image, param.Width, param.Height, !param.ChangeRatio, param.NoShrink, param.DisableAdjustOnAncestor, param.DisableZooming);

            // The merge engine reads the stream and closes it after the image is inserted.
            var stream = new MemoryStream();
            // Saving with the source image's RawFormat keeps the input's encoding, also for the
            // placeholder image; the position is reset so reading starts at the first byte.
            data.Image.Save(stream, image.RawFormat);
            stream.Position = 0;
            args.ImageStream = stream;
            
            // The size computed by TransformImage is handed to the engine for both dimensions,
            // with the unit set to points.
            args.ImageWidth = new global::Aspose.Words.Fields.MergeFieldImageDimension(data.ImageWidth, global::Aspose.Words.Fields.MergeFieldImageDimensionUnit.Point);
            args.ImageHeight = new global::Aspose.Words.Fields.MergeFieldImageDimension(data.ImageHeight, global::Aspose.Words.Fields.MergeFieldImageDimensionUnit.Point);
        }

        [CanBeNull]
        private Image GetImage(ImageFieldMergingArgs args, bool suppressInvalidDataImage)
        {
            if (args.FieldValue == null)
            {
                return null;
            }

            // Byte data is decoded through the Image type converter. Any exception yields null
            // when SuppressInvalidDataImage is set, and the bundled invalid-data placeholder image
            // otherwise.
            if (args.FieldValue is byte[] imageData)
            {
                try
                {
                    return GetImageFromBytes(imageData);
                }
                catch
                {
                    if (suppressInvalidDataImage)
                    {
                        return null;
                    }
                    else
                    {
                        return Resources.InvalidImageData_400x400_en;
                    }
                }
            }
            if (args.FieldValue is Image fieldValue)
            {
                return fieldValue;
            }
            // A value of any other type gives null, which leads the caller to remove the field.
            return null;
        }

        private Image GetImageFromBytes(byte[] imageData)
        {            
            var converter = TypeDescriptor.GetConverter(typeof(Image));
            return (Image) converter.ConvertFrom(imageData);
        }

       

        private static ImageFieldMergingParameter GetImageFieldMergingParameter( System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, string>> properties)
        {
            return new ImageFieldMergingParameter(properties);
        }

        [CanBeNull]
        private Field GetField(string fieldName)
        {
            // The parser gets the name inside square brackets, so a field named Photo is parsed as
            // "[Photo]".
            var fieldNameWithDelimiters = "[" + fieldName + "]";
            var field = m_parser.ParseField(fieldNameWithDelimiters);
            return field;
        }
    }
    /// <summary>
    /// Reads image options from key/value pairs. Keys match case-insensitively, unknown keys are
    /// ignored, and a repeated key keeps its last value. NoShrink and DisableResizing set the same
    /// property.
    /// </summary>
    public class ImageFieldMergingParameter
    {
        public ImageFieldMergingParameter(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string,string>> properties)
        {
            bool GetFlagValue(string flagText)
            {
                // A flag is true only for "true" in any case or exactly "1"; "yes", "2" or null
                // all give false.
                if (string.Equals(flagText, "true", StringComparison.OrdinalIgnoreCase) || "1".Equals(flagText))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            int? GetIntValue(string intText)
            {
                // Text that int.TryParse rejects, such as "12px" or null, gives null.
                bool result = int.TryParse(intText, out var value);
                if (result)
                {
                    return value;
                }
                else
                {
                    return null;
                }
            }

            foreach (var property in properties)
            {
                if (property.Key.Equals("NoShrink", StringComparison.OrdinalIgnoreCase) || property.Key.Equals("DisableResizing", StringComparison.OrdinalIgnoreCase))
                {
                    NoShrink = GetFlagValue(property.Value);
                }
                else if (property.Key.Equals("Height", StringComparison.OrdinalIgnoreCase))
                {
                    Height = GetIntValue(property.Value);
                }
                else if (property.Key.Equals("Width", StringComparison.OrdinalIgnoreCase))
                {
                    Width = GetIntValue(property.Value);
                }
                else if (property.Key.Equals("ChangeRatio", StringComparison.OrdinalIgnoreCase))
                {
                    ChangeRatio = GetFlagValue(property.Value);
                }
                else if (property.Key.Equals("SuppressInvalidDataImage", StringComparison.OrdinalIgnoreCase))
                {
                    SuppressInvalidDataImage = GetFlagValue(property.Value);
                }
                else if (property.Key.Equals("DisableAdjustOnAncestor", StringComparison.OrdinalIgnoreCase))
                {
                    DisableAdjustOnAncestor = GetFlagValue(property.Value);
                }
                else if (property.Key.Equals("DisableZooming", StringComparison.OrdinalIgnoreCase))
                {
                    DisableZooming = GetFlagValue(property.Value);
                }
            }
        }
        

        public bool DisableZooming { get; set; }
        /// <summary>
        /// This is the only option that defaults to true; a property whose value is not true or 1
        /// turns it off.
        /// </summary>
        public bool DisableAdjustOnAncestor { get; set; } = true;
        public bool NoShrink { get; set; }
        public int? Height { get; set; }
        public int? Width { get; set; }
        public bool ChangeRatio { get; set; }
        public bool SuppressInvalidDataImage { get; set; }
    }
}
