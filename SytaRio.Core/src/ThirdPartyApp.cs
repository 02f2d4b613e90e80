/*
 * Third-party apps the code can refer to, with None as the zero default.
 */
namespace SytaRio.Core
{

	public enum ThirdPartyApp : int
	{
		None = 0,
		LandmarkDirections = 1
	}
}
