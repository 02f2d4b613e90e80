/*
 * Builds analytics events on top of one abstract LogEvent(name, dictionary) that subclasses
 * implement. Each other method assembles a string dictionary of parameters and forwards it there.
 * The helpers cover a single key/value event, beacon sightings, menu item clicks, and fare user
 * token outcomes, where success and failure are sent under different event names.
 */
using System.Collections.Generic;
using SytaRio.Core.Services.Contracts;

namespace SytaRio.Core.Services;

public abstract class BaseFirebaseService : IFirebaseService
{
    public abstract void LogEvent(string name, Dictionary<string, string> parameters = default);
    
    /// <summary>
    /// A null or empty key drops the event entirely. A null value is still sent under a valid key.
    /// </summary>
    public void LogEvent(string name, string key, string value = default) 
    {
        if (string.IsNullOrEmpty(key))
        {
            return;
        }
        
        LogEvent(name, new Dictionary<string, string>()
        {
            { key, value },
        });
    }
    
    public void TrackBeacon(string sBeaconId, string trackingMode) 
    {
        LogEvent("beacon_found", new Dictionary<string, string>() {
            { "beacon_id", sBeaconId },
            { "beacon_tracking_mode", trackingMode }
        });
    }
    
    public void TrackMenuItemClick(string menuItemName, string menuItemValue) 
    {
        LogEvent("menu_item_click", new Dictionary<string, string>() {
            { "menu_item_value", menuItemValue },
            { "menu_item_name", menuItemName }
        });
    }

    public void TrackFareUserToken(bool isSuccessful, string authMethod, string error = null)
    {
        const int maxErrorLength = 99; // Firebase Analytics max length for each parameter value

        // The event name depends on the outcome. For example, isSuccessful false sends
        // "fare_user_token_failed" with the same auth_method parameter.
        var (eventName, logParameters) = ( 
            isSuccessful ? "fare_user_token" : "fare_user_token_failed" ,
            new Dictionary<string, string>
            {
                { "auth_method", authMethod }
            }
        );

        // A null or whitespace-only error adds no "error" parameter.
        if (!string.IsNullOrWhiteSpace(error))
        {
            // Long errors are cut to their first 99 characters. For example, a 150-character
            // message is sent as characters 0 to 98.
            var errorText = error.Length > maxErrorLength ? error.Substring(0, maxErrorLength) : error ;
            logParameters.Add("error", errorText);
        }

        LogEvent(eventName, logParameters);
    }
}
