// Stand-in for AudioToolbox (.NET for iOS): system sounds. The device has no speaker or motor here:
// playing a sound finishes at once.
namespace AudioToolbox
{
    public class SystemSound : Foundation.NSObject
    {
        public static SystemSound Vibrate { get; } = new SystemSound();

        public Task PlaySystemSoundAsync() => Task.CompletedTask;
    }
}
