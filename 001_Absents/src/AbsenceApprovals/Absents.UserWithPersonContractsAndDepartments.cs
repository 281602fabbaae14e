/*
 * Declares AsyncQueries as an internal static class that holds no members.
 */
namespace AbsenceApprovals {
internal static class AsyncQueries {
}
}
