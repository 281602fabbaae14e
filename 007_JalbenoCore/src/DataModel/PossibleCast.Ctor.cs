using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.DataModel
{
    public partial class PossibleCast
    {
        /// <summary>A cast record of the activity as possible cast.</summary>
        public PossibleCast(ts_DataActivity activity, ts_DataCast cast)
            : this(activity, cast.Role, cast.Person, cast.CastOrderIndex)
        {
            Cast = cast;
        }

        /// <summary>A person who could play the role in the activity (from the basic cast, no cast record yet) at the group position.</summary>
        public PossibleCast(ts_DataActivity activity, ts_DataRole role, ts_DataPerson person, int groupPosition)
        {
            Activity = activity;
            Role = role;
            Person = person;
            CastOrderIndex = groupPosition;
        }
    }
}
