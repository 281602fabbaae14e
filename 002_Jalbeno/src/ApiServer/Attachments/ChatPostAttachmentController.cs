/*
 * Specializes AttachmentBaseController for chat posts, where uploading an attachment also creates
 * the chat post that carries the message text and then links the attachment to it. Parent and
 * permission queries eagerly load the chat and its members, because the read rule compares the
 * current user against that member list. Reading is open to chat members, writing only to the
 * post's author, and adding is never refused. The permission area is ChatMessageCap, and owner
 * groups come from the attachment.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.ApiServer.Chat;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Web;
using Jalbeno.Framework.Authentication;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data.Interfaces;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes.Exceptions;

using static Jalbeno.Data.HttpContextExtensions;

namespace Jalbeno.ApiServer.Attachments;

/// <summary>
/// Form metadata sent with an upload; ChatId, ReplyToMessageId and Message are used to build the
/// new chat post.
/// </summary>
public class ChatPostParam: IHasPartialAttachment
{
    public PartialAttachment? Attachment { get; set; }
    public int ChatId { get; set; }
    public int ReplyToMessageId { get; set; }
    public string Message { get; set; }
}

[Route("api/chatpost/attachments")]
public class ChatPostAttachmentController :
    AttachmentBaseController<ChatPost, ChatPostAttachment, ChatPostParam>
{
    private readonly ChatPostService _chatPostService;

    public ChatPostAttachmentController(IServiceProvider serviceProvider,
        JalbenoContext ctx,
        FilesAndAttachmentsService fileService,
        ChatPostService chatPostService)
        : base("ChatPostAttachments", serviceProvider, ctx, fileService)
    {
        _chatPostService = chatPostService;
    }

    /// <summary>
    /// Creates the chat post first, then points the attachment at it and returns the same instance.
    /// A ReplyToMessageId of 0 or less becomes null (no reply), while 42 is passed through as 42.
    /// </summary>
    protected override async Task<ChatPostAttachment>
        OnBeforeSaveMetadataToDb(ChatPostAttachment chatPostAttachment, ChatPostParam partialMetadata)
    {
        var chatPost = await _chatPostService.CreateChatPostAsync(
            new()
            {
                Content = partialMetadata.Message,
                UserId = HttpContext.GetUserId(),
                ChatId = partialMetadata.ChatId, 
                ReplyToChatPostId = partialMetadata.ReplyToMessageId > 0 ? partialMetadata.ReplyToMessageId : null, 
            });
        // Without this foreign key the saved attachment row would not belong to the newly created
        // post.
        chatPostAttachment.ChatPostId = chatPost.ChatPostId;
        return chatPostAttachment;
    }

    /// <summary>
    /// Loads the post with its attachments and their files plus the chat and its members; returns
    /// null when no post matches.
    /// </summary>
    protected override async Task<ChatPost?> GetAttachmentParent(int attachmentParentId)
    {
        return await _jalbenoContext.ChatPosts
            .Include(tile => tile.ChatPostAttachments)
            .ThenInclude(dashboardAttachment => dashboardAttachment.Attachment)
            .Include(v => v.Chat)
            .ThenInclude(v => v.ChatMembers)
            .SingleOrDefaultAsync(v => v.ChatPostId == attachmentParentId);
    }

    /// <summary>
    /// CanRead and CanWrite dereference ChatPost, Chat and ChatMembers, so this chain must be
    /// loaded for attachment queries.
    /// </summary>
    protected override IQueryable<ChatPostAttachment> IncludeForPermissions(IQueryable<ChatPostAttachment> query)
        => query.Include(v => v.ChatPost).ThenInclude(v => v.Chat).ThenInclude(v => v.ChatMembers);

    protected override ts_DataPermission.ts_PermissionArea? GetPermissionArea()
        => ts_DataPermission.ts_PermissionArea.ChatMessageCap;

    /// <summary>
    /// Reads the owner group from the stored Attachment, which must be loaded on the entity.
    /// </summary>
    protected override int? GetOwnerGroupId(ChatPostAttachment attachmentMetadata)
    => attachmentMetadata.Attachment.OwnerGroupId;

    /// <summary>
    /// Always returns 0, whatever the parameter holds.
    /// </summary>
    protected override int GetAttachmentParentId(ChatPostParam m) => 0;

    /// <summary>
    /// Read access is granted only when the current user appears among the chat's members.
    /// </summary>
    protected override bool CanRead(ChatPostAttachment m) => m.ChatPost.Chat.ChatMembers.Any(
            x => x.UserId == HttpContext.User.GetUserId());

    /// <summary>
    /// Adding is never refused at this level.
    /// </summary>
    protected override bool CanAdd(ChatPost parent, ChatPostParam m) => true;

    /// <summary>
    /// Only the user who wrote the post may change its attachments.
    /// </summary>
    protected override bool CanWrite(ChatPostAttachment m) => m.ChatPost.UserId == HttpContext.GetUserId();

    /// <summary>
    /// Takes the owner group from the uploaded partial attachment, or null when none was sent.
    /// </summary>
    protected override int? GetAttachmentOwnerGroupId(ChatPostParam m, ChatPost parent)
    {
        return m.Attachment?.OwnerGroupId;
    }
}
