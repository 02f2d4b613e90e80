// Stand-in for Android.Nfc (Mono.Android): the device's NFC adapter is the one the host gives (none
// at first, as on a device without NFC). Reader mode keeps the activity and callback it was enabled
// for; a tag the host presents then goes to that callback.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Nfc
{
    [Flags]
    public enum NfcReaderFlags
    {
        NfcA = 0x1,
        NfcB = 0x2,
        NfcF = 0x4,
        NfcV = 0x8,
        SkipNdefCheck = 0x80,
    }

    public class Tag : Java.Lang.Object
    {
    }

    public class NfcAdapter : Java.Lang.Object
    {
        /// <summary>The adapter of the device, set by the host; null when the device has no NFC.</summary>
        public static NfcAdapter Default { get; set; }

        public static NfcAdapter GetDefaultAdapter(Context context) => Default;

        public bool IsEnabled { get; set; } = true;

        public Activity ReaderModeActivity { get; private set; }

        public IReaderCallback ReaderCallback { get; private set; }

        public NfcReaderFlags ReaderFlags { get; private set; }

        public interface IReaderCallback : IJavaObject
        {
            void OnTagDiscovered(Tag tag);
        }

        public void EnableReaderMode(Activity activity, IReaderCallback callback, NfcReaderFlags flags, Bundle extras)
        {
            ReaderModeActivity = activity;
            ReaderCallback = callback;
            ReaderFlags = flags;
        }

        public void DisableReaderMode(Activity activity)
        {
            if (ReaderModeActivity != activity)
                return;
            ReaderModeActivity = null;
            ReaderCallback = null;
        }

        /// <summary>A tag comes in range: in reader mode it goes to the reader callback.</summary>
        public void DiscoverTag(Tag tag) => ReaderCallback?.OnTagDiscovered(tag);
    }
}
