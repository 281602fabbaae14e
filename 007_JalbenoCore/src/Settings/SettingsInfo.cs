/*
 * Identifies a stored setting by section and key, with an optional context of at most 15
 * characters; the two-argument constructor leaves Context null.
 */
namespace Jalbeno.Core.Settings;

using Framework.Annotations;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

[XmlRoot]
public partial struct SettingsInfo
{
    public SettingsInfo(string section, string key) : this(section, key, null)
    {
    }

    public string Section { get; set; }

    public string Key { get; set; }

    [CanBeNull]
    [StringLength(15)]
    public string? Context { get; set; }
}
