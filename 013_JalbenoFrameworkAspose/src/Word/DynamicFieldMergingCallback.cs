/*
 * Lets a caller supply field-merging behaviour as delegates instead of writing a class. Aspose
 * calls FieldMerging and ImageFieldMerging, and each forwards the arguments to the matching
 * delegate property.
 */
using System;
using Aspose.Words.MailMerging;
using System.Diagnostics.CodeAnalysis;

namespace Jalbeno.Framework.Aspose.Word
{

    //
    // This callback allows to modify the content  before it is inserted into a document during mail merge.
    //
    public class DynamicFieldMergingCallback : IFieldMergingCallback
    {
        public Action<FieldMergingArgs> FieldMergingCallback { [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [SuppressMessage("Microsoft.Usage", "CA2227")]
            get; [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
            set; }

        public Action<ImageFieldMergingArgs> ImageFieldMergingCallback { [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [SuppressMessage("Microsoft.Usage", "CA2227")]
        get; [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        set; }

        #region Implementation of IFieldMergingCallback

        public void FieldMerging(FieldMergingArgs args)
        {
            // With no delegate set, the field merges unchanged, since nothing alters the args.
            if (FieldMergingCallback != null)
            {
                FieldMergingCallback(args);              
            }
        }

        public void ImageFieldMerging(ImageFieldMergingArgs args)
        {
            // The same rule applies to image fields: a null delegate leaves the image merge as
            // Aspose does it.
            if (ImageFieldMergingCallback != null)
            {
                ImageFieldMergingCallback(args);
            }
        }

        #endregion
    }
}
