using System.Collections.Generic;
using MvvmCross.ViewModels;

namespace SytaRio.Core.ViewModels
{
    /// <summary>
    /// The upcoming schedule of the selected stop, one row per hour, shown in Home's bottom panel.
    /// </summary>
    public class StopSchedulePanelViewModel : MvxNotifyPropertyChanged
    {
        private List<ScheduleRow> _table;

        public List<ScheduleRow> Table
        {
            get { return _table; }
            set { SetProperty(ref _table, value); }
        }
    }
}
