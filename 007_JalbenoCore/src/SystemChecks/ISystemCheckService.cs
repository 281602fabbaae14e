/*
 * Runs system checks in one call, taking no input and returning nothing.
 */
namespace Jalbeno.Core.SystemChecks
{
  public interface ISystemCheckService
  {
    void RunChecks();
  }
}
