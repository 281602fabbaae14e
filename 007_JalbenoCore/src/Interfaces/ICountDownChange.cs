using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Interfaces
{
  /// <summary>
  /// A change to a staffing row coming from an activity.
  /// </summary>
  public interface ICountDownChange
  {
    /// <summary>
    /// Die Aktivität, welche die Bedarfszeile referenziert. 
    /// </summary>
    ts_DataActivity CountDownActivity { get; }
    /// <summary>
    /// True when the row is to be removed.
    /// </summary>
    bool Remove { get; }
  }
}
