/*
 * Categorizable attachment linked to one production, with a settable sort order and owner group.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Core.Attachments;

public interface IProductionDataClassAttachment : IDataClassAttachment, ICategorizableDataClassAttachment
{
    int ProductionId { get; }
    int Sort { get; set; }
    ts_DataOwnerGroup Owner { get; set; }

    ts_DataProduction Production { get; }
}
