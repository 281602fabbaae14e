/*
 * Event type with an untyped object payload, published through the event aggregator.
 */
using Jalbeno.Framework.Composite.Events;

namespace Jalbeno.Core.Events
{
	public class ResetCacheEvent : CompositeEvent<object>
	{
	}
}
