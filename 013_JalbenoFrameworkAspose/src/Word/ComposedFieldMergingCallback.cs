using System;
using System.Collections.Generic;
using Aspose.Words.MailMerging;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Framework.Aspose.Word
{
    /// <summary>
    /// Allow to add your custom FieldMergingCallback to the attached one after processing.
    /// </summary>
    public class ComposedFieldMergingCallback: IFieldMergingCallback
    {
        /// <summary>
        /// The list is created lazily on first access to Callbacks.
        /// </summary>
        [NotNull]
        private readonly Lazy<IList<IFieldMergingCallback>> m_callbacks = new Lazy<IList<IFieldMergingCallback>>(()=>new List<IFieldMergingCallback>());

        /// <summary>
        /// Custom FieldMergingCallback
        /// </summary>
        /// <remarks>
        /// <para>
        /// Example:
        /// <code language="VB">
        /// using (var doc = new global::Aspose.Words.Document(reportFile.FullName))
        /// {
        ///    //Mail merge
        ///    doc.MailMerge.FieldMergingCallback = new ComposedFieldMergingCallback();
        ///    // add handler EscapeDoubleQuotesHandler to handle speech marks as described by Aspose
        ///    // http://www.aspose.com/docs/display/wordsnet/Inserting+Speech+Marks+into+a+Mail+Merge+Region
        ///    doc.MailMerge.FieldMergingCallback.Callbacks.Add(new EscapeDoubleQuotesHandler());
        ///    // add handler ConverterFilterMergeFieldHandler to handle Field parameter Filter
        ///    doc.MailMerge.FieldMergingCallback.Callbacks.Add(new ConverterFilterMergeFieldHandler(false));
        ///    // add handler ConverterFilterMergeFieldHandler to handle Field parameter Filter and delete field if condition in not satisfied
        ///    doc.MailMerge.FieldMergingCallback.Callbacks.Add(new ConverterFilterMergeFieldHandler(true));
        ///    // add handler ConverterFilterMergeFieldNodeChangingHandler to delete row otherwize.
        ///    doc.MailMerge.FieldMergingCallback.Callbacks.Add(new ConverterFilterMergeFieldNodeChangingHandler());
        ///    doc.Save( reportTargetPath + "Acknowledged-Report-" + repiortId+ ".doc" );
        /// }
        /// </code>
        /// </para>
        /// </remarks>
        [NotNull]
        public IList<IFieldMergingCallback> Callbacks
        {
            get { return m_callbacks.Value; }
        }

        /// <summary>
        /// Callbacks run in list order on the same args, so a later handler sees and can overwrite
        /// Text set by an earlier one.
        /// </summary>
        public void FieldMerging(FieldMergingArgs args)
        {
            foreach (var action in Callbacks)
            {
                action.FieldMerging(args);            
            }
        }

        public void ImageFieldMerging(ImageFieldMergingArgs args)
        {
            foreach (var action in Callbacks)
            {
                action.ImageFieldMerging(args);
            }
        }
    }
}
