using System;
using Android.Content.Res;

namespace ALVETRA.Xamarin.Android.Views
{
    /// <summary>
    /// Holds a TypedArray and recycles it when disposed, so it can be read inside a using block.
    /// </summary>
    public class DisposableTypedArray : IDisposable
    {
        public DisposableTypedArray(TypedArray typedArray)
        {
            TypedArray = typedArray;
        }

        public TypedArray TypedArray { get; }

        public void Dispose()
        {
            TypedArray.Recycle();
        }
    }
}
