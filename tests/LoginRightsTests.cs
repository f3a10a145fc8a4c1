using Jalnotec.Client;
using Xunit;

namespace Tests
{
    // What loginForm.DoLogin decides from the login answer: the rights list (SPECFUNCLIST) that the
    // menus and order boxes ask through SpecFunctionRight, and RESULT -8 (change the password first).
    public class LoginRightsTests
    {
        [Fact]
        public void RightsListGivesEachFunctionItsLevelAndNoneForTheRest()
        {
            ClientLogin trader = new ClientLogin(Broker.LoginServerURI, "trader", "trade5678", "F021000");
            Assert.True(trader.Login());
            Assert.Equal(ClientLogin.SpecFuncRightLevel.LEVEL1, trader.SpecFunctionRight(ClientLogin.SpecFunctionNo.RM_TISC001));
            Assert.Equal(ClientLogin.SpecFuncRightLevel.LEVEL_NULL, trader.SpecFunctionRight(ClientLogin.SpecFunctionNo.SpeedyVIP));

            ClientLogin demo = new ClientLogin(Broker.LoginServerURI, "demo", "demo1234", "F021000");
            Assert.True(demo.Login());
            Assert.Equal(ClientLogin.SpecFuncRightLevel.LEVEL_NULL, demo.SpecFunctionRight(ClientLogin.SpecFunctionNo.RM_TISC001));
        }

        [Fact]
        public void AccountThatMustChangeItsPasswordGetsMinusEight()
        {
            ClientLogin login = new ClientLogin(Broker.LoginServerURI, "newbie", "first0000", "F021000");
            Assert.False(login.Login());
            Assert.Equal(-8, int.Parse(login.xmlResult));
        }
    }
}
