/*
 * Holds a location id with a partial attachment, a short Sort value and a Note, implementing
 * IHasPartialAttachment.
 */
using Jalbeno.Data;
using Jalbeno.Data.Interfaces;
using Jalbeno.Data.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace Jalbeno.ApiServer.Attachments
{
    public class PartialLocationAttachment : IHasPartialAttachment
    {
        public int LocationId { get; set; }
        public PartialAttachment Attachment { get; set; }
        public short Sort { get; set; }
        public string Note { get; set; }
    }
}
