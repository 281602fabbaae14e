/*
 * Holds the plan layout used when printing activity casts.
 */
namespace Jalbeno.Dispo.Cast
{
    using DataClasses.Plan;

    public interface IPrintActivityCastSettings
    {
        ts_DataPlanLayout Plan { set; get; }
    }
}
