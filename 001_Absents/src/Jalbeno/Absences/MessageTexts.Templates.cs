using System.Net;

namespace Jalbeno.Absences;

public static partial class MessageTexts
{
    /// <summary>An HTML link for the mail bodies: <paramref name="text"/> pointing at <paramref name="url"/>, both HTML-encoded.</summary>
    public static string renderLink(string text, string url) => $"<a href=\"{WebUtility.HtmlEncode(url)}\">{WebUtility.HtmlEncode(text)}</a>";

    /// <summary>The body of the mail that asks an approver for a decision; <paramref name="reason"/> says why they were asked.</summary>
    public static string approvalRequestedTemplate<a>(string reason, a url) =>
        $"Ein Antrag auf Abwesenheit benötigt Ihre Genehmigung. Sie erhalten diese Nachricht, {reason}. " +
        $"Klicken Sie auf {renderLink("diesen Link", url?.ToString())} und melden sich mit Ihrem jalbeno-Konto an, um den Antrag zu bearbeiten.";
}
