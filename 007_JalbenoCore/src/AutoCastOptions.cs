/*
 * Defines four auto-cast modes; the activity check methods default to AutoCastChanges.
 */
namespace Jalbeno.Core {
	public enum AutoCastOptions {
		AutoCastChanges,
		ForceAutoCast,
		ForceAutoCastWithReplace,
		NoAutoCast
	}
}
