/*
 * Lets a view model be switched on by Activate and off by Deactivate.
 */
namespace SytaRio.Core.ViewModels
{
	public interface IActiveViewModel
	{
		void Activate();

		void Deactivate();
	}
}
