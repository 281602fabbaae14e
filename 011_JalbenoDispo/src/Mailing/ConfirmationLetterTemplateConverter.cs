using System.ComponentModel;

namespace Jalbeno.Dispo.Mailing
{
  /// <summary>
  /// Type converter of the letter template in the settings grid; the server shows no grid, so it converts as the
  /// base converter does.
  /// </summary>
  public class ConfirmationLetterTemplateConverter : TypeConverter
  {
  }
}
