/*
 * Tests ClientLogin.Login with a right and a wrong password, checking the session key, server
 * settings and rights a success fills in, and the result code and message a refusal leaves.
 */
using Jalnotec.Client;
using Xunit;

namespace Tests
{
    // Member login as loginForm.DoLogin runs it: ClientLogin against the login stand-in.
    public class LoginTests
    {
        [Fact]
        public void RightPasswordGivesSessionKeyServersAndRights()
        {
            ClientLogin login = new ClientLogin(Broker.LoginServerURI, "demo", "demo1234", "F021000");
            Assert.True(login.Login());
            // The session key from the login answer is expected to be 12 characters long.
            Assert.Equal(12, login.xmlUK.Length);
            // A successful login is expected to write the futures server port into the shared
            // global network settings.
            Assert.Equal(17401, DALREBEX.GALDELOR.GlobalVInfo.Network.TaiwanFutureServer_PORT);
            Assert.NotEqual(ClientLogin.SpecFuncRightLevel.LEVEL_NULL, login.SpecFunctionRight(ClientLogin.SpecFunctionNo.FlashOrder));
        }

        [Fact]
        public void WrongPasswordIsRefusedWithTheServersMessage()
        {
            ClientLogin login = new ClientLogin(Broker.LoginServerURI, "demo", "wrong", "F021000");
            Assert.False(login.Login());
            // A refused login leaves its result code, -1, in xmlResult.
            Assert.Equal("-1", login.xmlResult);
            Assert.NotEqual("", login.Message);
        }
    }
}
