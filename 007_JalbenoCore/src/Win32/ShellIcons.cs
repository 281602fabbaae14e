/*
 * Loads four Windows stock shell icons (info, help, warning and error) once, in the static
 * constructor, and exposes each one as a Bitmap. A failing HRESULT is turned into an exception, so
 * the type's initialization fails and none of the fields become usable.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace Jalbeno.Core.Win32
{
  public static class ShellIcons
  {
    static ShellIcons()
    {
      NativeMethods.SHSTOCKICONINFO shellIconInfo = new NativeMethods.SHSTOCKICONINFO();
      // SHGetStockIconInfo requires cbSize to be set to the structure size. The same structure is
      // then reused for all four calls.
      shellIconInfo.cbSize = (uint)Marshal.SizeOf(typeof(NativeMethods.SHSTOCKICONINFO));
      Marshal.ThrowExceptionForHR(NativeMethods.SHGetStockIconInfo(NativeMethods.SHSTOCKICONID.SIID_INFO, NativeMethods.SHGSI.SHGSI_ICON, ref shellIconInfo));
      Information = Icon.FromHandle(shellIconInfo.hIcon).ToBitmap();
      Marshal.ThrowExceptionForHR(NativeMethods.SHGetStockIconInfo(NativeMethods.SHSTOCKICONID.SIID_HELP, NativeMethods.SHGSI.SHGSI_ICON, ref shellIconInfo));
      Question = Icon.FromHandle(shellIconInfo.hIcon).ToBitmap();
      Marshal.ThrowExceptionForHR(NativeMethods.SHGetStockIconInfo(NativeMethods.SHSTOCKICONID.SIID_WARNING, NativeMethods.SHGSI.SHGSI_ICON, ref shellIconInfo));
      Warning = Icon.FromHandle(shellIconInfo.hIcon).ToBitmap();
      Marshal.ThrowExceptionForHR(NativeMethods.SHGetStockIconInfo(NativeMethods.SHSTOCKICONID.SIID_ERROR, NativeMethods.SHGSI.SHGSI_ICON, ref shellIconInfo));
      Error = Icon.FromHandle(shellIconInfo.hIcon).ToBitmap();
    }
    public static readonly Bitmap Warning;
    public static readonly Bitmap Error;
    public static readonly Bitmap Information;
    public static readonly Bitmap Question;
  }
}
