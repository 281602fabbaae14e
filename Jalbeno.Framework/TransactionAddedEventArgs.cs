using System;

namespace Jalbeno.Framework
{
    /// <summary>A manager wrote a transaction (an undoable change set) with this id.</summary>
    public class TransactionAddedEventArgs : EventArgs
    {
        public TransactionAddedEventArgs(int transactionId)
        {
            TransactionId = transactionId;
        }

        public int TransactionId { get; }
    }
}
