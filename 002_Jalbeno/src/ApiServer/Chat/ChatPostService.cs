/*
 * Stores and reads chat posts through JalbenoContext, saving each change at once. ChatHub creates
 * posts through CreateChatPostAsync, while updates and deletes load the stored post by ChatPostId
 * first.
 */
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Microsoft.EntityFrameworkCore;

namespace Jalbeno.ApiServer.Chat;

public class ChatPostService
{

    private readonly JalbenoContext _context;

    // Constructor to inject the context
    public ChatPostService(JalbenoContext context)
    {
        _context = context;
    }

    // Create ChatPost
    public async Task<ChatPost?> CreateChatPostAsync(ChatPost chatPost)
    {
        if (chatPost == null)
        {
            throw new ArgumentNullException(nameof(chatPost));
        }

        // The returned object is the same instance that was passed in, now tracked by the context.
        _ = _context.ChatPosts.Add(chatPost);
        _ = await _context.SaveChangesAsync();
        return chatPost;
    }

    // Read ChatPost by ChatId
    public async Task<List<ChatPost>> GetChatPostsByChatIdAsync(int chatId)
    {
        // The query sets no order, so posts come back in whatever order the database returns;
        // attachments are not loaded here.
        return await _context.ChatPosts
            .Where(cp => cp.ChatId == chatId)
            .ToListAsync();
    }

    // Read Single ChatPost by Id
    public async Task<ChatPost?> GetChatPostByIdAsync(int chatPostId)
    {
        return await _context.ChatPosts
            .FirstOrDefaultAsync(cp => cp.ChatPostId == chatPostId);
    }

    // Update ChatPost
    public async Task<ChatPost> UpdateChatPostAsync(ChatPost updatedChatPost)
    {
        // Throws KeyNotFoundException for an unknown ChatPostId; otherwise applies the given
        // values to the loaded post and saves it.
        var existingChatPost = await GetChatPostByIdAsync(updatedChatPost.ChatPostId) ?? throw new KeyNotFoundException("ChatPost not found.");
        _ = ObjectUtils.DeeplyApplyUpdatesFromPartial(existingChatPost, updatedChatPost);
        _ = _context.ChatPosts.Update(existingChatPost);
        _ = await _context.SaveChangesAsync();
        return existingChatPost;
    }

    // Delete ChatPost
    public async Task<bool> DeleteChatPostAsync(int chatPostId)
    {
        // Returns false when no post has that id.
        var chatPost = await GetChatPostByIdAsync(chatPostId);
        if (chatPost == null)
        {
            return false;
        }

        _ = _context.ChatPosts.Remove(chatPost);
        _ = await _context.SaveChangesAsync();
        return true;
    }
}
