/*
 * Opens a mail in the user's mail program through Simple MAPI and waits while the compose dialog
 * is open. Callers fill recipients and attachments through the Add methods, then call
 * SendMailPopup. That method builds a MapiMessage, copies the recipient and file structures into
 * unmanaged memory blocks, passes them by pointer to MAPISendMail, and frees the blocks
 * afterwards. Recipients and attachments collect on the instance and are kept after a send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Jalbeno.Framework.Mail
{
    /// <summary>
    /// Opens a new mail in the user's mail program through Windows Simple MAPI (mapi32.dll, MAPISendMail with
    /// dialog). Windows only.
    /// </summary>
    public class MAPI
    {
        /// <summary>
        /// Both flags go into the single MAPISendMail call: MAPI_DIALOG shows the compose window so
        /// the user can edit and send, and MAPI_LOGON_UI allows a logon prompt if no session
        /// exists.
        /// </summary>
        private const int MAPI_DIALOG = 0x8;
        private const int MAPI_LOGON_UI = 0x1;
        /// <summary>
        /// Values of the recipClass field of MapiRecipDesc.
        /// </summary>
        private const int MAPI_TO = 1, MAPI_CC = 2, MAPI_BCC = 3;

        /// <summary>
        /// Nothing clears these lists, so a second SendMailPopup on the same instance sends to the
        /// same recipients and files again, plus any added since.
        /// </summary>
        private readonly List<MapiRecipDesc> m_recipients = new List<MapiRecipDesc>();
        private readonly List<AttachmentInfo> m_attachments = new List<AttachmentInfo>();

        public void AddRecipientsTo(IEnumerable<string> addresses) => AddRecipients(addresses, MAPI_TO);
        public void AddRecipientsCC(IEnumerable<string> addresses) => AddRecipients(addresses, MAPI_CC);
        public void AddRecipientsBCC(IEnumerable<string> addresses) => AddRecipients(addresses, MAPI_BCC);

        public void AddAttachments(IEnumerable<AttachmentInfo> attachments)
        {
            if (attachments != null)
                m_attachments.AddRange(attachments.Where(a => a != null));
        }

        private void AddRecipients(IEnumerable<string> addresses, int kind)
        {
            if (addresses == null)
                return;
            // Blank or null entries are skipped. The address gets the Simple MAPI address-type
            // prefix "SMTP:", while the bare text becomes the display name.
            foreach (var address in addresses.Where(a => !string.IsNullOrWhiteSpace(a)))
                m_recipients.Add(new MapiRecipDesc { recipClass = kind, name = address, address = "SMTP:" + address });
        }

        /// <summary>Shows the mail in the mail program; returns the MAPI result code (0 = success, 1 = cancelled by the user).</summary>
        public int SendMailPopup(string subject, string body)
        {
            // Collects every unmanaged block so the finally can free them even when MAPISendMail
            // throws, for example when mapi32.dll cannot be loaded.
            var allocations = new List<IntPtr>();
            try
            {
                var message = new MapiMessage { subject = subject, noteText = body };
                message.recipCount = m_recipients.Count;
                message.recips = Allocate(m_recipients, allocations);
                // A position of -1 is the Simple MAPI value for an attachment not placed at a
                // character position of the body text.
                var files = m_attachments.Select(a => new MapiFileDesc { position = -1, path = a.FullFileName, name = a.DisplayName }).ToList();
                message.fileCount = files.Count;
                message.files = Allocate(files, allocations);
                return MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_DIALOG | MAPI_LOGON_UI, 0);
            }
            finally
            {
                allocations.ForEach(Marshal.FreeHGlobal);
            }
        }

        /// <summary>
        /// Copies the items into one contiguous unmanaged array: size times count bytes, with item
        /// i at block + i * size. For example, three recipients of size s give 3s bytes with the
        /// second at block + s. fDeleteOld is false because the block is fresh. An empty list gives
        /// IntPtr.Zero and records no block.
        /// </summary>
        private static IntPtr Allocate<T>(IList<T> items, List<IntPtr> allocations)
        {
            if (items.Count == 0)
                return IntPtr.Zero;
            int size = Marshal.SizeOf<T>();
            IntPtr block = Marshal.AllocHGlobal(size * items.Count);
            allocations.Add(block);
            for (int i = 0; i < items.Count; i++)
                Marshal.StructureToPtr(items[i], block + i * size, false);
            return block;
        }

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

        /// <summary>
        /// The field order and types must match the native MapiMessage layout. Reordering them
        /// shifts every later field. Being a class, it is marshalled to MAPISendMail as a pointer
        /// to the structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int reserved;
            public string subject;
            public string noteText;
            public string messageType;
            public string dateReceived;
            public string conversationID;
            public int flags;
            public IntPtr originator;
            public int recipCount;
            public IntPtr recips;
            public int fileCount;
            public IntPtr files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiRecipDesc
        {
            public int reserved;
            public int recipClass;
            public string name;
            public string address;
            public int eIDSize;
            public IntPtr entryID;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiFileDesc
        {
            public int reserved;
            public int flags;
            public int position;
            public string path;
            public string name;
            public IntPtr type;
        }
    }
}
