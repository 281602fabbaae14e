/*
 * Holds one shift line of the duty export and renders it as fixed-width text. The exporter builds
 * one record per shift and writes ToString, or logs Description when the shift has no flag.
 */
using System;
using System.Text;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Perso.Export.Telvalix
{
   public struct DienstDatensatz
   {
      public int Personalnummer { get; set; }
      public DateTime Date { get; set; }
      public int Arbeitszeit { get; set; }
      public DateTime? BeginnArbeit { get; set; }
      public DateTime? EndeArbeit { get; set; }
      public DateTime? BeginnPause { get; set; }
      public DateTime? EndePause { get; set; }
      public int? Pausenzeit { get; set; }
      public string Schichtkennzeichen { get; set; }
      public string Tag { get; set; }
      /// <summary>
      /// The layout is an 8-digit zero-padded personnel number and a yyyyMMdd date. Then come work
      /// minutes left-aligned in 8, and work start and end as HH:mm, each 00:00 when missing. Break
      /// start, end and minutes follow, or 18 spaces unless all three are set, and last the flag
      /// left-aligned in 8 (a null flag gives 8 spaces). That is 60 characters when no value
      /// overflows its width. Example: number 42 with 480 minutes starts 00000042, then the date,
      /// then 480 and five spaces.
      /// </summary>
      public override string ToString()
      {
         var buff = new StringBuilder(60);
         buff.AppendFormat("{0:00000000}", Personalnummer);
         buff.AppendFormat("{0:yyyyMMdd}", Date);
         buff.AppendFormat("{0,-8}", Arbeitszeit);
         if (BeginnArbeit != null)
         {
            buff.AppendFormat("{0:HH:mm}", BeginnArbeit);
         }
         else
         {
            buff.Append("00:00");
         }
         if (EndeArbeit != null)
         {
            buff.AppendFormat("{0:HH:mm}", EndeArbeit);
         }
         else
         {
            buff.Append("00:00");
         }
         if (BeginnPause != null && EndePause != null && Pausenzeit != null)
         {
            buff.AppendFormat("{0:HH:mm}", BeginnPause);
            buff.AppendFormat("{0:HH:mm}", EndePause);
            buff.AppendFormat("{0,-8}", Pausenzeit);
         }
         else
         {
            buff.Append(new string(' ', 18));
         }
         buff.AppendFormat("{0,-8}", Schichtkennzeichen?.Trim());
         return buff.ToString();
      }
      public string Description => Date.ToShortDateString().Add(Personalnummer.ToString()," - ").AddWithBrackets(Tag);
   }
}
