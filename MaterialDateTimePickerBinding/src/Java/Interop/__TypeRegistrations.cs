using System;
using Android.Runtime;

namespace Java.Interop {
	// This class registers types in this assembly/java archive.
	// This class is not intended to be used outside Xamarin.Android's internals.
	internal class __TypeRegistrations {
		
		public __TypeRegistrations ()
		{
		}
		
		public static void RegisterPackages ()
		{
			// Both arrays are empty, so this assembly adds no package mappings.
			TypeManager.RegisterPackages (
					new string[]{},
					new Converter<string, Type>[]{});
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			var type = TypeManager.LookupTypeMapping (mappings, javaType);
			// A missing mapping gives null, not an exception.
			if (type == null)
				return null;
			return Type.GetType (type);
		}
	}
}
