// Stand-in for ModernHttpClient, which no registry here serves: its native handler is the .NET
// handler of this machine's network stack.
namespace ModernHttpClient
{
    public class NativeMessageHandler : HttpClientHandler
    {
    }
}
