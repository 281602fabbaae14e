/*
 * Describes one choice in the countdown scheduling list: what to do with an activity's countdowns
 * and tasks, the countdown type or task owner group that the action needs, and the text shown for
 * it. Each constructor fixes the action. A countdown type means recreating countdowns and tasks,
 * and an owner group or no argument means creating tasks. The bool constructor chooses between
 * delete and do nothing.
 */
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Activities
{

  public class CountdownSchedulingTypeModel
  {

    /// <summary>
    /// The values are explicit, and ScheduleCountdown in the scheduling service switches on them.
    /// </summary>
    public enum ContDownActions
    {
      DeleteCountDownsAndTasks = 0,
      CreateTasks = 1,
      CreateCountDownsAndTasks = 2,
      Nothing = 3
    }

    public CountdownSchedulingTypeModel(ts_DataCountDownType type)
    {
      ContDownAction = ContDownActions.CreateCountDownsAndTasks;
      CountDownType = type;
      // A null type still gives the create action but leaves DisplayValue, and therefore ToString,
      // null.
      DisplayValue = type == null ? null : string.Format(Properties.Resources.CountdownSchedulingTypeModel_TypeDisplayValue, type.Name);
    }

    public CountdownSchedulingTypeModel(ts_DataOwnerGroup taskOwnerGroup)
    {
      TaskOwnerGroup = taskOwnerGroup;
      // taskOwnerGroup is dereferenced for its name, so it must not be null.
      DisplayValue = string.Format(Properties.Resources.CountdownSchedulingTypeModelTaskOwnerGroup_TypeDisplayValue, taskOwnerGroup.Name);
      ContDownAction = ContDownActions.CreateTasks;
    }

    public CountdownSchedulingTypeModel()
    {
      // The neutral entry creates tasks with neither a countdown type nor an owner group.
      DisplayValue = Properties.Resources.CountdownSchedulingTypeModelTasks_TypeDisplayValue;
      ContDownAction = ContDownActions.CreateTasks;
    }

    public CountdownSchedulingTypeModel(bool deleteEntry)
    {
      CountDownType = null;
      DisplayValue = deleteEntry ? Properties.Resources.CountdownSchedulingTypeModel_DeleteDisplayValue : Properties.Resources.CountdownSchedulingTypeModel_DoNotScheduleDisplayValue;

      if (deleteEntry)
        ContDownAction = ContDownActions.DeleteCountDownsAndTasks;
      else
        ContDownAction = ContDownActions.Nothing;
    }

    /// <summary> Eine Auswahl über den CountDownType wird nur bei Actions <see cref="ContDownActions.CreateCountDownsAndTasks"/> benötigt.</summary>
    [CanBeNull]
    public ts_DataCountDownType CountDownType { get; private set; }

    /// <summary> Eine Auswahl über die TaskOwnerGroup wird nur bei Actions <see cref="ContDownActions.CreateTasks"/> benötigt.</summary>
    [CanBeNull]
    public ts_DataOwnerGroup TaskOwnerGroup { get; private set; }

    public string DisplayValue { get; private set; }

    public ContDownActions ContDownAction { get; private set; }

    /// <summary>
    /// The display value is the text of the model wherever it is turned into a string.
    /// </summary>
    public override string ToString()
    {
      return DisplayValue;
    }
  }
}
