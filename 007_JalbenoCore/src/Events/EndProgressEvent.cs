using Jalbeno.Framework.Composite.Events;

namespace Jalbeno.Core.Events
{
	/// <summary>
	/// Payload is the id of the notifier that finished.
	/// </summary>
	public class EndProgressEvent : CompositeEvent<string>
	{
	}
}
