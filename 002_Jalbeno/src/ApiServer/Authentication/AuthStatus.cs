/*
 * Carries whether a caller is logged in and under which username.
 */
namespace Jalbeno.ApiServer.Authentication;

public record AuthStatus(bool LoggedIn, string Username);
