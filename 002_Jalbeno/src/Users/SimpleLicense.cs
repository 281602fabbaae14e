/*
 * License reduced to type and product, as WebUserDetailsDto.MapUser builds it.
 */
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Users;

public class SimpleLicense
{
	public JalbenoLicenseType LicenseType { get; set; }

	public JalbenoProduct Product { get; set; }
}
