/*
 * Describes an activity status row with its names, sort position and status type, and adds two
 * computed helpers: one that classifies the status as canceled and one that turns the stored
 * integer color into a Color for display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Drawing;
using Jalbeno.DataTypes.Enums;

namespace Jalbeno.Data.Models
{
    public class ActivityStatus
    {


      /// <summary>
      /// Returns true is ActivityStatusType is ts_AuffStatus.Canceled or ts_AuffStatus.CanceledWithSubstituteProduction.
      /// </summary>
      [NotMapped]
      public bool IsCanceled
      {
        // Any negative status type value counts as canceled, while zero and positive values do
        // not.
        get { return (int)StatusType <= -1; }
      }

      /// <summary>
      /// Returns the Foreground color for an ActivityStatus
      /// </summary>
      [NotMapped]
      public Color? ForeColorColor
      {
        get
        {
          if (!ForeColor.HasValue)
          {
            return null;
          }
          // The integer is read as a Win32 COLORREF, with red in the low byte, then green, then
          // blue; for example 255 yields pure red.
          return ColorTranslator.FromWin32(ForeColor.Value);
        }
      }

      public int ActivityStatusId { get; set; }
      public string Name { get; set; }
      public string PrintName { get; set; }
      public short Sort { get; set; }
      public ts_AuffStatus StatusType { get; set; }
      public int? ForeColor { get; set; }
      public DateTime Lm { get; set; }
      public int? Um { get; set; }
      public DateTime Lc { get; set; }
      public int? Uc { get; set; }

      public virtual ICollection<Activity> Activities { get; set; } = new List<Activity>();

      public virtual ICollection<OwnerGroup> OwnerGroups { get; set; } = new List<OwnerGroup>();
    }
}
