/*
 * A plain holder of work options. The display name of the first property comes from the localized
 * resource key given in its attribute.
 */
#region Usings

using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Jalbeno.Core.Localization;

#endregion

namespace Jalbeno.Core.Works.Options
{
  public class WorksSettings
  {
    [LocalizedDisplayName("WorksSettings_WorksVersionsNotesAutomaticCodeFormat")]
    public string WorksVersionsNotesAutomaticCodeFormat { get; set; }

    public bool SetAutomaticCodeInName { get; set; }
    public bool SetAutomaticCodeInCode { get; set; }
  }
}
