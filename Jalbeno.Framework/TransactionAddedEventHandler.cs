/*
 * Handler signature for events that pass the id of a written transaction.
 */
namespace Jalbeno.Framework
{
    public delegate void TransactionAddedEventHandler(object sender, TransactionAddedEventArgs e);
}
