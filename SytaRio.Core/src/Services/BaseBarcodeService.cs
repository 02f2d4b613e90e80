/*
 * Base for barcode services. It pulls a logger, the login service and the settings service from
 * the MvvmCross IoC container when it is constructed, and leaves card lookup and retrieval to
 * subclasses. CacheVirtualCards chains these steps: it stops unless the user is authenticated and
 * a token refresh succeeds, then calls HasVirtualCard and fetches the card only on a definite
 * true. GetDeviceId creates one identifier per installation on first use and persists it.
 */
using System;
using MvvmCross;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Microsoft.Extensions.Logging;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using SytaRio.Core.Localization;
using SytaRio.Core.ViewModels.Generic;

namespace SytaRio.Core.Services;

public abstract class BaseBarcodeService : IBarcodeService
{
        #region Constants

        protected const string _alertTitle = "Non-Production Alert";
        
        #endregion

        #region Fields

        /// <summary>
        /// These fields are resolved in field initializers, so the container must have all three
        /// services registered before any subclass is constructed.
        /// </summary>
        protected readonly ILogger _logger = Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger(typeof(BaseBarcodeService));
        protected readonly ILoginService _loginService = Mvx.IoCProvider.Resolve<ILoginService>();
        protected readonly ISettingsService<AppSettings> _settingsService = Mvx.IoCProvider.Resolve<ISettingsService<AppSettings>>();
        
        #endregion

        #region Methods
        public abstract Task<bool?> HasVirtualCard();
        
        /// <summary>
        /// The tuple pairs the barcode object with a refresh interval. CacheVirtualCards passes
        /// false for the flag.
        /// </summary>
        public abstract Task<Tuple<object /* Barcode */, TimeSpan /* Refresh Time */>> GetVirtualCard(bool transferOrCreate);
        
        protected string GetDeviceId()
        {
            // On the first call the stored id is empty, so a new GUID is generated and saved.
            // Every later call returns that same saved value.
            if (string.IsNullOrEmpty(_settingsService.Settings.InstallationId))
            {
                _settingsService.Settings.InstallationId = Guid.NewGuid().ToString();
                _settingsService.Save();
            }
            
            return _settingsService.Settings.InstallationId;
        }
        
        public virtual async Task CacheVirtualCards()
        {
            if (!_loginService.IsAuthenticated)
            {
                return;
            }
            
            // The refresh is requested with false and tagged with this method's name. If it does
            // not succeed, no card request is made.
            if (!LoginService.IsRefreshSuccessful(await _loginService.RefreshTokensIfNeeded(false, nameof(CacheVirtualCards))))
            {
                return;
            }
            
            var hasVirtualCard = await HasVirtualCard();
            
            // The nullable result means both null and false skip the fetch. The returned tuple is
            // not used here.
            if (hasVirtualCard == true)
            {
                await GetVirtualCard(false);
            }
        }
        
        #endregion
    }
