/*
 * Gives the authentication scheme name, the string Cookies, as one constant.
 */
namespace Jalbeno.ApiServer.Authentication;

public static class AuthenticationDefaults
{
    public const string AuthenticationScheme = "Cookies";
}
