using System.Collections.Generic;
using System.ComponentModel;

namespace Jalbeno.Core;

/// <summary>
/// Processes every item in the collection in the specified <see langword="Action"/> parameter.
/// </summary>
/// <typeparam name="TItem">The type of items to iterate over.</typeparam>
/// <typeparam name="TParameter">The type of the parameter that is processed.</typeparam>
public partial class ForEachItemTask<TItem, TParameter> : ITask
{
    private readonly IList<TItem> m_items;
    private readonly System.Action<TItem, TParameter> m_action;
    private readonly TParameter m_parameter;

    public bool ReportProgress { get; set; }

    public event ProgressChangedEventHandler ProgressChanged;

    protected virtual void OnProgressChanged(ProgressChangedEventArgs eventArgs) => ProgressChanged?.Invoke(this, eventArgs);

    /// <summary>
    /// Runs the action on each item in order on the calling thread.
    /// </summary>
    public void Run()
    {
        for (var i = 0; i < m_items.Count; i++)
        {
            var item = m_items[i];

            // Progress is raised before each item is processed, so it runs from 0 up to less than
            // 100 and never reports the final 100. An empty list raises nothing.
            if (ReportProgress)
            {
                // Integer division, e.g. item 1 of 3 reports 33.
                var eventArgs = new ProgressChangedEventArgs(i * 100 / m_items.Count, item);
                OnProgressChanged(eventArgs);
            }

            m_action.Invoke(item, m_parameter);
        }
    }
}
