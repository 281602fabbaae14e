/*
 * Attachment service for persons that extends the generic typed variant. It adds filtering by
 * category, merging the attachments of two persons, and lookup and creation keyed by a
 * SpecialUsages value. It can also supply an owner group for new attachments. AddSpecialAttachment
 * takes the owner and the public permission as optional arguments.
 */
using System.Collections.Generic;
using System.IO;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Attachments
{
    public interface IPersonAttachmentToolsService : IAttachmentToolsService<ts_DataPerson, IPersonDataClassAttachment>
    {
        /// <summary>
        /// The category argument narrows the list. It may be null.
        /// </summary>
        OperationResult<IList<IPersonDataClassAttachment>> GetAttachments(ts_DataPerson person, [CanBeNull] ts_DataPersonAttachmentCategory code);

        OperationResult MergePersons(ts_DataPerson person, ts_DataPerson notMergedContact);

        /// <summary>
        /// Prüft auf vorhandenen Anhang für den Typ <paramref name="specialUsages"/> und die Person <paramref name="person"/>.
        /// Liefert bei mehreren vorhandenen Attachments nur das erste! 
        /// </summary>
        OperationResult<IPersonDataClassAttachment> GetSpecialAttachment(ts_DataPerson person, SpecialUsages specialUsages);

        /// <summary>
        /// Batch form of the special-attachment lookup. It covers many persons and returns one
        /// combined list.
        /// </summary>
        OperationResult<IList<IPersonDataClassAttachment>> GetSpecialAttachments(IEnumerable<ts_DataPerson> persons,
            SpecialUsages specialUsages);

        OperationResult<ts_DataOwnerGroup> GetDefaultOwnerForNewAttachment([NotNull] ts_DataPerson person);

        /// <summary>
        /// Owner and publicPermission are null when omitted. Because publicPermission is nullable,
        /// a call can pass no permission at all.
        /// </summary>
        OperationResult<IPersonDataClassAttachment> AddSpecialAttachment(SpecialUsages specialUsages, ts_DataPerson person
            , Stream stream, string originalFileName, ts_DataOwnerGroup owner = null, PublicPermission? publicPermission = null);
    }
}
