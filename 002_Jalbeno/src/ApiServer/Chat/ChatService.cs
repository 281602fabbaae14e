/*
 * Manages chat rows through JalbenoContext, saving each change at once. The two list queries skip
 * chats flagged IsInactive and load members and posts. GetChatsForUserAsync also keeps only chats
 * where the given user is a member and loads each member's User. The single-chat lookup loads the
 * deepest graph, down to post attachments, and both update and delete go through it.
 */
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Microsoft.EntityFrameworkCore;

namespace Jalbeno.ApiServer.Chat;

public class ChatService
{

    private readonly JalbenoContext _context;

    // Constructor to inject the context
    public ChatService(JalbenoContext context)
    {
        _context = context;
    }

    // Create Chat
    public async Task<Data.Models.Chat?> CreateChatAsync(Data.Models.Chat chat)
    {
        if (chat == null)
        {
            throw new ArgumentNullException(nameof(chat));
        }

        _ = _context.Chats.Add(chat);
        _ = await _context.SaveChangesAsync();
        return chat;
    }

    // Read Chat
    public async Task<List<Data.Models.Chat>> GetChatsAsync()
    {
        // Members and posts are loaded, but not the members' User records.
        return await _context.Chats
            .Include(c => c.ChatMembers)
            .Include(c => c.ChatPosts)
            .Where(c => !c.IsInactive)
            .ToListAsync();
    }

    public async Task<List<Data.Models.Chat>> GetChatsForUserAsync(int userId)
    {
        return await _context.Chats
            .Include(c => c.ChatMembers)
                .ThenInclude(x => x.User)
            .Include(c => c.ChatPosts)
            .Where(c => !c.IsInactive && c.ChatMembers.Any(m => m.UserId == userId))
            .ToListAsync();
    }


    // Read Single Chat
    public async Task<Data.Models.Chat?> GetChatByIdAsync(int chatId)
    {
        // Unlike the list queries, this does not filter on IsInactive, so inactive chats are still
        // returned by id.
        return await _context.Chats
            .Include(c => c.ChatMembers)
                .ThenInclude(x => x.User)
            .Include(c => c.ChatPosts)
                .ThenInclude(x => x.ChatPostAttachments)
                .ThenInclude(x => x.Attachment)
            .FirstOrDefaultAsync(c => c.ChatId == chatId);
    }

    // Update Chat
    public async Task<Data.Models.Chat> UpdateChatAsync(Data.Models.Chat updatedChat)
    {
        // The chat is reloaded with its full graph before the incoming values are applied; an
        // unknown ChatId throws KeyNotFoundException.
        var existingChat = await GetChatByIdAsync(updatedChat.ChatId) ?? throw new KeyNotFoundException("Chat not found.");
        _ = ObjectUtils.DeeplyApplyUpdatesFromPartial(existingChat, updatedChat);
        _ = _context.Chats.Update(existingChat);
        _ = await _context.SaveChangesAsync();
        return existingChat;
    }

    // Delete Chat
    public async Task<bool> DeleteChatAsync(int chatId)
    {
        // Returns false for an unknown id; otherwise the chat is loaded with members, posts and
        // attachments before removal.
        var chat = await GetChatByIdAsync(chatId);
        if (chat == null)
        {
            return false;
        }

        _ = _context.Chats.Remove(chat);
        _ = await _context.SaveChangesAsync();
        return true;
    }
}
