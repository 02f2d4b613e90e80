/*
 * Identifies an external app choice, where None means no app is selected.
 */
namespace SytaRio.Core.ViewModels.Items
{
	public enum ThirdPartyApp
	{
		None,
		LandmarkDirections
	}
}
