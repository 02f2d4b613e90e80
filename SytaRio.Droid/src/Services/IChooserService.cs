/*
 * Asynchronously shows a titled set of button choices and yields an integer result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SytaRio.Droid.Services
{
  public interface IChooserService
  {
    Task<int> Show(string title, List<string> buttons, bool isCancel = true);
  }
}
