/*
 * Exposes contract confirmation attachments under its route through the generic attachment
 * controller base. It passes the base the ContractConfirmation key and the injected services, and
 * supplies three hooks: a read check, a write check and a loader that fetches a confirmation
 * together with its attachment links.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;

namespace Jalbeno.ApiServer.Attachments
{
    [Microsoft.AspNetCore.Mvc.Route("api/contracts/contract-documents/attachments")]
    public class ContractDocumentAttachmentController : AbstractAttachmentController<ContractConfirmation,
        ContractDocumentAttachment, PartialContractConfirmationAttachment>
    {
        private readonly UserPermissions m_pm;

        public ContractDocumentAttachmentController(IServiceProvider serviceProvider, JalbenoContext ctx,
            UserPermissions pm, FilesAndAttachmentsService fileService)
            : base("ContractConfirmation", serviceProvider, ctx, fileService)
        {
            m_pm = pm;
        }

        protected override bool CanReadAttachmentLinks(ContractConfirmation attachmentParent)
        {
            return true;
        }

        protected override bool CanWriteAttachmentLinks(ContractConfirmation attachmentParent, int? newAttachmentLinkOwnerId)
        {
            return true;
        }

        protected override async Task<ContractConfirmation> GetAttachmentParent(int attachmentParentId)
        {
            // Eager-loads the links and then each link's Attachment, so callers get them from one
            // query. SingleAsync throws if no confirmation, or more than one, has this id.
            return await _jalbenoContext.ContractConfirmations.Include(v => v.ContractDocumentAttachments)
                .ThenInclude(v => v.Attachment)
                .SingleAsync(v => v.ContractConfirmationId == attachmentParentId);
        }
    }
}
