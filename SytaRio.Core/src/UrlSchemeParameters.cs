/*
 * Parameter keys for a trip's start and destination coordinates and addresses, shared as constants
 * so every use spells them identically.
 */
namespace SytaRio.Core
{
	public static class UrlSchemeParameters
	{
		public const string StartLatitude = "start[latitude]";
		public const string StartLongitude = "start[longitude]";
		public const string StartAddress = "start[address]";
		public const string DestinationLatitude = "destination[latitude]";
		public const string DestinationLongitude = "destination[longitude]";
		public const string DestinationAddress = "destination[address]";
	}
}
