namespace Jalbeno.Core.Events
{
	/// <summary>
	/// A progress step of one notifier: its value (of the notifier's maximum) and an optional text.
	/// </summary>
	public class ProgressData
	{
		public ProgressData(string notifierId, int value, string text)
		{
			NotifierId = notifierId;
			Value = value;
			Text = text;
		}

		public string NotifierId { get; }

		public int Value { get; }

		public string Text { get; }
	}
}
