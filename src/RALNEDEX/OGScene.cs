
namespace RALNEDEX {
	/// <summary>
	/// The build's scenes by their index in the build settings.
	/// </summary>
	public enum OGScene {
		PRELOADER = 1
	}
}
