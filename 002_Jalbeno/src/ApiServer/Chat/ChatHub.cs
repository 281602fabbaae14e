/*
 * Routes live chat traffic over SignalR. It keeps a process-wide map from user id to that user's
 * open connection ids, stores posts and read markers, and then tells the members of the affected
 * chat that something changed. OnConnectedAsync and OnDisconnectedAsync maintain the map, keyed by
 * the int parsed from the NameIdentifier claim. SendMessageToChat and UpdateReadMessage first
 * check that the caller belongs to the chat, then write through ChatPostService or
 * ChatMemberService, then call NotifyChatMembers. That method sends a ReceiveMessageInChat event
 * carrying only the chat id to each member with a tracked connection, and starts push
 * notifications for the other members.
 */
using Microsoft.AspNetCore.SignalR;
using Jalbeno.ApiServer.PushNotificationService;
using Jalbeno.Data.Models;
using Jalbeno.Data.Identity;
using System.Collections.Concurrent;
using System.Security.Claims;

namespace Jalbeno.ApiServer.Chat;

public class ChatHub : Hub
{
    /// <summary>
    /// Argument of SendMessageToChat; replyToMessageId stays null for a plain message and is
    /// otherwise stored as the post's ReplyToChatPostId.
    /// </summary>
    public record SendMessateToChatParam(int chatId, string message, int? replyToMessageId);

    private readonly ChatMemberService _chatMemberService;
    private readonly ChatPostService _chatPostService;
    private readonly PushNotificationService.PushNotificationService _pushNotificationService;

    // Static storage for user connections
    private static readonly ConcurrentDictionary<int, HashSet<string>> _connections = [];

    // Constructor injection
    public ChatHub(ChatMemberService chatMemberService, ChatPostService chatPostService, PushNotificationService.PushNotificationService pushNotificationService)
    {
        _chatMemberService = chatMemberService;
        _chatPostService = chatPostService;
        _pushNotificationService = pushNotificationService;
    }

    /// <summary>
    /// Creates the user's set on their first connection. The set is a plain HashSet, so every use
    /// of it in this class locks on the set itself, and adding an id that is already present does
    /// nothing.
    /// </summary>
    private void AddConnection(int userId, string connectionId)
    {
        var userConnections = _connections.GetOrAdd(userId, _ => []); // Ensure thread safety
        lock (userConnections) // Lock to ensure thread safety
        {
            userConnections.Add(connectionId);
        }
    }

    // Overriding the OnConnectedAsync method from the Hub class
    public override Task OnConnectedAsync()
    {   
        // A connection whose user has no NameIdentifier claim, or one that is not an int, is never
        // tracked, so NotifyChatMembers treats that user as offline.
        string? userIdClaim = Context.User?.FindFirst(ClaimTypes.NameIdentifier)?.Value;
        if (userIdClaim != null && int.TryParse(userIdClaim, out int userId))
        {
            // Handle the connection (e.g., logging, adding to groups, etc.)
            AddConnection(userId, Context.ConnectionId);
        }

        return base.OnConnectedAsync();
    }

    /// <summary>
    /// Drops the user's key once their last connection id is removed; NotifyChatMembers takes a
    /// missing key to mean push delivery instead of SignalR.
    /// </summary>
    private void RemoveConnection(int userId, string connectionId)
    {
        if (_connections.TryGetValue(userId, out HashSet<string>? userConnections))
        {
            lock (userConnections) // Lock to ensure thread safety
            {
                userConnections.Remove(connectionId);

                // Remove the user if there are no more connections
                if (userConnections.Count == 0)
                {
                    _ = _connections.TryRemove(userId, out _);
                }
            }
        }
    }

    // Overriding the OnDisconnectedAsync method from the Hub class
    public override async Task OnDisconnectedAsync(Exception exception)
    {
        // Find the userId associated with the Context.ConnectionId
        var userConnection = _connections.FirstOrDefault(x => x.Value.Contains(Context.ConnectionId));
        if (!userConnection.IsEmpty())
        {
            // Remove the connection using the found userId and connectionId
            RemoveConnection(userConnection.Key, Context.ConnectionId);
        }

        await base.OnDisconnectedAsync(exception);
    }

    /// <summary>
    /// Returns without error or reply when the caller has no int user id or is not a member of
    /// param.chatId, so the client gets no sign the message was dropped.
    /// </summary>
    public async Task SendMessageToChat(SendMessateToChatParam param)
    {
        string? userIdClaim = Context.User?.FindFirst(ClaimTypes.NameIdentifier)?.Value;
        if (userIdClaim == null || !int.TryParse(userIdClaim, out int userId))
        {
            return;
        }

        var chatMember = await _chatMemberService.GetChatMemberByUserIdAndChatIdAsync(userId, param.chatId);
        if (chatMember == null)
        {
            return;
        }
        
        _ = await _chatPostService.CreateChatPostAsync(new Data.Models.ChatPost()
        {
            ChatId = param.chatId,
            Content = param.message,
            UserId = userId,
            ReplyToChatPostId = param.replyToMessageId
        });

        // Call NotifyChatMembers to send real-time notifications to chat members
        await NotifyChatMembers(param.chatId);
    }

    /// <summary>
    /// Overwrites the caller's LastReadMessageId in that chat with messageId as sent, saves it
    /// through UpdateChatMemberAsync, then notifies the chat exactly as for a new message.
    /// </summary>
    public async Task UpdateReadMessage(int chatId, int messageId)
    {   
        string? userIdClaim = Context.User?.FindFirst(ClaimTypes.NameIdentifier)?.Value;
        if (userIdClaim == null || !int.TryParse(userIdClaim, out int userId))
        {
            return;
        }

        var chatMember = await _chatMemberService.GetChatMemberByUserIdAndChatIdAsync(userId, chatId);
        if (chatMember == null)
        {
            return;
        }
        chatMember.LastReadMessageId = messageId;
        _ = await _chatMemberService.UpdateChatMemberAsync(chatMember);

        await NotifyChatMembers(chatId);
    }

    public async Task NotifyChatMembers(int chatId)
    {
        // The caller's identity here comes from GetJalbenoUserId rather than the claim parsing
        // used above; without it nothing is sent.
        if (Context.User.GetJalbenoUserId() is not int userId)
        {
            return;
        }

        var chatMembers = await _chatMemberService.GetChatMembersByChatIdAsync(chatId);
        // Only a member of the chat can trigger notifications, and since the loop covers every
        // member, the caller's own connections also receive the event.
        if (!chatMembers.Any(m => m.UserId == userId))
        {
            return;
        }

        List<UserPushSubscription> pushSubscriptonsToNotify = [];

        foreach (var chatMember in chatMembers)
        {
            // A member with a key in _connections gets the SignalR event on each connection; a
            // member without one falls through to the push branch.
            if (_connections.TryGetValue(chatMember.UserId, out HashSet<string>? connections))
            {
                // The set is copied under its lock, so a connect or disconnect at the same
                // moment cannot change it mid-loop.
                string[] connectionIds;
                lock (connections)
                {
                    connectionIds = [.. connections];
                }
                foreach (var connectionId in connectionIds)
                {
                    await Clients.Client(connectionId).SendAsync("ReceiveMessageInChat", chatId);
                }
            }
            else
            {
                // Subscriptions are fetched one member at a time and appended, so a member with
                // several subscriptions gets one push for each.
                var membersPushSubscriptions = await _pushNotificationService.GetUserSubscriptions([chatMember.UserId]);
                pushSubscriptonsToNotify = [.. pushSubscriptonsToNotify.Concat(membersPushSubscriptions)];
            }
        }

        // The push tasks are not awaited, so this method can return before they finish and their
        // outcome is not observed here.
        foreach (var pushSubscription in pushSubscriptonsToNotify)
        {
            // Fire and forget
            _ = _pushNotificationService.TrySendPushNotificationAsync(PushNotificationService.PushNotificationService.UserPushSubscriptionToPushSubscription(pushSubscription), new NotificationPayload("You got a message!", "Test", ""));
        }
    }
}
