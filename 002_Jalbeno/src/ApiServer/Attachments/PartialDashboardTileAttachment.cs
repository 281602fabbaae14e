/*
 * Links a dashboard tile to an attachment through two nullable ids plus the partial attachment
 * itself. Unlike its sibling types, it carries no Sort or Note.
 */
using Jalbeno.Data;
using Jalbeno.Data.Interfaces;
using Jalbeno.Data.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace Jalbeno.ApiServer.Attachments
{
    public class PartialDashboardTileAttachment : IHasPartialAttachment
    {
        public int? DashboardTileId { get; set; }
        public int? AttachmentId { get; set; }

        public PartialAttachment Attachment { get; set; }
    }
}
