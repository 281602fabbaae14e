using Jalbeno.Framework.Composite.Events;

namespace Jalbeno.Core.Events
{
	/// <summary>
	/// Payload is the notifier id, the progress value and an optional text.
	/// </summary>
	public class NotifyProgressChangedEvent : CompositeEvent<ProgressData>
	{
	}
}
