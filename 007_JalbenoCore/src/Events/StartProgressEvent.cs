/*
 * Event payload pairing a notifier id with the maximum progress value, as ProgressNotifier
 * publishes it.
 */
using System;

using Jalbeno.Framework.Composite.Events;

namespace Jalbeno.Core.Events
{
	public class StartProgressEvent : CompositeEvent<Tuple<string, int>>
	{
	}
}
