/*
 * Provides warnings. Refresh returns them while reporting integer progress, GetWarnings returns
 * them without a progress argument, and automatic resolution reports a message through an out
 * parameter.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Warnings;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Services
{
  public interface IWarningService
  {
    /// <summary>
    /// May return null.
    /// </summary>
    [CanBeNull]
    IWarningType GetWarningType(int id);

    IEnumerable<ts_DataWarning> Refresh(IProgress<int> progressOverall);
    IEnumerable<ts_DataWarning> GetWarnings();
    /// <summary>
    /// The progress argument is optional and defaults to null.
    /// </summary>
    bool AutomaticResolveWarningTypes(IEnumerable<ts_DataWarning> warnings, out string message, IProgress<int> progress = null);
  }
}
