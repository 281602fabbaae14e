/*
 * Signature for handlers that receive job progress as StatusChangedEventArgs.
 */
namespace Jalbeno.Framework
{
    public delegate void StatusChangedEventHandler(object sender, StatusChangedEventArgs e);
}
