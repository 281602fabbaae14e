/*
 * Holds the German email texts for absence requests. Each Message pairs a fixed subject with an F#
 * function that turns a link into the body text. The info* methods and getApprovalRequestedEmail
 * pick a subject and body, apply the given URL and wrap the result for one user through
 * Absents.Email.New. reviewUrl and requestUrl build the two link paths, leave-requests and
 * my-absences, both starting with the literal $$BaseUrl$$ text. The static Message properties are
 * created once and shared, and their static body lambdas capture no state, so Body can be invoked
 * any number of times with different links.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Jalbeno.Absences;

using static MessageTexts;
using Printf = Microsoft.FSharp.Core.PrintfModule;

public static partial class MessageTexts
{
    /// <summary>
    /// Created once when the class is first used; invoking Body with a link passes it to renderLink
    /// and returns the finished body, while Subject stays the same for every link.
    /// </summary>
    public static Message requestWasAcceptedThoughYouRejected { get; } = new
        (
        subject:"Ihr Antrag auf Abwesenheit wurde dennoch angenommen.",
        body: FuncConvert.FromFunc<string, string>(static link =>
            $"Sie hatten den Antrag auf Abwesenheit abgelehnt, jedoch wurde er final angenommen. " +
            $"Klicken Sie auf {renderLink("diesen Link", link)} und melden sich mit Ihrem jalbeno-Konto an, " +
            $"um den aktuellen Stand einzusehen.")
            );

    public static Message requestWasRejectedThoughYouAccepted { get; } = new
        (
        subject: "Ihr Antrag auf Abwesenheit wurde dennoch abgelehnt.",
        body: FuncConvert.FromFunc<string, string>(static link =>
            $"Sie hatten dem Antrag auf Abwesenheit zugestimmt, jedoch wurde er final abgelehnt. " +
            $"Klicken Sie auf {renderLink("diesen Link", link)} und melden sich mit Ihrem jalbeno-Konto an, " +
            $"um den aktuellen Stand einzusehen.")
        );

    public static Message requestWasCanceledThoughYouAccepted { get; } = new
        (
            subject:"Ihr Antrag auf Abwesenheit wurde storniert.",
        body: FuncConvert.FromFunc<string, string>(static link =>
            $"Sie hatten dem Antrag auf Abwesenheit zugestimmt, jedoch wurde dieser nun storniert. " +
            $"Klicken Sie auf {renderLink("diesen Link", link)} und melden sich mit Ihrem jalbeno-Konto an, " +
            $"um den aktuellen Stand einzusehen.")
        );


    public static Message absenceRequestAcknowledgement { get; } = new
    (
        "Ein Antrag auf Abwesenheit wurde erfolgreich eingereicht.",
        body: FuncConvert.FromFunc<string, string>(static link =>
            $"Sie können den Antrag auf Abwesenheit unter {renderLink("diesem Link", link)} einsehen. " +
            $"Sie werden per Email informiert, sobald Ihr Antrag angenommen oder abgelehnt wurde.")
    );

    public static Message yourApprovalRequestWasRejected { get; } = new
    (
        "Ihr Antrag auf Abwesenheit wurde abgelehnt.",
        body: FuncConvert.FromFunc<string, string>(static link =>
            $"Ihr Antrag auf Abwesenheit wurde abgelehnt. Sie können ihn unter {renderLink("diesem Link", link)} einsehen.")
    );
    public static Message yourApprovalRequestWasAccepted { get; } = new
    (
        "Ihr Antrag auf Abwesenheit wurde angenommen.",
        body: FuncConvert.FromFunc<string, string>(static link =>
            $"Ihr Antrag auf Abwesenheit wurde angenommen. Sie können ihn unter {renderLink("diesem Link", link)} einsehen.")
    );

    public static Message yourRejectedApprovalRequestWasNowAccepted { get; } = new
    (
        "Ihr Antrag auf Abwesenheit wurde angenommen.",
        body: FuncConvert.FromFunc<string, string>(static link =>
            $"Ihr Antrag auf Abwesenheit wurde angenommen. Sie können ihn unter {renderLink("diesem Link", link)} einsehen.")
    );
    
    public static Message yourAcceptedApprovalRequestWasNowRejected { get; } = new
    (
        "Ihr Antrag auf Abwesenheit wurde abgelehnt.",
        body: FuncConvert.FromFunc<string, string>(static link =>
            $"Ihr Antrag auf Abwesenheit wurde abgelehnt. Sie können ihn unter {renderLink("diesem Link", link)} einsehen.")
    );

    /// <summary>
    /// The body is kept as a function, so one Message can be rendered for many links and the text
    /// exists only after Body is invoked.
    /// </summary>
    [Serializable]
    public sealed class Message(string subject, FSharpFunc<string, string> body)
    {
        /// <summary>
        /// These fields are internal and not readonly, so code in the same assembly can replace
        /// them after construction; Subject and Body read them on every access.
        /// </summary>
        internal string subjectValue = subject;
        internal FSharpFunc<string, string> bodyFunction = body;
        public string Subject => subjectValue;
        public FSharpFunc<string, string> Body => bodyFunction;
        /// <summary>
        /// Formats with F# "%+A", the structured printer, rather than returning the subject.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Message, string>, Unit, string, string, Message>("%+A")).Invoke(this);
    }
    
    /// <summary>
    /// Ordering, structural comparison and structural equality below all work on subjectText and
    /// reasonText.
    /// </summary>
    [Serializable]
    public sealed record ApprovalRequestedMessage(string Subject, string Reason)
        : IComparable<ApprovalRequestedMessage>, IComparable, IStructuralEquatable, IStructuralComparable
    {
        internal string subjectText = Subject;
        internal string reasonText = Reason;
        public string Subject => subjectText;
        public string Reason => reasonText;

        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ApprovalRequestedMessage, string>, Unit, string, string, ApprovalRequestedMessage>("%+A")).Invoke(this);

        /// <summary>
        /// Compares ordinally, subject first and reason only on a tie; for example ("A", "z")
        /// against ("B", "a") is negative because the subjects already differ.
        /// </summary>
        public int CompareTo(ApprovalRequestedMessage other)
        {
            // A null other counts as smaller, so null entries sort before any message.
            if (other is null) return 1;
            var result = string.CompareOrdinal(subjectText, other.subjectText);
            return result != 0 ? result : string.CompareOrdinal(reasonText, other.reasonText);
        }

        /// <summary>
        /// Any non-null object that is not an ApprovalRequestedMessage makes the cast throw
        /// InvalidCastException; a null obj casts to null and yields 1.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((ApprovalRequestedMessage)obj);

        /// <summary>
        /// The supplied comparer is ignored, so structural comparison gives the same ordinal result
        /// as the plain CompareTo.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) => CompareTo((ApprovalRequestedMessage)obj);

        /// <summary>
        /// The comparer is ignored; an object of another type becomes null through "as", so the
        /// record's own Equals returns false for it.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as ApprovalRequestedMessage);

        /// <summary>
        /// Uses the record's own hash, ignoring the comparer, so it stays consistent with the
        /// structural Equals above.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => GetHashCode();
    }

    /// <summary>
    /// Builds a new Message on each call and renders it at once. The URL reaches the body only as
    /// the argument to Invoke, because the static lambda cannot capture it.
    /// </summary>
    public static Absents.Email infoMessage(Absents.UserId userId, string url)
    {
        var message = new Message
        (
            "Es gibt einen neuen Abwesenheitsantrag",
            FuncConvert.FromFunc<string, string>(static url => $"Ein Antrag auf Abwesenheit wurde gestellt. Sie können den Antrag unter {renderLink("diesem Link", url)} einsehen."))
            ;

        return Absents.Email.New(userId, message.Subject, message.Body.Invoke(url));
    }
    /// <summary>
    /// Same steps as infoMessage; only the subject and the sentence differ.
    /// </summary>
    public static Absents.Email infoFinallyAcceptedEmail(Absents.UserId userId, string url)
    {
        var message = new Message
        (
            "Ein Abwesenheitsantrag wurde angenommen",
            FuncConvert.FromFunc<string, string>(static url => $"Ein Antrag auf Abwesenheit wurde angenommen. Sie können den Antrag unter {renderLink("diesem Link", url)} einsehen."))
            ;

        return Absents.Email.New(userId, message.Subject, message.Body.Invoke(url));
    }
    public static Absents.Email infoFinallyRejectedEmail(Absents.UserId userId, string url)
    {
        var message = new Message
        (
            "Ein Abwesenheitsantrag wurde abgelehnt",
            FuncConvert.FromFunc<string, string>(static url => $"Ein Antrag auf Abwesenheit wurde abgelehnt. Sie können den Antrag unter {renderLink("diesem Link", url)} einsehen."))
            ;

        return Absents.Email.New(userId, message.Subject, message.Body.Invoke(url));
    }

    /// <summary>
    /// Same steps as infoMessage, worded for a final decision that was reversed to accepted; the
    /// rejected variant below mirrors it.
    /// </summary>
    public static Absents.Email infoFinalDesicionChangedToAcceptedEmail(Absents.UserId userId, string url)
    {
        var message = new Message
        (
            "Ein zuvor abgelehnter Antrag auf Abwesenheit wurde nun doch angenommen.",
            FuncConvert.FromFunc<string, string>(static url =>
                $"Ein zuvor abgelehnter Antrag wurde nun doch angenommen. Sie können den Antrag unter {renderLink("diesem Link", url)} einsehen."))
            ;

        return Absents.Email.New(userId, message.Subject, message.Body.Invoke(url));
    }
    public static Absents.Email infoFinalDesicionChangedToRejectedEmail(Absents.UserId userId, string url)
    {
        var message = new Message
        (
            "Ein zuvor angenommener Antrag auf Abwesenheit wurde nun doch abgelehnt.",
            FuncConvert.FromFunc<string, string>(static url =>
                $"Ein zuvor angenommener Antrag wurde nun doch abgelehnt. Sie können den Antrag unter {renderLink("diesem Link", url)} einsehen."))
            ;

        return Absents.Email.New(userId, message.Subject, message.Body.Invoke(url));
    }
    
    
    /// <summary>
    /// The url parameter is generic and is not inspected here. The subject is the same for every
    /// reason; only the reason sentence changes.
    /// </summary>
    public static Absents.Email getApprovalRequestedEmail<a>
        (Absents.UserId approver, Absents.ApprovalAddedReason reason, a url)
    {
        // Only the admin-fallback reason gets the admin fallback wording; every other reason,
        // including any added later, falls through to the settings text.
        var reasonText = reason switch
        {
            { IsAdminFallbackNoPersonsWithUsers: true } =>
                "da in einer Produktion keine passenden Personen, " +
                "die genehmigen können, gefunden wurden und Sie eine Admin-Rolle innehaben",
            _ => "da Sie in den Einstellungen für die Genehmigung hinterlegt sind"
        };

        // The chosen sentence and the url go to approvalRequestedTemplate, and its result is used
        // as the email body unchanged.
        var msg = approvalRequestedTemplate(reasonText, url);

        return Absents.Email.New(approver, "Ihre Genehmigung ist erforderlich", msg);
    }


    /// <summary>
    /// The two-argument F# format is filled with the literal $$BaseUrl$$ and then the id; for
    /// example, id 42 gives "$$BaseUrl$$/app/absences/leave-requests/42".
    /// </summary>
    public static string reviewUrl(int id) => Printf.PrintFormatToStringThen
        (new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("%s/app/absences/leave-requests/%s"))
        .Invoke("$$BaseUrl$$").Invoke(id.ToString());
    
    /// <summary>
    /// Built the same way as reviewUrl but with the my-absences path; for example, id 7 gives
    /// "$$BaseUrl$$/app/absences/my-absences/7".
    /// </summary>
    public static string requestUrl(int id) => Printf.PrintFormatToStringThen
        (new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("%s/app/absences/my-absences/%s"))
        .Invoke("$$BaseUrl$$").Invoke(id.ToString());
}
