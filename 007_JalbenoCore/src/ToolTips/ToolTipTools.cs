/*
 * Builds multi-line tooltip strings for contracts, roles, activities, sum items and calendar days
 * from their data objects. Each builder is paired with a nested settings class that supplies the
 * icon and the localized title. The text is assembled step by step, mostly through string
 * extension methods, and optional lines are added only when the data behind them is present, so
 * the output length varies per object. No builder keeps state between calls, and the labels come
 * from the localized resources.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;

#endregion

namespace Jalbeno.Core.ToolTips
{
  /// <summary>
  /// Static class for creating tooltip texts.
  /// </summary>
  public static class ToolTipTools
  {
    #region ContractToolTip

    /// <summary>
    /// Icon and title shown alongside the text from GetContractToolTipText. The title is read from
    /// the resources on each access rather than stored.
    /// </summary>
    public static class ContractToolTipSettings
    {
      public static ToolTipIcon ToolTipIcon { get; } = ToolTipIcon.Info;
      public static string ToolTipTitle => Properties.Resources.ContractToolTipSettings_ToolTipTitle_Vertragsinformationen;
    }

    public static string GetContractToolTipText(
      [NotNull]ts_DataContractDepartment contractPerso,
      DateTime? date = null)
    {
      // A missing date means today. The date only affects the working percentage shown for the
      // contract.
      if (date == null)
      {
        date = DateTime.Today;
      }

      ts_DataContract contract = contractPerso.Contract;
      // The fixed first block holds the name with the department description, the personnel
      // number, the work area with its position (Sort), the contract type with its parameter and
      // working percent, and the report. The percent uses N2, so a value of 80 shows as 80.00 in
      // the current culture's notation.
      string tooltip = $"{contract.Person.Fullname.AddWithBrackets(contractPerso.Description)}\n" +
                       $"{Properties.Resources.ToolTipTools_CreateContractToolTip_PersonalNo}\t{contract.Person.PersonnelNo}\n" +
                       $"{contractPerso.WorkArea.Name}\t{Properties.Resources.ToolTipTools_CreateContractToolTip_Position} {contractPerso.Sort}\n" +
                       $"{Properties.Resources.ToolTipTools_CreateContractToolTip_Contracts}\t{contract.ContractType.Name.AddWithBrackets(contract.ContractType.PersoParameter.Name)} ({contract.WorkingPercentByDate(date.Value):N2}%)\n" +
                       $"{Properties.Resources.ToolTipTools_CreateContractToolTip_Rapport}\t{contract.ContractType.Rapport.Name}";

      tooltip = tooltip.Add(Properties.Resources.ToolTipTools_CreateContractToolTip_Laufzeit, "\n");
      // The term text covers four cases in order. With no start and no end it is the open-ended
      // text, and with both dates it is "start - end". With only a start it is the ab resource
      // followed by the start date. Otherwise only the end is set, and the bis resource with the
      // end date is used.
      var time =
        (!contract.StartDate.HasValue && !contract.EndDate.HasValue ? Properties.Resources.ToolTipTools_CreateContractToolTip_unbefristet : null) ??
        (contract.StartDate.HasValue && contract.EndDate.HasValue ? contract.StartDate.Value.ToShortDateString() + " - " + contract.EndDate.Value.ToShortDateString() : null) ??
        ((contract.StartDate.HasValue)
          ? Properties.Resources.ToolTipTools_CreateContractToolTip_ab.AddWithSpace(contract.StartDate.Value.ToShortDateString())
          : Properties.Resources.ToolTipTools_CreateContractToolTip_bis.AddWithSpace(contract.EndDate.Value.ToShortDateString()));

      tooltip = tooltip.Add(time, "\t");

      // Artistic owner groups list the contract's roles, one per line indented by a tab under the
      // role/production heading. Other groups list the titles of engagements that have a
      // production, joined by "/".
      if (contractPerso.Contract.OwnerGroup.IsArtistic)
      {
        IList<ts_DataContractEngagement> roles = contractPerso.Contract.GetRoles();
        tooltip = tooltip.Add(roles.JoinToString("\r\n\t", n => n.DisplayValue), "\n" + Properties.Resources.ToolTipTools_GetContractToolTipText_RoleProduction + "\n\t");
      }
      else
      {
        tooltip = tooltip.Add(contract.ContractEngagements.Where(n => n.Production != null).JoinToString("/", n => n.Production.Title),
          "\n" + Properties.Resources.ToolTipTools_CreateContractToolTip_Produktion_ + "\t");
      }

      // Qualifications tied to the contract, as comma-separated short names, skipping entries
      // without a qualification.
      var qualifications = contractPerso.Contract.PersonQualifications.Where(n => n.Qualification != null).JoinToString(", ", q => q.Qualification.ShortName);

      // The person's remaining qualifications are those not in the contract's list, compared by
      // the elements' equality, with the same null filter.
      var personQualifications = contractPerso.Contract.Person.Qualifications.Except(contractPerso.Contract.PersonQualifications)
        .Where(n => n.Qualification != null).JoinToString(", ", q => q.Qualification.ShortName);

      // Each qualification section is added only when it has text, so a person with none gets no
      // heading.
      if (!string.IsNullOrEmpty(qualifications))
      {
        tooltip = tooltip.AddLine(Properties.Resources.ToolTipTools_GetContractToolTipText_Vertragl__Qualifikationen);
        tooltip = tooltip.AddWithSpace(qualifications);
      }

      if (!string.IsNullOrEmpty(personQualifications))
      {
        tooltip = tooltip.AddLine(Properties.Resources.ToolTipTools_GetContractToolTipText_Qualifikationen_der_Person);
        tooltip = tooltip.AddWithSpace(personQualifications);
      }

      return tooltip;
    }

    [NotNull]
    public static string GetRoleToolTipText([NotNull] ts_DataRole role)
    {
      // Starts with the name and its bracketed short name, then the production title on its own
      // line. The area and the required qualifications follow only when present.
      var tooltip = Properties.Resources.ToolTipTools_GetRoleToolTipText_Name.AddWithSpace(role.Name).AddWithBrackets(role.ShortName);
      tooltip = tooltip.AddLine(Properties.Resources.ToolTipTools_GetRoleToolTipText_Produktion.AddWithSpace(role.Production.Title));

      if (role.RoleType != null)
      {
        tooltip = tooltip.AddLine(Properties.Resources.ToolTipTools_GetRoleToolTipText_Bereich.AddWithSpace(role.RoleType.Name));
      }

      if (role.Qualifications.Count > 0)
      {
        tooltip = tooltip.AddLine(Properties.Resources.ToolTipTools_GetRoleToolTipText_benötigte_Qualifikationen.AddWithSpace(role.Qualifications.JoinToString(", ", q => q.Qualification.Name)));
      }

      return tooltip;
    }
    #endregion

    public static class RoleToolTipSettings
    {
      public static ToolTipIcon ToolTipIcon { get; } = ToolTipIcon.Info;
      public static string ToolTipTitle => Properties.Resources.RoleToolTipSettings_ToolTipTitle_Rolleninformationen;
    }

    #region ActivityToolTip

    [NotNull]
    public static string GetActivityToolTipText([NotNull] ts_DataActivity activity)
    {
      // Categories above the work processes (daily tasks, measures, auditions) show the title as entered. Those show it upper-cased.
      var tooltip = (activity.ActivityType.Category > Jalbeno.DataTypes.Enums.ActivityTypeCategory.Audition)
        ? Properties.Resources.ToolTipTools_GetActivityToolTipText_Title.AddWithSpace(activity.Title)
        : Properties.Resources.ToolTipTools_GetActivityToolTipText_Title.AddWithSpace(activity.Title.ToUpper());

      tooltip = tooltip.AddLine(Properties.Resources.ToolTipTools_GetActivityToolTipText_Date.AddWithSpace(activity.Start.ToShortDateString()));

      // An activity spanning more than one day gets its end date after the start date. A one-day
      // activity shows only the start date.
      if (activity.Period.NumDays > 1)
      {
        tooltip = tooltip.AddWithSpace("- " + activity.End.ToShortDateString());
      }

      tooltip = tooltip.AddLine(Properties.Resources.ToolTipTools_GetActivityToolTipText_Uhrzeit);
      // Start and end times are always shown. A time whose print flag is off is added with
      // AddWithBrackets instead of AddWithSpace.
      tooltip = activity.PrintStart ? tooltip.AddWithSpace(activity.Start.ToShortTimeString()) : tooltip.AddWithBrackets(activity.Start.ToShortTimeString());
      tooltip = tooltip.AddWithSpace("-");
      tooltip = activity.PrintEnd ? tooltip.AddWithSpace(activity.End.ToShortTimeString()) : tooltip.AddWithBrackets(activity.End.ToShortTimeString());
      tooltip = tooltip.AddLine(Properties.Resources.ToolTipTools_GetActivityToolTipText_Bühne.AddWithSpace(activity.Stage.Name));
      tooltip = tooltip.AddLine(Properties.Resources.ToolTipTools_GetActivityToolTipText_Typ.AddWithSpace(activity.ActivityType.Name).AddWithBrackets(activity.ActivityType.ShortName));

      // The status, subscription and variant lines each appear only in their own case: a special
      // status, non-empty subscription text, or a variant that is not the master.
      if (activity.ActivityStatus.IsSpecialStatus)
      {
        tooltip = tooltip.AddLine(Properties.Resources.ToolTipTools_GetActivityToolTipText_Status.AddWithSpace(activity.ActivityStatus.Name));
      }

      if (!string.IsNullOrEmpty(activity.SubscriptionsString))
      {
        tooltip = tooltip.AddLine(Properties.Resources.ToolTipTools_GetActivityToolTipText_Abos.AddWithSpace(activity.SubscriptionsString));
      }

      if (!activity.Variant.IsMaster)
      {
        tooltip = tooltip.AddLine(Properties.Resources.ToolTipTools_GetActivityToolTipText_Variante.AddWithSpace(activity.Variant.Code));
      }

      return tooltip;
    }

    public static class ActivityToolTipSettings
    {
      public static ToolTipIcon ToolTipIcon { get; } = ToolTipIcon.Info;
      public static string ToolTipTitle => Properties.Resources.ActivityToolTipSettings_ToolTipTitle_Aktivitätsinformationen;
    }

    #endregion

    #region SumItemToolTip

    /// <summary>
    /// Creates tooltip text for <see cref="SumItem"/>
    /// </summary>
    public static string GetSumItemToolTipText(SumItem sumItem)
    {
      string tooltip = sumItem.ToString();
      return tooltip;
    }

    public static class SumItemToolTipSettings
    {
      public static ToolTipIcon ToolTipIcon { get; } = ToolTipIcon.Info;

      public static string ToolTipTitle =>
        Properties.Resources.SumItemToolTipSettings_ToolTipTitle;
    }

    #endregion

    #region DayInfoToolTip

    /// <summary>
    /// Generates a tooltip to &lt;<see cref="DayInfo"/>&gt;
    /// </summary>
    public static string GetDayInfoToolTipText(DayInfo dayInfo, bool addDate = false, string dateFormat = "dddd, dd.MM.yyyy")
    {
      // The text is built from up to three parts: the date in dateFormat when addDate is set, the
      // holiday name, and the school holidays. With none of these the result is an empty string.
      StringBuilder sb = new StringBuilder();
      if (addDate)
      {
        sb.Append(dayInfo.Date.ToString(dateFormat));
      }

      var isHoliday = dayInfo.IsHoliday;
      if (isHoliday)
      {
        sb.AppendSeparatedByLine(dayInfo.Holiday.Name);
      }

      // School holidays follow a holiday after " / " on the same line, or follow the date on a new
      // line. They start the text when nothing precedes them.
      if (dayInfo.IsSchoolHolidays)
      {
        if (isHoliday)
        {
          sb.Append(" / ");
        }
        else if (addDate)
        {
          sb.Append("\r\n");
        }
        sb.Append(dayInfo.SchoolHolidays.Name);
        // The date range is shown only when start and end differ, for example "Name (start -
        // end)". A single-day entry shows just its name.
        if (dayInfo.SchoolHolidays.StartDate != dayInfo.SchoolHolidays.EndDate)
        {
          sb.Append(" (").Append(dayInfo.SchoolHolidays.StartDate.ToShortDateString()).Append(" - ").Append(dayInfo.SchoolHolidays.EndDate.ToShortDateString()).Append(")");
        }
      }

      return sb.ToString();
    }

    #endregion
  }
}
