/*
 * Holds an activity id together with a partial attachment, a short Sort value and a Note, as an
 * IHasPartialAttachment implementation.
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
    public class PartialActivityAttachment : IHasPartialAttachment
    {
        public int ActivityId { get; set; }
        public PartialAttachment Attachment { get; set; }
        public short Sort { get; set; }
        public string Note { get; set; }
    }
}
