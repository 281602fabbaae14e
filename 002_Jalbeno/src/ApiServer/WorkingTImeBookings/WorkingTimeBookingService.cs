/*
 * Reads, creates and deletes a person's working time bookings and lists booking types, all through
 * the one JalbenoContext passed to the constructor. Reads project straight into DTO records inside
 * the database query. Writes add or remove a single entity and save at once. Deletion first loads
 * the booking and checks that it belongs to the requesting person before removing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Api.Pagination;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.DataClasses;

namespace Jalbeno.ApiServer.WorkingTImeBookings
{
    public record WorkingTimeBookingTypeDto(int WorkingTimeBookingTypeId, string Name, BookingCategories BookingCategory, int TimeaccountId, string TimeaccountName);
    public record CreateWorkingTimeBookingDto(int PersonId, int WorkingTimeBookingTypeId, string Note, DateTime TimeStamp);

    public class WorkingTimeBookingService(JalbenoContext ctx)
    {
        private readonly JalbenoContext _ctx = ctx;

        public async Task<List<WorkingTimeBookingDto>> GetWorkingTimeBookingsAsync(int personId)
        {

            // Runs as one query, so the ordering and the filter are translated together. Rows come
            // back newest first even though OrderByDescending comes before Where, and only this
            // person's bookings with ImportStatus 0 are returned.
            var bookings =  await _ctx.WorkingTimeBookings
                .OrderByDescending(booking => booking.TimeStamp)
                .Where(booking => booking.PersonId == personId && booking.ImportStatus == 0) // show only valid bookings
                .Select(booking => new WorkingTimeBookingDto(
                    booking.WorkingTimeBookingId, 
                    new WorkingTimeBookingTypeDto(
                        booking.WorkingTimeBookingType.WorkingTimeBookingTypeId,
                        booking.WorkingTimeBookingType.Name,
                        booking.WorkingTimeBookingType.BookingCategory,
                        0,
                        ""
                    ),
                    booking.Note,
                    booking.TimeStamp
                ))
                .ToListAsync();

            return bookings;
        }

        public async Task CreateWorkingTimeBookingAsync(CreateWorkingTimeBookingDto dto)
        {
            var workingTimeBooking = new WorkingTimeBooking
            {
                PersonId = dto.PersonId,
                TimeStamp = dto.TimeStamp,
                WorkingTimeBookingTypeId = dto.WorkingTimeBookingTypeId,
                Note = dto.Note,
                Source = "Web",
            };

            _ctx.Add(workingTimeBooking);
            // Saves right away, so the booking is stored once the returned task completes.
            await _ctx.SaveChangesAsync();
        }

        public async Task<List<WorkingTimeBookingTypeDto>> GetWorkingTimeBookingTypesAsync()
        {
            return await _ctx.WorkingTimeBookingTypes
                .Select(type => new WorkingTimeBookingTypeDto(
                    type.WorkingTimeBookingTypeId,
                    type.Name,
                    type.BookingCategory,
                    0,
                    ""
                ))
                .ToListAsync();
            
        }

        /// <summary>
        /// The order of steps matters: the booking is loaded, its owner is compared with personId,
        /// and only then is it removed and saved. A mismatch throws ForbiddenException before
        /// anything is deleted.
        /// </summary>
        public async Task DeleteWorkingTimeBookingAsync(int workingTimeBookingId, int personId)
        {
            var workingTimeBooking = await GetWorkingTimeBookingAsync(workingTimeBookingId);
            
            if (personId != workingTimeBooking.PersonId)
            {
                throw new DataTypes.Exceptions.ForbiddenException("Not allowed to delete working time bookings for other persons", false);
            }


            _ctx.Remove(workingTimeBooking);
            await _ctx.SaveChangesAsync();
        }

        private async Task<WorkingTimeBooking> GetWorkingTimeBookingAsync(int workingTimeBookingId)
        {
            // FirstAsync throws InvalidOperationException when no booking has this id, so an
            // unknown id ends the delete before the ownership check.
            return await _ctx.WorkingTimeBookings.FirstAsync(booking => booking.WorkingTimeBookingId == workingTimeBookingId);
        }
    }
}
