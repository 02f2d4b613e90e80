/*
 * Wraps API calls so failures become default results, and maps route arrival and full route data
 * into route view models whose directions point back to their parent route. ProcessApiRequest
 * resolves its logger and dialog service from the MvvmCross container at call time, so the
 * container must be set up first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using MvvmCross;
using ALVETRA.Xamarin.Core.Services.Interfaces;
using SytaRio.Core.Entities;
using SytaRio.Core.ViewModels.Items;

namespace SytaRio.Core.Helpers
{
	public static partial class ApiHelpers
	{
		/// <summary>
		/// Logs any exception and returns the default (null for classes) instead of rethrowing;
		/// callers must handle it. When handleExceptions is true the user also sees a connection error dialog.
		/// </summary>
		public async static Task<T> ProcessApiRequest<T>(Func<Task<T>> action, bool handleExceptions = false)
		{
			T result = default;
			bool exceptionHasBeenThrown = false;

			try
			{
				// Any exception from starting or awaiting the call is caught below.
				result = await action();
			}
			catch (Exception ex)
			{
				exceptionHasBeenThrown = true;
				// Errors go to a logger with the category "API".
				Mvx.IoCProvider.Resolve<ILoggerFactory>().CreateLogger("API").LogError(ex.ToString());
			}

			// The dialog is awaited before returning, so the caller resumes only after Show
			// completes. Without handleExceptions, a failure shows up only in the log.
			if (exceptionHasBeenThrown && handleExceptions)
			{
				var dialogService = Mvx.IoCProvider.Resolve<IDialogService>();
				await dialogService.Show("Please check your internet connection", "Error");
			}

			// On failure this is default(T), such as null for classes or 0 for int, which the
			// caller cannot tell apart from a real default result.
			return result;
		}

		public static RouteInfoItemViewModel ConvertRouteArrival(RouteArrival routeArrival)
		{
			// NameLong is emptied when it repeats Name, so "42" and "42" give "". HasAlerts is
			// copied here but not in ConvertFullRouteInfo.
			var route = new RouteInfoItemViewModel
			{
				Id = routeArrival.RouteId,
				Name = routeArrival.RouteName,
				NameLong = routeArrival.RouteNameLong == routeArrival.RouteName ? string.Empty : routeArrival.RouteNameLong,
				OrganizationId = routeArrival.OrgId,
				Directions = new List<DirectionInfoItemViewModel>(),
				HasAlerts = routeArrival.HasAlerts
			};

			// A null DirectionArrivals leaves an empty Directions list, and null entries are
			// skipped.
			if (routeArrival.DirectionArrivals != null)
			{
				foreach (var arrivals in routeArrival.DirectionArrivals)
				{
					if (arrivals == null)
						continue;

					// Title and Cardinal both take the cardinal text, and RouteReference links
					// each direction back to the route object returned.
					route.Directions.Add(new DirectionInfoItemViewModel
					{
						Id = arrivals.DirectionId,
						RouteId = routeArrival.RouteId,
						Title = arrivals.Cardinal,
						Arrivals = arrivals.Arrivals,
						RouteReference = route,
						Cardinal = arrivals.Cardinal
					});
				}
			}

			return route;
		}

		public static RouteInfoItemViewModel ConvertFullRouteInfo(FullRouteInfo routeInfo)
		{
			var route = new RouteInfoItemViewModel
			{
				Id = routeInfo.RouteId,
				Name = routeInfo.RouteName,
				NameLong = routeInfo.RouteNameLong == routeInfo.RouteName ? string.Empty : routeInfo.RouteNameLong,
				OrganizationId = routeInfo.OrgId,
				Directions = new List<DirectionInfoItemViewModel>()
			};

			// routeInfo.Directions must not be null, or foreach throws. A direction is skipped
			// when its variant list is null or empty.
			foreach (var direction in routeInfo.Directions)
			{
				var variation = direction.DirectionVariants != null ? direction.DirectionVariants.FirstOrDefault() : null;
				if (variation == null)
					continue;

				// Only the presence of a variant is checked here; the whole direction goes to the
				// DirectionInfoItemViewModel constructor. HasAlerts on the route stays at its
				// default.
				route.Directions.Add(new DirectionInfoItemViewModel(direction)
				{
					RouteId = routeInfo.RouteId,
					RouteReference = route,
					Arrivals = direction.Arrivals
				});
			}

			return route;
		}
	}
}
