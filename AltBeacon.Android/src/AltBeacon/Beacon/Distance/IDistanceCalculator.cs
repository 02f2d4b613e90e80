/*
 * Binds the Java DistanceCalculator interface, whose one method maps a Java int and double to a
 * double.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace AltBeacon.Beacon.Distance
{
	[Register("org/altbeacon/beacon/distance/DistanceCalculator", "", "AltBeacon.Beacon.Distance.IDistanceCalculatorInvoker")]
	public interface IDistanceCalculator : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// Signature (ID)D: int p0 and double p1 in, double out.
		/// </summary>
		[Register("calculateDistance", "(ID)D", "GetCalculateDistance_IDHandler:AltBeacon.Beacon.Distance.IDistanceCalculatorInvoker, AltBeacon.Android")]
		double CalculateDistance(int p0, double p1);
	}
}
