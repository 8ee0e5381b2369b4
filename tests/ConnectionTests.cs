/*
 * Tests of the connection path: the start window opening a model's window, requests while
 * disconnected, replies that fail their check, an exception reply, reconnection after a silent
 * module, and the Crc16 helper. Some tests use Module, and others serve a bare ModbusSlave through
 * Serve, a hand-written Modbus/TCP loop whose replies a function can alter, so the window receives
 * faulty frames. All of them bind loopback port 502, and the Harness assembly attribute runs them
 * one at a time.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Threading.Timer;
using WF2KUtility;
using WFDevice;
using Xunit;

public class ConnectionTests
{
    [Fact]
    public void StartWindowOpensTheChosenModelsWindowWhichConnects()
    {
        using (Module module = new Module())
        {
            formDiagnostic_2051 form = Ui.Open<formDiagnostic_2051>();
            Assert.Equal("WF-2051 Diagnostic (127.0.0.1) - Connect", form.Text);
            // The module's request lines begin with the interface name, TCP here.
            Ui.Until(() => module.Received("TCP unit=1 fc=2"), "polling");
        }
    }

    [Fact]
    public void RequestsFailWithALogLineWhileDisconnectedAndLogClearEmptiesIt()
    {
        using (Module module = new Module())
        {
            // With the module stopped, nothing listens on 502, so Open waits for the " -
            // Disconnect" title instead.
            module.Slave.Stop();
            formDiagnostic_2051 form = Ui.Open<formDiagnostic_2051>("Disconnect");
            ListBox log = Ui.Field<ListBox>(form, "lbLog");

            Ui.Field<Button>(form, "btnClrCNT").PerformClick();
            Ui.Field<Button>(form, "btnGetRSSI").PerformClick();
            // Each click adds one log line instead of sending a request.
            Assert.Equal(2, log.Items.Count);
            Assert.All(log.Items.Cast<string>(), line => Assert.EndsWith(" : Wi-Fi Disconnected !", line));

            Ui.Field<Button>(form, "LogClr").PerformClick();
            Assert.Empty(log.Items);
        }
    }

    /// <summary>
    /// A module on port 502 that answers one connection from the slave, each reply passed
    /// through change first.
    /// </summary>
    private static TcpListener Serve(ModbusSlave slave, Func<byte[], byte[]> change)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 502);
        // ReuseAddress lets the port be bound again right after an earlier test closed its sockets
        // on it.
        listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        listener.Start();
        new Thread(() =>
        {
            Socket client = listener.AcceptSocket();
            byte[] chunk = new byte[300];
            // Receive returns 0 once the window closes the connection, which ends the thread.
            while (client.Receive(chunk) > 0)
            {
                // MBAP header: byte 5 is the low byte of the length, which counts the unit id at
                // byte 6 plus the PDU from byte 7, so length - 1 PDU bytes are taken. For a read
                // of 16 coils the length is 6, giving 5 PDU bytes. Each Receive is treated as one
                // whole request.
                byte[] answer = slave.Process("TCP", chunk[6], chunk.Skip(7).Take(chunk[5] - 1).ToArray());
                // The reply header has a zero transaction and protocol id, a length of the PDU
                // plus one for the unit id, and the request's unit id; change sees the whole
                // frame.
                client.Send(change(new byte[] { 0, 0, 0, 0, 0, (byte)(answer.Length + 1), chunk[6] }.Concat(answer).ToArray()));
            }
        }) { IsBackground = true }.Start();
        // The caller stops the listener, which these tests do in finally.
        return listener;
    }

    [Fact]
    public void RepliesThatFailTheirCheckChangeNothingAndAreLogged()
    {
        // Another station answers: right data, wrong unit id.
        ModbusSlave slave = new ModbusSlave { Output = System.IO.TextWriter.Null };
        // Coil 0 is on and power-on registers 0xCD and 0xCE are set, so correct replies would
        // light DO 0 and check the power-on box.
        slave.Set("co:0=1");
        slave.Set("hr:0xCD=1");
        slave.Set("hr:0xCE=0xFFFF");
        // Incrementing byte 6 answers a unit 1 request as unit 2.
        TcpListener listener = Serve(slave, reply => { reply[6]++; return reply; });
        try
        {
            formDiagnostic_2042 form = Ui.Open<formDiagnostic_2042>();
            Ui.Wait(1500);
            // Although coil 0 is on, every LED stays black because each reply is refused.
            Assert.All(form.DO, led => Assert.Equal("black", Ui.Led(led)));

            Ui.Field<Button>(form, "btnGetPOValue").PerformClick();
            Assert.EndsWith("Get Power On Value Error !", Ui.LastLog(form));
            Assert.False(Ui.Field<CheckBox>(form, "cbSetPOValue").Checked);
            Ui.Click(form.DO[3]);
            Assert.EndsWith("Digital Output Error !", Ui.LastLog(form));
            Ui.Wait(1500);
            // The DOStatus label that a good power-on read would show stays hidden.
            Assert.False(Ui.Field<Label>(form, "DOStatus").Visible);
            Assert.All(form.DO, led => Assert.Equal("black", Ui.Led(led)));
        }
        finally
        {
            // There is no Module here to close the windows on Dispose, so they and the listener
            // are closed by hand.
            Ui.CloseAll();
            listener.Stop();
        }
    }

    [Fact]
    public void AnExceptionReplyToATypeWriteChangesNoType()
    {
        // The module refuses every register write with exception 4, from the right unit id.
        ModbusSlave slave = new ModbusSlave { Output = System.IO.TextWriter.Null };
        slave.Set("hr:51=3");
        // A reply to function 16 (write multiple registers) becomes exception function 0x90 (16
        // with the high bit set) with code 4. Its length of 3 covers the unit id, function and
        // code.
        TcpListener listener = Serve(slave, reply => reply[7] == 16 ? new byte[] { 0, 0, 0, 0, 0, 3, reply[6], 0x90, 4 } : reply);
        try
        {
            formDiagnostic_2026 form = Ui.Open<formDiagnostic_2026>();
            ListView list = Ui.Field<ListView>(form, "lvChOverview");
            // Holding register 51 (0x33) at 3 shows channel 0 as "+/-10 V".
            Ui.Until(() => list.Items[0].SubItems[MainForm.IDX_COLUMN_TYPE].Text == "+/-10 V", "type column");

            list.Items[0].Selected = true;
            Ui.Field<ComboBox>(form, "cbxAITypeCode").SelectedIndex = 4;
            Ui.Field<Button>(form, "btnSetType").PerformClick();
            Assert.EndsWith("Configuration Error !", Ui.LastLog(form));
            // After the refused write, the window's DevicePar still holds type code 3 for channel
            // 0.
            Assert.Equal(3, Ui.Field<DevicePar>(form, "DP").AI_CH_TypeCode[0]);
        }
        finally
        {
            Ui.CloseAll();
            listener.Stop();
        }
    }

    [Theory]
    [InlineData(typeof(formDiagnostic_2042))]
    [InlineData(typeof(formDiagnostic_2026))]
    public void AWindowMarksAModuleThatStopsAnsweringAndReconnectsWhenItIsBack(Type window)
    {
        // A module that takes the connection and never answers, then is gone.
        TcpListener silent = new TcpListener(IPAddress.Loopback, 502);
        silent.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        silent.Start();
        Socket hung = null;
        // One connection is accepted and the listener is then stopped, so the window hangs on that
        // socket while port 502 is left free for the Module below.
        new Thread(() => { hung = silent.AcceptSocket(); silent.Stop(); }) { IsBackground = true }.Start();
        // Without a receive timeout the window would wait for ever; closing the connection at
        // the deadline lets the test fail instead of hanging.
        Timer deadline = new Timer(state => hung.Close(), null, 60000, Timeout.Infinite);
        try
        {
            // The WF-2026 window is still at its first read, of the parameters.
            Form form = (Form)typeof(Ui).GetMethod("Open").MakeGenericMethod(window).Invoke(null, new object[] { "Disconnect", 50000 });
            // By now the window has connected, so hung is set.
            Assert.NotNull(hung);

            // A real Module now takes port 502, and the window has to notice the silent connection
            // and reconnect to it on its own.
            using (Module module = new Module("co:1=1"))
            {
                Ui.Until(() => form.Text.EndsWith(" - Connect"), "Connect");
                Ui.Until(() => Ui.Led(Ui.Field<PictureBox[]>(form, "DO")[1]) == "red", "DO 1 red");
            }
        }
        finally
        {
            // The deadline is disposed first so its callback cannot run during cleanup.
            deadline.Dispose();
            Ui.CloseAll();
            hung?.Close();
        }
    }

    [Fact]
    public void Crc16IsTheModbusCrcOverTheGivenRange()
    {
        // Byte 0xAA lies outside the range. It is followed by unit 1, function 3, start 0 and
        // count 10, then the CRC in wire order, low byte first.
        byte[] frame = { 0xAA, 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A, 0xC5, 0xCD };
        Crc16 crc = new Crc16();

        // Offset 1, length 6 covers just the request bytes, and the CRC is 0xCDC5.
        Assert.Equal(0xCDC5, crc.Start(frame, 1, 6));
        // In little-endian order the CRC's bytes are C5 CD, the same as the two bytes sent after
        // the data.
        Assert.Equal(new byte[] { 0xC5, 0xCD }, System.BitConverter.GetBytes(crc.Start(frame, 1, 6)));
        // Running the CRC over the data plus its own two CRC bytes gives 0, the check a receiver
        // makes.
        Assert.Equal(0, crc.Start(frame, 1, 8));
    }
}
