/*
 * Reports progress for one notifier id by publishing start, change and end events through the
 * event aggregator. Dispose publishes the end event, so a using block closes the progress.
 */
using System;

using Jalbeno.Framework.Composite.Events;

namespace Jalbeno.Core.Events
{
	public partial class ProgressNotifier: IDisposable
	{
		private readonly string m_notifierId;
		private readonly int m_maxValue;
		private readonly IEventAggregator m_eventAggregator;

		/// <summary>
		/// Sets the maximum value to 100.
		/// </summary>
		public ProgressNotifier(string notifierId): this(notifierId, 100) { }

		public string NotifierId
		{
			get { return m_notifierId; }
		}

		private void InvokeProgressStart()
		{
			var payload = Tuple.Create(m_notifierId, m_maxValue);
			m_eventAggregator.GetEvent<StartProgressEvent>().Publish(payload);
		}

		private void InvokeProgressEnd() { m_eventAggregator.GetEvent<EndProgressEvent>().Publish(m_notifierId); }

		public void SetProgress(int value) { SetProgress(value, null); }

		public void SetProgress(int value, string text)
		{
			var progressData = new ProgressData(m_notifierId, value, text);
			m_eventAggregator.GetEvent<NotifyProgressChangedEvent>().Publish(progressData);
		}

		/// <summary>
		/// Publishes through a delegate BeginInvoke on a pool thread without waiting, so the caller
		/// carries on before the event is handled.
		/// </summary>
		public void SetProgressAsync(int value, string text) { new Action(() => SetProgress(value, text)).BeginInvoke(null, null); }

		public void SetProgressAsync(int value) { SetProgressAsync(value, null); }

		public void Dispose() { InvokeProgressEnd(); }
	}
}
