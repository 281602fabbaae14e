/*
 * Event type whose payload is a single string, published through the event aggregator.
 */
using Jalbeno.Framework.Composite.Events;

namespace Jalbeno.Core.Events
{
	public  class ServiceLocationChanged : CompositeEvent<string>
	{
		
	}
}
