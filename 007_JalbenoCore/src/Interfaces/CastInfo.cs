/*
 * Places a person in a role at an X/Y position. The constructor takes all four values, and the
 * annotations mark person and role as never null.
 */
using Jalbeno.Framework.Annotations;

using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Interfaces
{
    public class CastInfo
    {
        public CastInfo([NotNull] ts_DataPerson person, [NotNull] ts_DataRole role, int xpos, int ypos)
        {
            Role = role;
            Person = person;
            XPos = xpos;
            YPos = ypos;
        }

        [NotNull]
        public ts_DataRole Role { get; set; }

        [NotNull]
        public ts_DataPerson Person { get; set; }

        public int XPos { get; set; }

        public int YPos { get; set; }
    }
}
