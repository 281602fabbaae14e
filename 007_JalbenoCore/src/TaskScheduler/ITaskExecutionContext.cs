/*
 * Context handed to a running task, exposing a string-keyed data map.
 */
using System.Collections.Generic;

namespace Jalbeno.Core.TaskScheduler
{
  public interface ITaskExecutionContext
  {
    IDictionary<string, object> DataMap { get; }
  }
}
