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
		Route,

		/// <summary>
		/// A heading that groups the results below it.
		/// </summary>
		Group
	}
}
