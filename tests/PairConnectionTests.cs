/*
 * Exercises the PairConnection dialog, opened from formDiagnostic_2042's btnPCConfig button,
 * against the Modbus slave that Module holds. Each test registers a handler with Ui.WhenShown
 * before clicking the button. That handler reads or writes the register block, stores what it sees
 * in captured locals and closes the dialog. The assertions run only after the click returns.
 * Ui.AnswerMessageBoxes collects each message box text in order, so the read and write results can
 * be checked as text.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using WF2KUtility;
using Xunit;

public class PairConnectionTests
{
    // The block at 0xD3: enable, scan time, -, timeout, -, remote Net ID, port, -, DO base,
    // DI base, I/O count, then the remote IP's four octets, first octet first.
    private static readonly string[] Block = { "hr:0xD3=1", "hr:0xD4=1000", "hr:0xD6=15000", "hr:0xD8=5",
        "hr:0xDB=2", "hr:0xDC=3", "hr:0xDD=8", "hr:0xDE=10", "hr:0xDF=0", "hr:0xE0=0", "hr:0xE1=7" };

    [Fact]
    public void PairConnectionReadsAndWritesTheBlockOverWiFi()
    {
        using (Module module = new Module(Block))
        {
            formDiagnostic_2042 form = Ui.Open<formDiagnostic_2042>();
            List<string> boxes = Ui.AnswerMessageBoxes();
            // Left null so that the assertion fails if the handler never ran.
            string[] shown = null;
            string pasted = null;
            // Created outside the handler so that its Handled flag can still be checked after the
            // dialog has closed.
            KeyPressEventArgs letter = new KeyPressEventArgs('x');

            Ui.WhenShown<PairConnection>(dialog =>
            {
                // Reading first fills every box from the registers and raises "Download Parameter
                // OK".
                Ui.Field<Button>(dialog, "btRpar").PerformClick();
                // The checkbox is taken by its Checked state and every other control by its Text.
                // tbIP3 down to tbIP0 line up with registers 0xDE to 0xE1.
                shown = new[] { "chbxIOPC", "UpDownScanT", "UpDownCommTO", "cbxNetID", "UpDownDO_BA", "UpDownDI_BA",
                    "UpDownScanIOCount", "tbIP3", "tbIP2", "tbIP1", "tbIP0" }
                    .Select(name => name == "chbxIOPC" ? Ui.Field<CheckBox>(dialog, name).Checked.ToString() : Ui.Field<Control>(dialog, name).Text)
                    .ToArray();

                // The IP boxes take digits only and clamp to 255; pasted text that is no number
                // becomes 0.
                TextBox ip0 = Ui.Field<TextBox>(dialog, "tbIP0");
                Ui.Raise(ip0, "OnKeyPress", letter);
                ip0.Text = "1.2";
                // The Ctrl+V key-up runs the paste check, so "1.2" is replaced by "0".
                Ui.Raise(ip0, "OnKeyUp", new KeyEventArgs(Keys.Control | Keys.V));
                pasted = ip0.Text;
                ip0.Text = "300";
                // A digit key-up runs the clamp, so "300" becomes 255, and the write below stores
                // that in 0xE1.
                Ui.Raise(ip0, "OnKeyUp", new KeyEventArgs(Keys.D0));
                Ui.Field<NumericUpDown>(dialog, "UpDownScanT").Value = 2000;
                // Writes the boxes back and raises "Upload Parameter OK".
                Ui.Field<Button>(dialog, "btWpar").PerformClick();
                dialog.Close();
            });
            Ui.Field<Button>(form, "btnPCConfig").PerformClick();

            // The timeout register's 15000 ms shows as 15 s.
            Assert.Equal(new[] { "True", "1000", "15", "5", "2", "3", "8", "10", "0", "0", "7" }, shown);
            Assert.True(letter.Handled);
            Assert.Equal("0", pasted);
            Assert.Equal(new[] { "Download Parameter OK", "Upload Parameter OK" }, boxes);
            // 0xD4 carries the 2000 set above and 0xE1 the clamped 255. 0xD9, which Block never
            // sets, comes back as 502. The gaps at 0xD5, 0xD7 and 0xDA are written as 0.
            Assert.Equal(new ushort[] { 1, 2000, 0, 15000, 0, 5, 502, 0, 2, 3, 8, 10, 0, 0, 255 },
                module.Slave.HoldingRegisters.Skip(0xD3).Take(15));
            // The write also stores this value in the single register 0xFF.
            Assert.Equal(0x5049, module.Slave.HoldingRegisters[0xFF]);

            // A scan time under 500 ms, a timeout under 10 s and an I/O count of 0 show as the
            // boxes' minimums when read, and the dialog opens again with what was read.
            module.Slave.Set("hr:0xD4=100");
            module.Slave.Set("hr:0xD6=5000");
            module.Slave.Set("hr:0xDD=0");
            string[] limited = { "UpDownScanT", "UpDownCommTO", "UpDownScanIOCount" };
            string[] read = null;
            string[] reopened = null;
            Ui.WhenShown<PairConnection>(dialog =>
            {
                Ui.Field<Button>(dialog, "btRpar").PerformClick();
                read = limited.Select(name => Ui.Field<Control>(dialog, name).Text).ToArray();
                dialog.Close();
            });
            // This open reads the out-of-range values.
            Ui.Field<Button>(form, "btnPCConfig").PerformClick();
            Ui.WhenShown<PairConnection>(dialog =>
            {
                reopened = limited.Select(name => Ui.Field<Control>(dialog, name).Text).ToArray();
                dialog.Close();
            });
            // This second open does not read, so it shows whatever the dialog kept.
            Ui.Field<Button>(form, "btnPCConfig").PerformClick();

            Assert.Equal("Download Parameter OK", boxes.Last());
            // 100 ms rises to 500, 5000 ms to 10 s, and a count of 0 to 1.
            Assert.Equal(new[] { "500", "10", "1" }, read);
            // Scan time and timeout keep their minimums, while the I/O count box shows 16.
            Assert.Equal(new[] { "500", "10", "16" }, reopened);
        }
    }

    [Fact]
    public void PairConnectionReadsAndWritesTheBlockOverRs232()
    {
        // COM1 is a socat pseudo-terminal whose other end is the stand-in's RTU port.
        string line = Path.Combine(Path.GetTempPath(), "ttyWF" + Process.GetCurrentProcess().Id);
        // The temp path is made unique by the process id.
        using (Module module = new Module(Block))
        {
            // socat gives up at once if the RTU port does not listen yet.
            module.Slave.StartRtu(new IPEndPoint(IPAddress.Loopback, 15020));
            // The link gives the serial side a path that the port settings can name.
            Process socat = Process.Start("socat", "pty,raw,echo=0,link=" + line + " tcp:127.0.0.1:15020");
            System.Environment.SetEnvironmentVariable("COM1", line);
            formDiagnostic_2042 form = Ui.Open<formDiagnostic_2042>();
            // socat creates the link after it starts, so the test waits for the file to exist.
            Ui.Until(() => File.Exists(line), "the serial line");
            List<string> boxes = Ui.AnswerMessageBoxes();
            string[] shown = null;

            Ui.WhenShown<PairConnection>(dialog =>
            {
                // Index 1 is the RS-232 interface, the same one the fallback test waits for.
                Ui.Field<ComboBox>(dialog, "cbxInterface").SelectedIndex = 1;
                Ui.Field<Button>(dialog, "btRpar").PerformClick();
                shown = new[] { "UpDownScanT", "UpDownCommTO", "cbxNetID", "UpDownScanIOCount", "tbIP3", "tbIP0" }
                    .Select(name => Ui.Field<Control>(dialog, name).Text).ToArray();
                // tbIP2 holds the second octet, so the write puts 168 into 0xDF.
                Ui.Field<TextBox>(dialog, "tbIP2").Text = "168";
                Ui.Field<Button>(dialog, "btWpar").PerformClick();
                dialog.Close();
            });
            Ui.Field<Button>(form, "btnPCConfig").PerformClick();
            // socat is killed only after the click returns, since the dialog needs the line until
            // it closes.
            socat.Kill();

            Assert.Equal(new[] { "1000", "15", "5", "8", "10", "7" }, shown);
            Assert.Equal(new[] { "Download Parameter OK", "Upload Parameter OK" }, boxes);
            Assert.True(module.Received("RTU unit=1 fc=3 addr=0x00D3 count=15"));
            Assert.True(module.Received("RTU unit=1 fc=16 addr=0x00D3 count=15"));
            Assert.True(module.Received("RTU unit=1 fc=16 addr=0x00FF count=1 values=0x5049"));
            Assert.Equal(168, module.Slave.HoldingRegisters[0xDF]);
            // No TCP read is logged, so the read went over the serial line alone.
            Assert.False(module.Received("TCP unit=1 fc=3 addr=0x00D3"));
        }
    }

    [Fact]
    public void PairConnectionFallsBackToRs232WhileWiFiIsDown()
    {
        using (Module module = new Module())
        {
            // With the slave stopped, the Wi-Fi connection cannot succeed.
            module.Slave.Stop();
            formDiagnostic_2042 form = Ui.Open<formDiagnostic_2042>("Disconnect");
            List<string> boxes = Ui.AnswerMessageBoxes();
            int shownInterface = -1;
            bool comEnabled = false;

            Ui.WhenShown<PairConnection>(dialog =>
            {
                // Before the fallback a write has nothing to send, and says no more.
                Ui.Field<Button>(dialog, "btWpar").PerformClick();
                // The dialog switches itself to RS-232. The test waits up to 5000 for that.
                Ui.Until(() => Ui.Field<ComboBox>(dialog, "cbxInterface").SelectedIndex == 1, "RS-232", 5000);
                shownInterface = Ui.Field<ComboBox>(dialog, "cbxInterface").SelectedIndex;
                comEnabled = Ui.Field<ComboBox>(dialog, "cbxCOM").Enabled;
                dialog.Close();
            });
            Ui.Field<Button>(form, "btnPCConfig").PerformClick();
            // The write before the fallback raises this one message and no success message.
            Assert.Equal(new[] { "Wi-Fi Disconnected !" }, boxes);
            Assert.Equal(1, shownInterface);
            Assert.True(comEnabled);
        }
    }
}
