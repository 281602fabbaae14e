using System;

namespace Jalbeno.Framework.ServiceProxy
{
    /// <summary>
    /// Calls a WCF service through a fresh channel per call, which is closed (or aborted on failure) afterwards.
    /// </summary>
    public interface IServiceProxyWrapper<TChannel>
    {
        TResult Return<TResult>(Func<TChannel, TResult> call);
        void Execute(Action<TChannel> call);
    }
}
