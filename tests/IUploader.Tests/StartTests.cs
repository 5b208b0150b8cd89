/*
 * Checks start-up through Ui.Start, each test in its own WorkFolder. The caution MessageForm must
 * be dismissed before anything reaches the log. The controller's exit code then decides whether
 * the update window opens or the application ends. The OS number decides whether firewall rules
 * are added and the DHCP server is started.
 */
using System.Linq;
using System.Threading;
using Xunit;

namespace IUploader.Tests
{
    public class StartTests
    {
        [Fact]
        public void CautionComesFirstThenControllerExitZeroOpensMain()
        {
            using (var work = new WorkFolder(controllerExit: 0))
            {
                work.List();
                var start = Ui.Start();
                var caution = Ui.Until(() => Ui.Open<MessageForm>());
                // The one-second pause gives any early call time to reach the log, so an empty log
                // shows that nothing has run while the caution is open.
                Thread.Sleep(1000);
                Assert.Empty(work.StubLines());
                Assert.Null(Ui.Open<Main>());
                Ui.PressButton(caution);
                Ui.Until(() => Ui.Open<Main>());
                Assert.Equal("WSGetOSPGNumber 28", work.StubLines().First());
                Ui.CloseAll(start);
            }
        }

        [Fact]
        public void ControllerExitOtherThanZeroEndsTheApplication()
        {
            using (var work = new WorkFolder(controllerExit: 1))
            {
                work.List();
                var start = Ui.Start();
                Ui.PressButton(Ui.Until(() => Ui.Open<MessageForm>()));
                Assert.True(start.WaitOne(30000));
                Assert.Null(Ui.Open<Main>());
            }
        }

        /// <summary>
        /// Two OS numbers expect 80 distinct firewall rules and a started DHCP server, while other
        /// numbers and null expect none. Controller exit 1 ends the application, so the test can
        /// wait for its end.
        /// </summary>
        [Theory]
        [InlineData("1950121", 80)]
        [InlineData("OS1451450-02", 80)]
        [InlineData("1234567", 0)]
        [InlineData(null, 0)]
        public void OsNumberDecidesFirewallRulesAndDhcpServer(string osNumber, int rules)
        {
            using (var work = new WorkFolder(osNumber, controllerExit: 1))
            {
                var start = Ui.Start();
                Ui.PressButton(Ui.Until(() => Ui.Open<MessageForm>()));
                Assert.True(start.WaitOne(30000));
                if (rules > 0)
                {
                    Ui.Until(() => work.StubLines().Contains("sDHCPServer started") && work.StubLines().Count(l => l.Contains(" add rule ")) == rules);
                }
                Thread.Sleep(1000);
                var adds = work.StubLines().Where(l => l.StartsWith("netsh advfirewall firewall add rule name=")).ToList();
                // Index 5 of an add line split on spaces is its name= field, so this counts
                // distinct rule names.
                Assert.Equal(rules, adds.Select(l => l.Split(' ')[5]).Distinct().Count());
                Assert.Equal(rules > 0, adds.Any(l => l.StartsWith("netsh advfirewall firewall add rule name=IUploaderE(UDP-In) dir=in action=allow")));
                Assert.Equal(rules > 0, work.StubLines().Contains("sDHCPServer started"));
            }
        }
    }
}
