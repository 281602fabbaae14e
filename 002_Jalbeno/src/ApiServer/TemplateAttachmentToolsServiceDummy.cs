/*
 * Satisfies ITemplateAttachmentToolsService without any behaviour: every member, including the
 * boolean and file-type queries, throws NotImplementedException instead of returning a value. The
 * two DocumentOutputServiceServer overrides shown make no call to it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Jalbeno.Core.Attachments;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;

namespace Jalbeno.ApiServer
{
    public class TemplateAttachmentToolsServiceDummy : ITemplateAttachmentToolsService
    {
        /// <summary>
        /// The exception escapes to the caller, so code that expects a failed OperationResult gets
        /// an exception instead.
        /// </summary>
        public OperationResult UpdateAttachment(IDataClassAttachment attachment)
        {
            throw new NotImplementedException();
        }

        public OperationResult UpdateAttachmentData(IDataClassAttachment attachment, Stream stream, string originalFileName)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Both AddAttachment overloads throw the same way: this one, which takes a parent and an
        /// owner group, and the one that takes a template.
        /// </summary>
        public OperationResult<IDataClassAttachment> AddAttachment(IDataClass parent, Stream stream, string originalFileName, ts_DataOwnerGroup defaultOwner)
        {
            throw new NotImplementedException();
        }

        public OperationResult<IList<IDataClassAttachment>> GetAttachments(IDataClass parent)
        {
            throw new NotImplementedException();
        }

        public OperationResult<bool> HasAttachments(IDataClass parent)
        {
            throw new NotImplementedException();
        }

        public OperationResult DeleteAttachment(IDataClassAttachment attachment)
        {
            throw new NotImplementedException();
        }

        public OperationResult<Stream> GetAttachmentData(IDataClassAttachment attachment, bool makeLocalCopy = true)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// This throws instead of returning false, so checking the configuration before use fails
        /// the same way as the operations themselves.
        /// </summary>
        public bool IsConfigured()
        {
            throw new NotImplementedException();
        }

        public KnownFileType GetFileType(string fileExtension)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Template attachment lookup also throws, so no template's stored file can be reached
        /// through this service.
        /// </summary>
        public OperationResult<ITemplateDataClassAttachment> GetAttachment(ts_DataTemplate template)
        {
            throw new NotImplementedException();
        }

        public OperationResult<IDataClassAttachment> AddAttachment(ts_DataTemplate template, Stream stream, string originalFileName)
        {
            throw new NotImplementedException();
        }
    }
}
