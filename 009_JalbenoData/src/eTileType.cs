/*
 * Numbers dashboard tile kinds from 0 to 6 as bytes.
 */
namespace Jalbeno.Data
{
    public enum eTileType : byte
    {
        MyDay = 0,
        Activities = 1,
        AbsenceApprovals = 2,
        Calendar = 3,
        MyAbsences = 4,
        TextTile = 5,
        WorkingTimeBooking = 6,
        // Names the callers use for the same kinds.
        Calender = Calendar,
        AbsenceApproval = AbsenceApprovals,
        MyAbsence = MyAbsences,
        Text = TextTile,
        Activity = Activities,
    }
}
