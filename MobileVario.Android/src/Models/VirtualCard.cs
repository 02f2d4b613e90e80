using Object = Java.Lang.Object;

namespace MobileVario.Android.Models;

public sealed partial class VirtualCard
{
}
