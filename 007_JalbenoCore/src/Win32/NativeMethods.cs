using System;
using System.Runtime.InteropServices;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Win32
{
  public static class NativeMethods
  {
    /// <summary>
    /// Matches the Win32 MAX_PATH limit and sizes szPath below; both must stay equal to the native
    /// buffer length.
    /// </summary>
    public const int MAX_PATH = 260;

    /// <summary>
    /// Returns an HRESULT, zero on success; cbSize must be set to the struct size before the call
    /// or the call fails.
    /// </summary>
    [DllImport("Shell32.dll", SetLastError = false)]
    public static extern int SHGetStockIconInfo(SHSTOCKICONID siid, SHGSI uFlags, ref SHSTOCKICONINFO psii);

    /// <summary>
    /// Flags are combined with bitwise OR; SHGSI_ICONLOCATION and SHGSI_LARGEICON are both zero and
    /// are the defaults when no other flag is set.
    /// </summary>
    [Flags]
    [PublicAPI]
    public enum SHGSI : uint
    {
      ///<summary>get icon location if SHGFI_ICON, Index otherwise</summary>
      SHGSI_ICONLOCATION = 0x00000000,
      ///<summary>get icon handle if SHGFI_ICON, szPath otherwise</summary>
      SHGSI_ICON = 0x00000100,
      ///<summary>get system icon index</summary>
      SHGSI_SYSICONINDEX = 0x00004000,
      ///<summary>put a link overlay on icon</summary>
      SHGSI_LINKOVERLAY = 0x00008000,
      ///<summary>show icon in selected state</summary>
      SHGSI_SELECTED = 0x00010000,
      ///<summary>get large icon</summary>
      SHGSI_LARGEICON = 0x00000000,
      ///<summary>get small icon</summary>
      SHGSI_SMALLICON = 0x00000001,
      //<summary>SHGIA_SHELLICONSIZE</summary>
      SHGSI_SHELLICONSIZE = 0x00000004
    }

    /// <summary>
    /// Values are fixed by the Windows shell; gaps are deliberate and the numbers must not be
    /// renumbered.
    /// </summary>
    [PublicAPI]
    public enum SHSTOCKICONID : uint
    {
      // ReSharper disable UnusedMember.Global

      /// <summary>Document of an unknown type (no associated program); icon includes the "generic document" symbol.</summary>
      SIID_DOCNOASSOC = 0,

      /// <summary>Document of a known type (associated program); icon includes the associated program's logo.</summary>
      SIID_DOCASSOC = 1,

      /// <summary>Application (.exe, .scr, or other executable format)</summary>
      SIID_APPLICATION = 2,

      /// <summary>Folder (generic, no open/closed distinction)</summary>
      SIID_FOLDER = 3,

      /// <summary>Folder (open)</summary>
      SIID_FOLDEROPEN = 4,

      /// <summary>5.25-inch floppy disk drive</summary>
      SIID_DRIVE525 = 5,

      /// <summary>3.5-inch floppy disk drive</summary>
      SIID_DRIVE35 = 6,

      /// <summary>Removable drive</summary>
      SIID_DRIVEREMOVE = 7,

      /// <summary>Fixed drive (hard disk) (not used for drive letter icons in WinFX)</summary>
      SIID_DRIVEFIXED = 8,

      /// <summary>Network drive (connected)</summary>
      SIID_DRIVENET = 9,

      /// <summary>Network drive (disconnected)</summary>
      SIID_DRIVENETDISABLED = 10,

      /// <summary>CD drive</summary>
      SIID_DRIVECD = 11,

      /// <summary>RAM disk drive</summary>
      SIID_DRIVERAM = 12,

      /// <summary>The entire network</summary>
      SIID_WORLD = 13,

      /// <summary>A network server</summary>
      SIID_SERVER = 15,

      /// <summary>A local printer or print destination</summary>
      SIID_PRINTER = 16,

      /// <summary>The Network virtual folder</summary>
      SIID_MYNETWORK = 17,

      /// <summary>The Search feature</summary>
      SIID_FIND = 22,

      /// <summary>The Help and Support feature</summary>
      SIID_HELP = 23,

      /// <summary>Overlay for a shared item</summary>
      SIID_SHARE = 28,

      /// <summary>Overlay for a shortcut</summary>
      SIID_LINK = 29,

      /// <summary>A slow or indexed file</summary>
      SIID_SLOWFILE = 30,

      /// <summary>The Recycle Bin (empty)</summary>
      SIID_RECYCLER = 31,

      /// <summary>The Recycle Bin (not empty)</summary>
      SIID_RECYCLERFULL = 32,

      /// <summary>A music CD in a drive</summary>
      SIID_MEDIACDAUDIO = 40,

      /// <summary>A locked virtual folder</summary>
      SIID_LOCK = 47,

      /// <summary>An AutoList</summary>
      SIID_AUTOLIST = 49,

      /// <summary>A network printer</summary>
      SIID_PRINTERNET = 50,

      /// <summary>A server shared on a network</summary>
      SIID_SERVERSHARE = 51,

      /// <summary>A local fax printer</summary>
      SIID_PRINTERFAX = 52,

      /// <summary>A network fax printer</summary>
      SIID_PRINTERFAXNET = 53,

      /// <summary>A print to file printer</summary>
      SIID_PRINTERFILE = 54,

      /// <summary>A stack of non-specific documents</summary>
      SIID_STACK = 55,

      /// <summary>A Super Video CD (SVCD) in a drive</summary>
      SIID_MEDIASVCD = 56,

      /// <summary>A folder containing other items</summary>
      SIID_STUFFEDFOLDER = 57,

      /// <summary>An unknown drive type</summary>
      SIID_DRIVEUNKNOWN = 58,

      /// <summary>A DVD drive</summary>
      SIID_DRIVEDVD = 59,

      /// <summary>A DVD in a drive</summary>
      SIID_MEDIADVD = 60,

      /// <summary>A writable DVD in a drive</summary>
      SIID_MEDIADVDRAM = 61,

      /// <summary>A rewritable DVD in a drive</summary>
      SIID_MEDIADVDRW = 62,

      /// <summary>A recordable DVD in a drive</summary>
      SIID_MEDIADVDR = 63,

      /// <summary>A DVD-ROM in a drive</summary>
      SIID_MEDIADVDROM = 64,

      /// <summary>A music CD containing audio tracks and other file formats</summary>
      SIID_MEDIACDAUDIOPLUS = 65,

      /// <summary>A rewritable CD in a drive</summary>
      SIID_MEDIACDRW = 66,

      /// <summary>A recordable CD in a drive</summary>
      SIID_MEDIACDR = 67,

      /// <summary>A CD with data that is ready to be written</summary>
      SIID_MEDIACDBURN = 68,

      /// <summary>A blank CD in a drive</summary>
      SIID_MEDIABLANKCD = 69,

      /// <summary>A CD-ROM in a drive</summary>
      SIID_MEDIACDROM = 70,

      /// <summary>An audio file</summary>
      SIID_AUDIOFILES = 71,

      /// <summary>An image file</summary>
      SIID_IMAGEFILES = 72,

      /// <summary>A video file</summary>
      SIID_VIDEOFILES = 73,

      /// <summary>A mixed file</summary>
      SIID_MIXEDFILES = 74,

      /// <summary>Folder back</summary>
      SIID_FOLDERBACK = 75,

      /// <summary>Folder front</summary>
      SIID_FOLDERFRONT = 76,

      /// <summary>Security shield. Use for UAC prompts only.</summary>
      SIID_SHIELD = 77,

      /// <summary>Warning</summary>
      SIID_WARNING = 78,

      /// <summary>Information</summary>
      SIID_INFO = 79,

      /// <summary>Error</summary>
      SIID_ERROR = 80,

      /// <summary>Key</summary>
      SIID_KEY = 81,

      /// <summary>Software</summary>
      SIID_SOFTWARE = 82,

      /// <summary>Rename</summary>
      SIID_RENAME = 83,

      /// <summary>Delete</summary>
      SIID_DELETE = 84,

      /// <summary>Audio DVD</summary>
      SIID_MEDIAAUDIODVD = 85,

      /// <summary>Movie DVD</summary>
      SIID_MEDIAMOVIEDVD = 86,

      /// <summary>Enhanced CD</summary>
      SIID_MEDIAENHANCEDCD = 87,

      /// <summary>Enhanced DVD</summary>
      SIID_MEDIAENHANCEDDVD = 88,

      /// <summary>HD DVD</summary>
      SIID_MEDIAHDDVD = 89,

      /// <summary>Blu-ray DVD</summary>
      SIID_MEDIABLURAY = 90,

      /// <summary>Video CD</summary>
      SIID_MEDIAVCD = 91,

      /// <summary>DVDPlusR</summary>
      SIID_MEDIADVDPLUSR = 92,

      /// <summary>DVDPlusRW</summary>
      SIID_MEDIADVDPLUSRW = 93,

      /// <summary>A desktop computer</summary>
      SIID_DESKTOPPC = 94,

      /// <summary>A mobile computer</summary>
      SIID_MOBILEPC = 95,

      /// <summary>The users of the computer</summary>
      SIID_USERS = 96,

      /// <summary>Smart Media</summary>
      SIID_MEDIASMARTMEDIA = 97,

      /// <summary>Compact Flash</summary>
      SIID_MEDIACOMPACTFLASH = 98,

      /// <summary>A cell phone (includes phone, Pocket PC, Smartphone)</summary>
      SIID_DEVICECELLPHONE = 99,

      /// <summary>A camera (includes third-party cameras that appear in the Scanners and Cameras Control Panel item</summary>
      SIID_DEVICECAMERA = 100,

      /// <summary>A video camera (includes third-party devices that appear in the Scanners and Cameras Control Panel item)</summary>
      SIID_DEVICEVIDEOCAMERA = 101,

      /// <summary>An audio player (includes third-party players that appear in the Scanners and Cameras Control Panel item)</summary>
      SIID_DEVICEAUDIOPLAYER = 102,

      /// <summary>Network connection</summary>
      SIID_NETWORKCONNECT = 103,

      /// <summary>The Internet</summary>
      SIID_INTERNET = 104,

      /// <summary>ZIP file</summary>
      SIID_ZIPFILE = 105,

      /// <summary>Internal settings application icon</summary>
      SIID_SETTINGS = 106,

      /// <summary>HD-DVD drive</summary>
      SIID_DRIVEHDDVD = 132,

      /// <summary>BD drive</summary>
      SIID_DRIVEBD = 133,

      /// <summary>HD-DVD ROM</summary>
      SIID_MEDIAHDDVDROM = 134,

      /// <summary>HD-DVD Recordable</summary>
      SIID_MEDIAHDDVDR = 135,

      /// <summary>HD-DVD Rewritable</summary>
      SIID_MEDIAHDDVDRAM = 136,

      /// <summary>BD ROM</summary>
      SIID_MEDIABDROM = 137,

      /// <summary>BD-R</summary>
      SIID_MEDIABDR = 138,

      /// <summary>BD rewritable</summary>
      SIID_MEDIABDRE = 139,

      /// <summary>Explicit Cluster Shared Volumes; in the context of the Shell, a clustered drive that is shared and online for read/write access</summary>
      SIID_CLUSTEREDDRIVE = 140,

      /// <summary>The total number of icons in Windows Vista</summary>
      SIID_MAX_ICONS = 175
      // ReSharper restore UnusedMember.Global
    }

    /// <summary>
    /// Field order and the Unicode char set must match the native SHSTOCKICONINFO layout, or the
    /// shell writes fields at the wrong offsets.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    [PublicAPI]
    public struct SHSTOCKICONINFO
    {
      /// <summary>
      /// Set to Marshal.SizeOf of this struct before calling SHGetStockIconInfo.
      /// </summary>
      public UInt32 cbSize;
      public IntPtr hIcon;
      public Int32 iSysIconIndex;
      public Int32 iIcon;
      /// <summary>
      /// Marshalled as an inline fixed buffer of MAX_PATH characters, not a pointer.
      /// </summary>
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
      public string szPath;
    }
  }
}
