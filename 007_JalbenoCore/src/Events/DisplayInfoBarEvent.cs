using Jalbeno.Framework.Composite.Events;

namespace Jalbeno.Core.Events
{
	/// <summary>
	/// Published to show an info bar; the payload is its content.
	/// </summary>
	public class DisplayInfoBarEvent : CompositeEvent<IInfoBarData>
	{
	}
}
