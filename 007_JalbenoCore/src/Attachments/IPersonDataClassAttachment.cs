/*
 * Person attachment with an owner group (as id and object), a public permission, a sort position
 * and an optional special usage. It also inherits the nullable category.
 */
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Core.Attachments;

public interface IPersonDataClassAttachment : IDataClassAttachment, ICategorizableDataClassAttachment
{
    int PersonId { get; }
    int OwnerId { get; set; }
    PublicPermission PublicPermission { get; set; }
    ts_DataOwnerGroup Owner { get; set; }
    int Sort { get; set; }
    SpecialUsages? SpecialUsages { get; set; }
    ts_DataPerson Person { get; }
}
