/*
 * Gives activity fields their own type, adding nothing to ProductionFieldDto.
 */
using Jalbeno.ApiServer.Productions;

namespace Jalbeno.ApiServer.Activities;

public class ActivityFieldDto : ProductionFieldDto
{
}
