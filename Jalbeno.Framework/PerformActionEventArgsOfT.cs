using System;

namespace Jalbeno.Framework
{
    /// <summary>
    /// The data of the check item whose apply or reject action runs.
    /// </summary>
    public class PerformActionEventArgs<T> : EventArgs
    {
        public PerformActionEventArgs(T data)
        {
            Data = data;
        }

        public T Data { get; }
    }
}
