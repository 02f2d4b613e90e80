// ReSharper disable once CheckNamespace
namespace SytaRio.Core.ViewModels
{
	public enum SearchResultItemType
	{
		/// <summary>
		/// Place is the zero value, so an unset item type reads as Place.
		/// </summary>
		Place,
		Stop,
		Route
	}
}
