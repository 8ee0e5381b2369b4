/*
 * Tests of what the three diagnostic windows share: the RSSI read with its three band LEDs, and
 * the network configuration dialog of the WF-2042 window. Each test seeds a Module with register
 * values and opens the window through Ui. It then drives the controls by reflection and checks
 * both what the window shows and the request lines the module printed.
 */
using System.Linq;
using System.Windows.Forms;
using WF2KUtility;
using Xunit;

public class CommonTests
{
    [Theory]
    [InlineData(typeof(formDiagnostic_2026))]
    [InlineData(typeof(formDiagnostic_2042))]
    [InlineData(typeof(formDiagnostic_2051))]
    public void RssiGetShowsTheValueAndItsBand(System.Type window)
    {
        using (Module module = new Module("hr:0xF6=50"))
        {
            // Open<T> is generic and the theory only has a Type at run time, so the method is
            // built with MakeGenericMethod. Invoke does not fill optional parameters, so "Connect"
            // and 15000 are passed explicitly.
            Form form = (Form)typeof(Ui).GetMethod("Open").MakeGenericMethod(window).Invoke(null, new object[] { "Connect", 15000 });

            Ui.Field<Button>(form, "btnGetRSSI").PerformClick();
            Assert.Equal("50", Ui.Field<TextBox>(form, "txtRSSI").Text);
            PictureBox[] leds = Ui.Field<PictureBox[]>(form, "RSSI");
            // With holding register 0xF6 at 50, the bands read black, yellow, red. Ui.Led reads
            // the pixel at (8,8): black when R and G are 0, yellow when both are 255, red when
            // only R is 255, otherwise green.
            Assert.Equal(new[] { "black", "yellow", "red" }, new[] { Ui.Led(leds[0]), Ui.Led(leds[1]), Ui.Led(leds[2]) });
            Assert.True(module.Received("unit=1 fc=3 addr=0x00F6 count=1"));
        }
    }

    [Fact]
    public void NetworkConfigurationSetsTheNetIdWhilePollingPauses()
    {
        using (Module module = new Module("co:4=1"))
        {
            formDiagnostic_2042 form = Ui.Open<formDiagnostic_2042>();
            // The dialog is opened only once the first read-coils request has been seen, so
            // polling is known to be running when it should pause.
            Ui.Until(() => module.Received("unit=1 fc=1"), "polling");
            string shownIp = null;
            string shownId = null;
            int linesWhileOpen = -1;

            // This must be registered before the click, because PerformClick stays inside the
            // dialog's modal loop until OK closes it; the 50 ms timer callback acts from within
            // that loop.
            Ui.WhenShown<NetworkConfig>(dialog =>
            {
                shownIp = Ui.Field<TextBox>(dialog, "txtIPAddress").Text;
                shownId = Ui.Field<ComboBox>(dialog, "cbxNetID").Text;
                // Lines counted across 500 ms with the dialog open; the test expects none, so
                // polling is stopped while the dialog is up.
                int before = module.Lines.Length;
                Ui.Wait(500);
                linesWhileOpen = module.Lines.Length - before;
                Ui.Field<ComboBox>(dialog, "cbxNetID").SelectedIndex = 1;
                Ui.Field<Button>(dialog, "btnOK").PerformClick();
            });
            Ui.Field<Button>(form, "btnConfig").PerformClick();

            Assert.Equal("127.0.0.1", shownIp);
            Assert.Equal("1", shownId);
            Assert.Equal(0, linesWhileOpen);
            // Net id index 1 makes the window poll unit id 2, and the module still answers it from
            // the same coils, so DO 4 turns red again.
            Ui.Until(() => module.Received("unit=2 fc=1 addr=0x0000 count=16"), "polling of station 2");
            Ui.Until(() => Ui.Led(form.DO[4]) == "red", "DO 4 red");
        }
    }
}
