/*
 * Binds a native Objective-C class deriving from NSObject as a read-only C# interface. Each of its
 * nine properties reads one NSNumber through its exported selector, so acceleration and counter
 * values for the x, y and z axes stay boxed as NSNumber rather than a fixed numeric type.
 */
using ObjCRuntime;
using Foundation;

namespace Melvitix.Ios
{
	// @interface BLUAccelerometerData : NSObject
	[BaseType (typeof(NSObject))]
	interface BLUAccelerometerData
	{
		/// <summary>
		/// NullAllowed lets the getter return null when the native object holds no value, so
		/// callers must check each number before reading it.
		/// </summary>
		[NullAllowed, Export ("xAxisAcceleration")]
		NSNumber XAxisAcceleration { get; }

		[NullAllowed, Export ("xAxisNegitiveCounter")]
		NSNumber XAxisNegitiveCounter { get; }

		[NullAllowed, Export ("xAxisPositiveCounter")]
		NSNumber XAxisPositiveCounter { get; }

		[NullAllowed, Export ("yAxisAcceleration")]
		NSNumber YAxisAcceleration { get; }

		[NullAllowed, Export ("yAxisNegitiveCounter")]
		NSNumber YAxisNegitiveCounter { get; }

		[NullAllowed, Export ("yAxisPositiveCounter")]
		NSNumber YAxisPositiveCounter { get; }

		[NullAllowed, Export ("zAxisAcceleration")]
		NSNumber ZAxisAcceleration { get; }

		[NullAllowed, Export ("zAxisNegitiveCounter")]
		NSNumber ZAxisNegitiveCounter { get; }

		[NullAllowed, Export ("zAxisPositiveCounter")]
		NSNumber ZAxisPositiveCounter { get; }
	}
}
