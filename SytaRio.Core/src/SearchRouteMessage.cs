/*
 * Messenger message carrying a search result item, the action to apply to it and an optional
 * direction variant, which is null when the caller leaves it out.
 */
using MvvmCross.Plugin.Messenger;
using System;
using SytaRio.Core.Entities;
using SytaRio.Core.ViewModels;

namespace SytaRio.Core
{
    public class SearchRouteMessage : MvxMessage
    {
        public SearchResultItemViewModel Item { get; set; }
        public ActionType Action { get; set; }
        public DirectionVariantSimple? SelectedDirection { get; set; }

        public SearchRouteMessage(object sender, SearchResultItemViewModel item, ActionType actionType, DirectionVariantSimple? selectedDirection = null) : base(sender)
        {
            Item = item;
            Action = actionType;
            SelectedDirection = selectedDirection;
        }
    }
}
