// Stand-in for CoreBluetooth (.NET for iOS): the Bluetooth central's states. No radio is here.
namespace CoreBluetooth
{
    public enum CBManagerState : long
    {
        Unknown = 0,
        Resetting,
        Unsupported,
        Unauthorized,
        PoweredOff,
        PoweredOn,
    }
}
