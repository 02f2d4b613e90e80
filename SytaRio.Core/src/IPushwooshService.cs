using SytaRio.Core.Entities;

namespace SytaRio.Core
{
	/// <summary>
	/// Generic service interface for interfacing with pushwoosh for tagging and push notifications.
	/// </summary>
	public interface IPushwooshService
	{
		/// <summary>
		/// flag whether or not pushwoosh is enabled
		/// </summary>
		bool IsPushwooshEnabled { get; }

		/// <summary>
		/// Registers the for pushes.
		/// </summary>
		void RegisterForPushes();

		/// <summary>
		/// Sends the route tag.
		/// </summary>
		void SendRouteTag();
	}
}
