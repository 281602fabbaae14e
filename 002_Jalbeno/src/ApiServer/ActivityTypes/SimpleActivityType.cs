/*
 * Pairs an activity type's id and name with its back and fore colours.
 */
using Jalbeno.Framework;

namespace Jalbeno.ApiServer.ActivityTypes;

public record SimpleActivityType(int ActivityTypeId, string Name, BackAndForeColor Colors);
