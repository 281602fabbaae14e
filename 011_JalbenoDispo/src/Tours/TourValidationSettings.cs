/*
 * Holds XML-serialized tour validation settings: whether to notify the next department and the
 * creator, and the message text for each.
 */
using System.Xml.Serialization;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.Core.Interfaces;

namespace Jalbeno.Dispo.Tours;

[SettingsInfo("Tour", "Validation")]
[XmlRoot]
public class TourValidationSettings : IValidationSettings
{
    /// <summary>
    /// Each flag is paired with the Subject and Body strings that follow it.
    /// </summary>
    public bool NotifyNextDepartment { get; set; }

    public string NotifyNextDepartmentSubject { get; set; }

    public string NotifyNextDepartmentBody { get; set; }

    public bool NotifyCreator { get; set; }

    public string NotifyCreatorSubject { get; set; }

    public string NotifyCreatorBody { get; set; }
}
