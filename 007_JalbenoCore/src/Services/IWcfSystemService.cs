/*
 * Queries a WCF service for its info and availability, and resets its cache.
 */
namespace Jalbeno.Core.Services
{
  public interface IWcfSystemService
  {
    WcfServiceInfo GetServiceInfo();
    void ResetCache();
    bool IsAvailable();
  }
}
