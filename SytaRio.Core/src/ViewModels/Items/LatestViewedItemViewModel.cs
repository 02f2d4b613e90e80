/*
 * Plain data for a route direction the user viewed recently: its names, its description and the
 * UTC time it was viewed.
 */
using System;

namespace SytaRio.Core.ViewModels.Items
{
    public class LatestViewedItemViewModel : BaseItemViewModel
    {
        public LatestViewedItemViewModel()
        {
        }


        public string RouteId { get; set; }

        public string DirectionId { get; set; }

        public DateTime DateUtc { get; set; }

        public string RouteName { get; set; }

        public string Cardinal { get; set; }

        public string Description { get; set; }
    }
}
