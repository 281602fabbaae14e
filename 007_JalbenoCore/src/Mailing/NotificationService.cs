namespace Jalbeno.Core.Mailing
{
    /// <summary>
    /// This class declares no members of its own.
    /// </summary>
    public partial class NotificationService : INotificationService
    {
    }
}
