using SytaRio.Core.Common;

namespace SytaRio.Core.Helpers
{
	public static partial class ApiHelpers
	{
		/// <summary>
		/// Route number as shown to riders: the route name without leading zeros.
		/// </summary>
		public static string RouteNameToNumber(string routeName)
		{
			return routeName?.TrimStart('0');
		}

		/// <summary>
		/// Hex colour of a metro line named after its colour ("Red" gives "FF0000"); null for any
		/// other route.
		/// </summary>
		public static string RouteNameToColor(string routeName)
		{
			switch (routeName?.Trim().ToLowerInvariant())
			{
				case Constants.MetroColors.Red: return "FF0000";
				case Constants.MetroColors.Green: return "008000";
				case Constants.MetroColors.Blue: return "0000FF";
				case Constants.MetroColors.Yellow: return "FFFF00";
				case Constants.MetroColors.Silver: return "C0C0C0";
				case Constants.MetroColors.Orange: return "FFA500";
				default: return null;
			}
		}
	}
}
