using Xunit;

namespace Tests
{
    // Tests that set the program's static state (ClientLogin.CurrentClientLogin, AppSets, GlobalVInfo,
    // FutureMarkets ...) run one after another.
    [CollectionDefinition("Session")]
    public class SessionCollection { }
}
