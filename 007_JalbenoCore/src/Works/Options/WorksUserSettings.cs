#region Usings

using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Option;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Utils;

#endregion

namespace Jalbeno.Core.Works.Options
{
  /// <summary>
  /// This holds a per-user flag that controls whether the add-score-resource-objects dialog is
  /// shown.
  /// </summary>
  public class WorksUserSettings
  {
    public bool ShowAutomaticallyAddScoreResourceObjectsDialog { get; set; }
  }
}
