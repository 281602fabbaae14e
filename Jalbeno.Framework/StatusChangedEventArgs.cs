using System;

namespace Jalbeno.Framework
{
    /// <summary>
    /// Progress of a long-running job: a text, the percentage done and an optional result.
    /// </summary>
    public class StatusChangedEventArgs : EventArgs
    {
        public StatusChangedEventArgs(string text, int percent, object result)
        {
            Text = text;
            Percent = percent;
            Result = result;
        }

        public string Text { get; }
        public int Percent { get; }
        public object Result { get; }
    }
}
