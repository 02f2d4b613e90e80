using ALVETRA.Xamarin.Core;
using static SytaRio.Core.Common.Constants;
using System;
using System.Threading.Tasks;

namespace SytaRio.Core.ViewModels
{
    /// <summary>
    /// Represents the view model for the web browser, managing the display of a specified web page and its associated
    /// title.
    /// </summary>
    /// <remarks>Use this view model to control the content and title displayed in a web browser view.
    /// Setting the Url property updates the page shown, while the Title property determines the label associated with
    /// the browser. This class is typically used within applications that support embedded web content.</remarks>
    public class WebBrowserViewModel : BaseViewModel
    {
        /// <summary>
        /// These are plain auto-properties without change notification, so they should be set
        /// before the view binds, as Initialize does.
        /// </summary>
        public string Title { get; set; }
        public string Url { get; set; }

        /// <summary>
        /// Determines whether the specified URL represents an external link or contains an action indicator intended
        /// for external handling.
        /// </summary>
        /// <remarks>Supported actions include telephone calls, SMS messages, and email via 'tel:',
        /// 'sms:', and 'mailto:' prefixes. The method also checks for a 'target=external' parameter to identify
        /// explicitly external links.</remarks>
        /// <param name="url">The URL to evaluate for external link or action semantics. Cannot be null.</param>
        /// <returns>true if the URL uses an external action prefix ('tel:', 'sms:', or 'mailto:') or includes the
        /// 'target=external' parameter; otherwise, false.</returns>
        public bool IsExternalLinkOrAction(string url)
        {
            // This matches the text anywhere in the URL, including inside the path or another
            // parameter's value, and the check is case-sensitive. A null url throws.
            bool isExternalTarget = url.Contains("target=external");
            // Scheme prefixes are case-sensitive, so "TEL:" or "Mailto:" are not treated as
            // external.
            bool isExternalLinkOrAction = url.StartsWith("tel:") || url.StartsWith("sms:") || url.StartsWith("mailto:");
            return isExternalLinkOrAction || isExternalTarget;
        }

        #region async
        public override async Task Initialize()
        {
            await base.Initialize();

            Parameter viewParams = GetParameter<Parameter>();
            // A missing title falls back to the brand company name; Url is left null when none is
            // passed.
            Title = viewParams.Title ?? AppBrand.CompanyName;
            Url = viewParams.Url;
        }
        #endregion

        /// <summary>
        /// Represents parameters that specify the title and URL for navigation or display purposes.
        /// </summary>
        /// <remarks>Use this class to encapsulate navigation data, such as when passing information to
        /// a view or handling deep links. Both properties can be set independently, allowing flexible configuration
        /// depending on the scenario.</remarks>
        public class Parameter
        {
            /// <summary>
            /// Gets or sets the title associated with this instance.
            /// </summary>
            public string Title { get; set; }
            /// <summary>
            /// Gets or sets the uniform resource locator (URL) associated with this object.
            /// </summary>
            public string Url { get; set; }
        }
    }
}
