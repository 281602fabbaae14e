/*
 * Named SMTP profile that supplies authentication and sender settings through
 * IAdditionalSmtpSettings. It raises PropertyChanged when Name or Description change. Each new
 * instance draws a random six-character Id, and CopySettingsTo transfers every other value field
 * by field into an existing profile.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Validation;

namespace Jalbeno.Core.Mailing;

[XmlRoot]
public class SmtpSettingsProfile : IAdditionalSmtpSettings, INotifyPropertyChanged
{
    /// <summary>
    /// The initializer runs on every construction, so during XML deserialization a random Id is
    /// drawn first and then replaced by a stored Id if one is present.
    /// </summary>
    public string Id { get; set; } = RandomStringGenerator.GetRandomAlphanumericString(6);

    private string m_description;
    private string m_name;

    public string Name
    {
        get => m_name;
        set
        {
            // Assigning an equal value raises no event, so bindings are not notified needlessly.
            if (value == m_name)
            {
                return;
            }
            m_name = value;
            OnPropertyChanged();
        }
    }

    public string Description
    {
        get => m_description;
        set
        {
            if (value == m_description)
            {
                return;
            }
            m_description = value;
            OnPropertyChanged();
        }
    }

    public SmtpAuthenticationSettings AuthenticationSettings { get; set; } = new SmtpAuthenticationSettings();

    public SmtpSenderSettings SenderSettings { get; set; } = new SmtpSenderSettings();

    /// <summary>
    /// Übernehmen aller Werte des Profiles in das Profile.
    /// 
    /// Die Id wird nicht übernommen! Da die Id ein setting-übergreifender Schlüssel ist, darf die ID nicht angepasst, da sonst Auswahlen überschrieben werden können.
    /// </summary>
    /// <param name="target"></param>
    public void CopySettingsTo(SmtpSettingsProfile target)
    {
        // These go through the target's setters, so the target raises PropertyChanged only for
        // values that actually differ.
        target.Name = Name;
        target.Description = Description;

        // Values are copied into the target's existing nested objects rather than sharing the
        // source's instances. This requires target.SenderSettings and
        // target.AuthenticationSettings to be non-null.
        target.SenderSettings.SenderName = SenderSettings.SenderName;
        target.SenderSettings.SenderEmailAddress = SenderSettings.SenderEmailAddress;
        target.SenderSettings.ReplyToEmailAddress = SenderSettings.ReplyToEmailAddress;

        target.AuthenticationSettings.Username = AuthenticationSettings.Username;
        target.AuthenticationSettings.Password = AuthenticationSettings.Password;
        target.AuthenticationSettings.AuthenticationType = AuthenticationSettings.AuthenticationType;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        // CallerMemberName supplies the caller's name, for example "Name" when called from the
        // Name setter.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
