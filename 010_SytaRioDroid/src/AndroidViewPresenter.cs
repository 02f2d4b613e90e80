using System.Collections.Generic;
using System.Reflection;
using MvvmCross.Platforms.Android.Presenters;

namespace SytaRio.Droid
{
    /// <summary>
    /// The app's presenter: shows the activities and fragments of the view assemblies Setup lists.
    /// </summary>
    public class AndroidViewPresenter : MvxAndroidViewPresenter
    {
        public AndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies) : base(androidViewAssemblies)
        {
        }
    }
}
