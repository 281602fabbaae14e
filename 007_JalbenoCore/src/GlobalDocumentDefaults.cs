/*
 * Holds global document defaults registered as GlobalDocumentSettings; the middle footer text
 * starts empty, not null.
 */
using Jalbeno.DataClasses.AttributeClasses;

namespace Jalbeno.Core;

[SettingsInfo("GlobalDocumentSettings", "GlobalDocumentSettings")]
public class GlobalDocumentDefaults
{
    public GlobalDocumentDefaults()
    {
        MiddleFooterText = string.Empty;
    }

    public string MiddleFooterText { get; set; }
}
