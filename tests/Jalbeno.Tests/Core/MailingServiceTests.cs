/*
 * Checks that ReplaceImagesInHtmlMailText writes each base64 data-URI image to a file returned as
 * an inline attachment and rewrites its src to cid: plus the ContentId, while an image with a web
 * address stays as written.
 */
using System;
using System.IO;
using Jalbeno.Core.Mailing;
using Xunit;

namespace Jalbeno.Tests.Core;

public class MailingServiceTests
{
    [Fact]
    public void EmbeddedImagesBecomeInlineAttachmentsAndWebImagesStay()
    {
        var bytes = new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };
        var html = $"<p><img alt=\"a\" src=\"data:image/png;base64,{Convert.ToBase64String(bytes)}\"><img src='https://example.org/b.png'></p>";

        var attachments = new MailingService(null, null, null, null).ReplaceImagesInHtmlMailText(ref html);

        var attachment = Assert.Single(attachments);
        Assert.Equal(bytes, File.ReadAllBytes(attachment.FullFileName));
        Assert.EndsWith(".png", attachment.FullFileName);
        Assert.Equal($"<p><img alt=\"a\" src=\"cid:{attachment.ContentId}\"><img src='https://example.org/b.png'></p>", html);
        // The method wrote this file to disk, so the test removes it.
        File.Delete(attachment.FullFileName);
    }
}
