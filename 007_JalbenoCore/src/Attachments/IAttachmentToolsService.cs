/*
 * Storage operations shared by all attachment kinds: add, read, update metadata or binary data,
 * delete, check presence and map extensions to file types. Each storage call returns its outcome
 * wrapped in an OperationResult. The generic variant adds a GetAttachments overload that is typed
 * to one parent class and one attachment type.
 */
using System.Collections.Generic;
using System.IO;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Attachments
{
    public interface IAttachmentToolsService
    {
        /// <summary>
        /// Alles außer der Binärdaten neu speichern.
        /// </summary>
        OperationResult UpdateAttachment(IDataClassAttachment attachment);

        /// <summary>
        /// Binärdaten neu speichern.
        /// </summary>
        OperationResult UpdateAttachmentData(IDataClassAttachment attachment, Stream stream, string originalFileName);

        /// <summary>
        /// Adds a new attachment from a stream. The parent, the original file name and an owner
        /// group are passed in.
        /// </summary>
        OperationResult<IDataClassAttachment> AddAttachment(IDataClass parent, Stream stream, string originalFileName,
            ts_DataOwnerGroup defaultOwner);

        OperationResult<IList<IDataClassAttachment>> GetAttachments(IDataClass parent);
        
        OperationResult<bool> HasAttachments(IDataClass parent);

        OperationResult DeleteAttachment(IDataClassAttachment attachment);

        /// <summary>
        /// If the caller omits makeLocalCopy, it is true.
        /// </summary>
        OperationResult<Stream> GetAttachmentData(IDataClassAttachment attachment, bool makeLocalCopy = true);

        bool IsConfigured();

        KnownFileType GetFileType(string fileExtension);
    }

   /// <summary>
   /// TDataClass is contravariant (in). A service built for a base parent type can therefore stand
   /// in where a derived parent type is expected.
   /// </summary>
   public interface IAttachmentToolsService<in TDataClass, TAttachment> : IAttachmentToolsService where TDataClass : IDataClass
                                                                                                     where TAttachment : IDataClassAttachment
   {
      OperationResult<IList<TAttachment>> GetAttachments(TDataClass data);
   }
}
