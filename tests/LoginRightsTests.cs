using Jalnotec.Client;
using Xunit;

namespace Tests
{
    // The rights list (SPECFUNCLIST) of the login answer, which the menus and order boxes ask through
    // SpecFunctionRight: each listed function at its level, an unlisted one at none. (RESULT -8 is
    // covered through loginForm in RobotLoginTests.)
    public class LoginRightsTests
    {
        [Fact]
        public void RightsListGivesEachFunctionItsLevelAndNoneForTheRest()
        {
            ClientLogin trader = new ClientLogin(Broker.LoginServerURI, "trader", "trade5678", "F021000");
            Assert.True(trader.Login());
            Assert.Equal(ClientLogin.SpecFuncRightLevel.LEVEL1, trader.SpecFunctionRight(ClientLogin.SpecFunctionNo.RM_TISC001));
            Assert.Equal(ClientLogin.SpecFuncRightLevel.LEVEL_NULL, trader.SpecFunctionRight(ClientLogin.SpecFunctionNo.SpecQuote));
        }
    }
}
