using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>Whether a wage data export mails its files, and to which mailing lists (their ids).</summary>
    public class SendMailSettings
    {
        public bool MailExportedFilesEnabled { get; set; }
        public List<int> MailingReceivers { get; set; } = new List<int>();
    }
}
