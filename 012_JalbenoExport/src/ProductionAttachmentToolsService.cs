using System;
using System.Collections.Generic;
using System.IO;
using Jalbeno.Core.Attachments;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;

namespace Jalbeno.Export
{
    /// <summary>
    /// The production attachments as the CSV exports (1.10 to 2.2) see them on the server: the legacy attachment store
    /// they read through is not part of the program, so it counts as not configured and the exports leave the
    /// attachments out, as they do wherever no store is set up. Every other member is refused.
    /// </summary>
    public class ProductionAttachmentToolsService : IProductionAttachmentToolsService
    {
        public bool IsConfigured() => false;

        public OperationResult<IList<IProductionDataClassAttachment>> GetAttachments(IList<ts_DataProduction> productions) => throw NotConfigured();

        public OperationResult<IList<IProductionDataClassAttachment>> GetAttachments(ts_DataProduction data) => throw NotConfigured();

        public OperationResult UpdateAttachment(IDataClassAttachment attachment) => throw NotConfigured();

        public OperationResult UpdateAttachmentData(IDataClassAttachment attachment, Stream stream, string originalFileName) => throw NotConfigured();

        public OperationResult<IDataClassAttachment> AddAttachment(IDataClass parent, Stream stream, string originalFileName, ts_DataOwnerGroup defaultOwner) => throw NotConfigured();

        public OperationResult<IList<IDataClassAttachment>> GetAttachments(IDataClass parent) => throw NotConfigured();

        public OperationResult<bool> HasAttachments(IDataClass parent) => throw NotConfigured();

        public OperationResult DeleteAttachment(IDataClassAttachment attachment) => throw NotConfigured();

        public OperationResult<Stream> GetAttachmentData(IDataClassAttachment attachment, bool makeLocalCopy = true) => throw NotConfigured();

        public KnownFileType GetFileType(string fileExtension) => throw NotConfigured();

        private static NotSupportedException NotConfigured() => new NotSupportedException("No attachment store is configured for the production attachments of the exports.");
    }
}
