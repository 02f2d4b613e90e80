/*
 * Holds the display data for one trip step in a list: its time, stop, leg, start or end role and a
 * description.
 */
using System;
using MvvmCross.Base;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using SytaRio.Core.Helpers;
using SytaRio.Core.Services;
using SytaRio.Core.Entities;

namespace SytaRio.Core.ViewModels.Items
{
    /// <summary>
    /// View model of trip step list item
    /// </summary>
    public class TripStepItemViewModel : BaseItemViewModel
    {
        #region  Constructors

        public TripStepItemViewModel()
        {
        }

        #endregion

        #region  Properties

        public DateTime Date { get; set; }
        public string StopName { get; set; }
        public LegItemViewModel Leg { get; set; }
        /// <summary>
        /// The start and final flags are plain values set by whoever builds the item, and nothing
        /// here stops both from being true.
        /// </summary>
        public bool IsStartDestination { get; set; }
        public bool IsFinalDestination { get; set; }
        public string Description { get; set; }

        #endregion
    }
}
