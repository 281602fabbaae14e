using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework
{
    /// <summary>
    /// A check list item over one data object, with its messages and optional sub items.
    /// </summary>
    public class CheckObject<T> : ICheckObjects
    {
        public CheckObject(T data, string text)
            : this(data, text, true)
        {
        }

        public CheckObject(T data, string text, bool isChecked)
            : this(data, text, isChecked, new List<Message>())
        {
        }

        public CheckObject(T data, string text, bool isChecked, IList<Message> messages)
        {
            Data = data;
            Text = text;
            Checked = isChecked;
            // A null list is replaced, so Messages is never null right after construction.
            Messages = messages ?? new List<Message>();
        }

        public CheckObject(T data, string text, bool isChecked, IList<Message> messages, string trueText, string falseText)
            : this(data, text, isChecked, messages)
        {
            TrueText = trueText;
            FalseText = falseText;
        }

        public event PerformActionEventHandler<T> PerformApply;
        public event PerformActionEventHandler<T> PerformReject;

        public T Data { get; }
        public string Text { get; set; }
        public bool Checked { get; set; }
        public bool Collapsed { get; set; }
        public string TrueText { get; set; }
        public string FalseText { get; set; }
        public IList<Message> Messages { get; set; }
        public IList<ICheckObjects> CheckObjects { get; } = new List<ICheckObjects>();

        /// <summary>A blocking warning unchecks the item.</summary>
        public void AddWarning(string text, bool blocking = false)
        {
            Messages.Add(new Message(MessageType.Warning, !blocking, text));
            if (blocking)
                Checked = false;
        }

        public void AddInfo(string text) => Messages.Add(new Message(MessageType.Information, true, text));

        public bool Perform()
        {
            // Checked decides which event runs: apply when checked, reject otherwise.
            var handler = Checked ? PerformApply : PerformReject;
            bool result = true;
            // Each handler is invoked on its own, so all of them run and every result counts; a
            // single false makes the result false.
            if (handler != null)
                foreach (PerformActionEventHandler<T> h in handler.GetInvocationList())
                    result &= h(this, new PerformActionEventArgs<T>(Data));
            // The non-short-circuit & makes every child perform even after a false. The item's own
            // result is ANDed in.
            return CheckObjects.Aggregate(result, (r, c) => c.Perform() & r);
        }

        public override string ToString() => Text;
    }
}
