/*
 * A read-only result that holds a person and a flag telling whether that person is new.
 */
using Jalbeno.Framework.Annotations;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Interfaces
{
    public class AddContactResult
    {

        [NotNull]
        public ts_DataPerson Person { get; }

        public bool IsNew { get; }
    }
}
