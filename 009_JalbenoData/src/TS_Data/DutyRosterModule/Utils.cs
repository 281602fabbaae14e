/*
 * Builds DutyRoster rows and writes shifts into their three fixed slots, each slot made of a start
 * time, an end time and a shift type. AddShift places a new shift in the first free slot, while
 * Update overwrites the slot named by the shift's DutyRosterShiftId. Both throw a plain Exception
 * when no slot fits.
 */
using Jalbeno.Data.Models;


namespace TS_Data.DutyRosterModule;

public static class Utils
{
    public static DutyRoster New(int contractId, DateOnly date, int dutyRosterTypeId)
    {
        // Only the creation and modification times are set, both to local time, and every shift
        // slot starts empty.
        var result = new DutyRoster()
        {
            ContractId = contractId,
            Date = date,
            DutyRosterTypeId = dutyRosterTypeId,
            Lc = DateTime.Now,
            Lm =  DateTime.Now,
        };
        return result;
    }

    public static void AddShift(DutyRoster dutyRoster, DutyRosterShiftDto shift)
    {
        // A slot is free only when both its start and its end are empty. E.g. with slot 1 filled
        // and slot 2 empty, the shift goes into slot 2; a slot with just one of the two times set
        // is skipped.
        if (!dutyRoster.StartTime1.HasValue && !dutyRoster.EndTime1.HasValue)
        {
            dutyRoster.StartTime1=shift.StartTime;
            dutyRoster.EndTime1 = shift.EndTime;
            dutyRoster.ShiftTypeId1 = shift.ShiftTypeId;
        } else if (!dutyRoster.StartTime2.HasValue && !dutyRoster.EndTime2.HasValue)
        {
            dutyRoster.StartTime2 = shift.StartTime;
            dutyRoster.EndTime2 = shift.EndTime;
            dutyRoster.ShiftTypeId2 = shift.ShiftTypeId;
        } else if (!dutyRoster.StartTime3.HasValue && !dutyRoster.EndTime3.HasValue)
        {
            dutyRoster.StartTime3 = shift.StartTime;
            dutyRoster.EndTime3 = shift.EndTime;
            dutyRoster.ShiftTypeId3 = shift.ShiftTypeId;
        }
        else
        {
            throw new  Exception("Currently only three shifts per day can be created.");
        }
    }
    public static void Update(DutyRoster dutyRoster, DutyRosterShiftDto shift)
    {
        switch (shift.DutyRosterShiftId)
        {
            case 1:
                // Whether the shift exists is judged by the start time alone, so a slot holding
                // only an end time is reported as not found.
                if (!dutyRoster.StartTime1.HasValue)
                    throw new Exception("Shift not found");

                dutyRoster.StartTime1 = shift.StartTime;
                dutyRoster.EndTime1 = shift.EndTime;
                dutyRoster.ShiftTypeId1 = shift.ShiftTypeId;
                break;
            case 2:
                if (!dutyRoster.StartTime2.HasValue)
                    throw new Exception("Shift not found");

                dutyRoster.StartTime2 = shift.StartTime;
                dutyRoster.EndTime2 = shift.EndTime;
                dutyRoster.ShiftTypeId2 = shift.ShiftTypeId;
                break;
            case 3:
                if (!dutyRoster.StartTime3.HasValue)
                    throw new Exception("Shift not found");


                dutyRoster.StartTime3 = shift.StartTime;
                dutyRoster.EndTime3 = shift.EndTime;
                dutyRoster.ShiftTypeId3 = shift.ShiftTypeId;
                break;
            // Any id outside 1 to 3, including 0, ends here.
            default:
                throw new  Exception("Not yet implemented");
        }
    }
}
