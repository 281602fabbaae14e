using Jalbeno.Core.InversionOfControl;
using Jalbeno.Framework.Composite.Events;

namespace Jalbeno.Core.Events
{
	public partial class ProgressNotifier
	{
		/// <summary>
		/// Publishes the start event at once, over the application's event aggregator.
		/// </summary>
		public ProgressNotifier(string notifierId, int maxValue)
		{
			m_notifierId = notifierId;
			m_maxValue = maxValue;
			m_eventAggregator = Dependency.Resolve<IEventAggregator>();
			InvokeProgressStart();
		}
	}
}
