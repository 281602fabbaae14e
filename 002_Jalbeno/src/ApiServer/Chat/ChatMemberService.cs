/*
 * Reads and writes chat membership rows through the injected JalbenoContext, saving each change
 * immediately with SaveChangesAsync. ChatHub uses the lookup by user and chat as its membership
 * check and the update path to store read markers. Updates and deletes first load the stored row
 * by ChatMemberId, so they act only on members that already exist.
 */
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Microsoft.EntityFrameworkCore;

namespace Jalbeno.ApiServer.Chat;

public class ChatMemberService
{

    private readonly JalbenoContext _context;

    // Constructor to inject the context
    public ChatMemberService(JalbenoContext context)
    {
        _context = context;
    }

    // Create ChatMember
    public async Task<ChatMember?> CreateChatMemberAsync(ChatMember chatMember)
    {
        if (chatMember == null)
        {
            throw new ArgumentNullException(nameof(chatMember));
        }

        _ = _context.ChatMembers.Add(chatMember);
        _ = await _context.SaveChangesAsync();
        return chatMember;
    }

    /// <summary>
    /// Adds the whole list and saves it in a single SaveChangesAsync call, returning the same list
    /// instance.
    /// </summary>
    public async Task<List<ChatMember>> CreateChatMembersIdAsync(List<ChatMember> chatMembers)
    {
        if (chatMembers.DefaultIfEmpty() == null)
        {
            throw new ArgumentNullException(nameof(chatMembers));
        }

        _context.ChatMembers.AddRange(chatMembers);
        _ = await _context.SaveChangesAsync();
        return chatMembers;
    }

    // Read ChatMember by ChatId
    public async Task<List<ChatMember>> GetChatMembersByChatIdAsync(int chatId)
    {
        // Each member comes with its Chat and User loaded; a chat with no members yields an empty
        // list, not null.
        return await _context.ChatMembers
            .Include(cm => cm.Chat)
            .Include(cm => cm.User)
            .Where(cm => cm.ChatId == chatId)
            .ToListAsync();
    }

    // Read Single ChatMember by Id
    public async Task<ChatMember?> GetChatMemberByIdAsync(int chatMemberId)
    {
        return await _context.ChatMembers
            .FirstOrDefaultAsync(cm => cm.ChatMemberId == chatMemberId);
    }

    // Read Single ChatMember by UserId and ChatId
    public async Task<ChatMember?> GetChatMemberByUserIdAndChatIdAsync(int userId, int chatId)
    {
        // Null when the user is not in the chat; if several rows match, the first one found is
        // returned.
        return await _context.ChatMembers
            .FirstOrDefaultAsync(cm => cm.UserId == userId && cm.ChatId == chatId);
    }

    // Update ChatMember
    public async Task<ChatMember> UpdateChatMemberAsync(ChatMember updatedChatMember)
    {
        // A missing ChatMemberId throws KeyNotFoundException; otherwise the values of
        // updatedChatMember are applied onto the loaded row, which is what gets saved and
        // returned.
        var existingChatMember = await GetChatMemberByIdAsync(updatedChatMember.ChatMemberId) ?? throw new KeyNotFoundException("ChatMember not found.");
        _ = ObjectUtils.DeeplyApplyUpdatesFromPartial(existingChatMember, updatedChatMember);
        _ = _context.ChatMembers.Update(existingChatMember);
        _ = await _context.SaveChangesAsync();
        return existingChatMember;
    }

    // Delete ChatMember
    public async Task<bool> DeleteChatMemberAsync(int chatMemberId)
    {
        // A missing id returns false instead of throwing, unlike the update path.
        var chatMember = await GetChatMemberByIdAsync(chatMemberId);
        if (chatMember == null)
        {
            return false;
        }

        _ = _context.ChatMembers.Remove(chatMember);
        _ = await _context.SaveChangesAsync();
        return true;
    }
}
