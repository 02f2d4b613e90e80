/*
 * Navigation parameter for a tip. From TipType it lazily derives the localized tip text, a tab
 * title and an image resource name, and caches each one on first read.
 */
using MvvmCross;
using System.Text.Json.Serialization;
using SytaRio.Core.Common;
using SytaRio.Core.Helpers;
using SytaRio.Core.Localization;

namespace SytaRio.Core
{
    public class TipParameter : CallbackParameter
    {
        private string _tip;
        public TipType TipType { get; set; }

        public string MainActionTitle { get; set; }

        /// <summary>
        /// Because of the cache, changing TipType after a read leaves values already read
        /// unchanged.
        /// </summary>
        public string Tip => _tip ??= TipType.GetStringValue();

        private string _tipTitle;
        public string TipTitle => _tipTitle ??= GetTipTitle(TipType);

        private string _tipImage;
        public string TipImage => _tipImage ??= GetTipImage(TipType);

        /// <summary>
        /// Only four tip types have a title. Any other type gives null, which ??= does not cache,
        /// so the switch runs again on every read.
        /// </summary>
        private static string GetTipTitle(TipType tipType) =>
                tipType switch
                {
                    TipType.HomeView => AppStrings.TabsViewExplore,
                    TipType.RecentStopsView => AppStrings.TabsViewRecent,
                    TipType.TicketView => AppStrings.TabsViewTickets,
                    TipType.SearchView => AppStrings.SearchViewTitle,
                    _ => null
                };

        /// <summary>
        /// The same four types map to image names, and any other type gives null.
        /// </summary>
        private static string GetTipImage(TipType tipType) =>
                    tipType switch
                    {
                        TipType.HomeView => "res:map",
                        TipType.RecentStopsView => "res:stop",
                        TipType.TicketView => "res:ticket",
                        TipType.SearchView => "res:magnifyingglass",
                        _ => null
                    };
    }
}
