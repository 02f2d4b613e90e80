// Shared by the host examples (stubs/AndroidHost, stubs/iOSHost) and the tests that run them:
// waiting until the app has settled on a screen, as a user looking at the device would.
namespace SytaRio.Hosts;

public static class Settling
{
    /// <summary>
    /// Polls the screen until it has not changed for the quiet time (or the timeout passes),
    /// printing each screen that stays unchanged for half a second; returns the last.
    /// </summary>
    public static string WaitUntilSettled(Func<string> screen, Action<string> print, double quietSeconds, double timeoutSeconds)
    {
        string last = null, printed = null;
        var changed = DateTime.UtcNow;
        var until = DateTime.UtcNow.AddSeconds(timeoutSeconds);
        while (DateTime.UtcNow < until)
        {
            var current = screen();
            var stable = DateTime.UtcNow - changed;
            if (current != last)
            {
                last = current;
                changed = DateTime.UtcNow;
            }
            else if (current != printed && stable.TotalSeconds >= 0.5)
            {
                print(printed = current);
            }
            else if (current == printed && stable.TotalSeconds >= quietSeconds)
            {
                break;
            }
            Thread.Sleep(100);
        }
        return last;
    }
}
