using System.Security.Claims;
using Jalbeno.Data.Identity;

namespace Jalbeno.Web;

public static class ClaimsPrincipalExtensions
{
	/// <summary>The signed-in user's id; null for a request without one.</summary>
	public static int? GetUserId(this ClaimsPrincipal principal) => principal.GetJalbenoUserId();
}
