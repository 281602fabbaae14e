/*
 * Holds one wage-type row and renders it as a fixed-layout text line for the RENVAREX file.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Jalbeno.Perso.Export.Telvalix
{
	/// <summary>
	/// One fixed-width wage-type line of the RENVAREX file.
	/// </summary>
	public class LohnartDatensatz
	{
		public Satzart Satzart { get; set; }
		public long Personalnummer { get; set; }
		public int Year { get; set; }
		public int Month { get; set; }
		public int Day { get; set; }
		public string HeaderText1 { get; set; }
		public double Betrag { get; set; }
		public Char Verrechnungsschluessel { get; set; }
		public Unit Unit { get; set; }
		public int PersonId { get; set; }
		public String PersName { get; set; }
		public String Tag { get; set; }

		/// <summary>
		/// Matches tags of exactly the form LA[..]TA[..]TG[..], with word characters in each
		/// bracket, and captures the three parts.
		/// </summary>
		private static readonly Regex ExportDataRegex = new Regex(@"^LA\[(?<LA>\w+)]TA\[(?<TA>\w+)]TG\[(?<TG>\w+)]$");


		/// <summary>
		/// The line is a 2-digit record type, 8-digit personnel number, 4-digit year, 2-digit month
		/// and day, the heading cut or padded to 4 characters, the amount, a space, the unit
		/// letter, then optionally the TA and TG parts. Numeric fields are zero-padded but never
		/// cut, so longer values widen the line.
		/// </summary>
		public override String ToString()
		{
			var s = new StringBuilder(32);
			s.AppendFormat("{0:00}", (int) Satzart);
			s.AppendFormat("{0:00000000}", Personalnummer);
			s.AppendFormat("{0:0000}", Year);
			s.AppendFormat("{0:00}", Month);
			s.AppendFormat("{0:00}", Day);
			s.AppendFormat("{0,-4}", HeaderText1.Length > 4 ? HeaderText1.Substring(0, 4) : HeaderText1);
			// Uses at most two decimals, no leading zero and a trailing minus for negatives; for
			// example, -12.5 gives "12.5-" padded to 8, and 0.25 gives ".25".
			var betragsTxt = String.Format("{0:#.##}", Math.Abs(Betrag));
			if (Betrag < 0) {
				betragsTxt += "-";
			}
			s.AppendFormat("{0,-8}", betragsTxt);
			s.Append(" ");
			switch (Unit) {
				case Telvalix.Unit.Stunden:
					s.Append('h');
					break;
				case Telvalix.Unit.TageBetrag:
					s.Append('d');
					break;
				default:
					s.Append(' ');
					break;
			}

			var m = ExportDataRegex.Match(Tag);

			// Appends TA padded to 2 and TG padded to 8 only when the tag matches and its LA part
			// is 4200; otherwise the line ends after the unit letter.
			if (m.Success) {
				if (m.Groups["LA"].Value == "4200") {
					s.AppendFormat("{0, -2}{1, -8}", m.Groups["TA"].Value, m.Groups["TG"].Value);
				}
			}
			return s.ToString();
		}
	}
}
