namespace Jalbeno.Core.Mailing
{
    /// <summary>
    /// This class declares no members of its own.
    /// </summary>
    public class NotificationService : INotificationService
    {
    }
}
