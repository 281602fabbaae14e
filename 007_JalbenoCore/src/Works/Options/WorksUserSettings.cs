/*
 * Holds one per-user boolean option with a public getter and setter and no other logic.
 */
#region Usings

using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Jalbeno.Framework.Annotations;

#endregion

namespace Jalbeno.Core.Works.Options
{
  public class WorksUserSettings
  {
    public bool ShowAutomaticallyAddScoreResourceObjectsDialog { get; set; }
  }
}
