/*
 * Declares an empty static class that has no members.
 */
namespace Absents.CommandHandlers;

public static class GetConfiguration {
}
