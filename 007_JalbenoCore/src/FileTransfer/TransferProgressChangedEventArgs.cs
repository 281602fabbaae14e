/*
 * Carries the transfer progress percentage and user state straight to ProgressChangedEventArgs,
 * adding no members.
 */
using System.ComponentModel;

namespace Jalbeno.Core.FileTransfer
{
    public class TransferProgressChangedEventArgs : ProgressChangedEventArgs
    {
        public TransferProgressChangedEventArgs(int progressPercentage, object userState) 
            : base(progressPercentage, userState)
        {
        }
    }
}
