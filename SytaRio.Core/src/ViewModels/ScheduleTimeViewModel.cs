/*
 * Bindable schedule entry that holds a time and a selection flag; SetProperty raises change
 * notifications so bound views update.
 */
using System;
using MvvmCross.ViewModels;

namespace SytaRio.Core.ViewModels
{
	public class ScheduleTimeViewModel : MvxNotifyPropertyChanged
	{
		#region private vars

		private bool _isSelected;
		private DateTime _time;

		#endregion

		#region properties

		public bool IsSelected
		{
			get { return _isSelected; }
			// SetProperty sends no notification when the new value equals the stored one.
			set { SetProperty(ref _isSelected, value); }
		}

		public DateTime Time
		{
			get { return _time; }
			set { SetProperty(ref _time, value); }
		}

		#endregion
	}
}
