/*
 * Order attachment service built on the non-generic base. It declares its own typed list lookup
 * and a bulk delete per order.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Budget;
using Jalbeno.Framework;

namespace Jalbeno.Core.Attachments
{
   public interface IOrderAttachmentToolsService : IAttachmentToolsService
   {
      OperationResult<IList<IOrderDataClassAttachment>> GetAttachments(ts_DataOrder order);

      OperationResult DeleteAttachments(ts_DataOrder order);
   }
}
