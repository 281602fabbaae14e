/*
 * Holds a contract confirmation id with a partial attachment, a short Sort value and a Note. It
 * has the same shape as the other IHasPartialAttachment types here.
 */
using Jalbeno.Data;
using Jalbeno.Data.Interfaces;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace Jalbeno.ApiServer.Attachments
{
    public class PartialContractConfirmationAttachment : IHasPartialAttachment
    {
        public int ContractConfirmationId { get; set; }
        public PartialAttachment Attachment { get; set; }
        public short Sort { get; set; }
        public string Note { get; set; }
    }
}
