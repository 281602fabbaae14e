using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework
{
    /// <summary>A validation found problems: the items to show the user, each to be applied or rejected.</summary>
    public class ValidationErrorEventArgs : EventArgs
    {
        public ValidationErrorEventArgs(IEnumerable<ICheckObjects> checkObjects)
        {
            CheckObjects = checkObjects?.ToList() ?? new List<ICheckObjects>();
        }

        public IList<ICheckObjects> CheckObjects { get; }
    }
}
