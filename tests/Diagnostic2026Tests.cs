/*
 * Tests of the WF-2026 analog window: polling of parameters, AI values, channel status, DI and DO
 * LEDs, hex display and poll interval; coil writes from LED clicks; type writes for one or all
 * channels; refusals in single-ended mode; the filter device setting; and how the AO type sets the
 * ranges and slew rates. Each test seeds a Module, opens the window, and checks the cells, the
 * LEDs, the request lines and the module's tables.
 */
using System.Linq;
using System.Windows.Forms;
using WF2KUtility;
using Xunit;

public class Diagnostic2026Tests
{
    /// <summary>
    /// Text of one cell of the channel overview list view; column indexes come from MainForm
    /// constants.
    /// </summary>
    private static string Cell(formDiagnostic_2026 form, int row, int column)
    {
        return Ui.Field<ListView>(form, "lvChOverview").Items[row].SubItems[column].Text;
    }

    [Fact]
    public void PollingShowsParametersValuesAndLeds()
    {
        // Types at 0x33..0x37 (+/-10 V, 0~20 mA, +/-5 V, +/-500 mV, N/A), filter 50Hz at 0x4C;
        // AI values in input registers 0..4, differential mode in register 16.
        using (Module module = new Module("hr:51=3", "hr:52=4", "hr:53=2", "hr:54=1", "hr:55=7", "hr:76=1",
            "ir:0=0x1234", "ir:1=16383", "ir:2=0x7FFF", "ir:3=0xC000", "ir:4=0xC000",
            "di:0=1", "co:1=1", "co:2=1"))
        {
            formDiagnostic_2026 form = Ui.Open<formDiagnostic_2026>();
            // 0x1234 is 4660 counts at +/-10 V, and 4660 × 10 / 32767 = 1.42216, shown as
            // "1.4222".
            Ui.Until(() => Cell(form, 0, MainForm.IDX_COLUMN_VALUE) == "1.4222", "AI values");

            // Worked values: 16383 × 20 / 32767 = 9.9997 mA; 0x7FFF = 32767 gives 5.0000 V; 0xC000
            // as signed is -16384, and -16384 × 500 / 32767 = -250.0076 mV; the N/A channel shows
            // 0xC000 as 49152.
            Assert.Equal(new[] { "+/-10 V", "0 ~ 20 mA", "+/-5 V", "+/-500 mV", "N/A" },
                new[] { 0, 1, 2, 3, 4 }.Select(row => Cell(form, row, MainForm.IDX_COLUMN_TYPE)));
            // Signed counts of full scale / 32767, but unsigned raw counts for N/A.
            Assert.Equal(new[] { "1.4222", "9.9997", "5.0000", "-250.0076", "49152.0000" },
                new[] { 0, 1, 2, 3, 4 }.Select(row => Cell(form, row, MainForm.IDX_COLUMN_VALUE)));
            // Input register 16 is left at 0, which shows "DF"; the single-ended test sets it to 1
            // for "SE".
            Assert.Equal("DF", Cell(form, 0, MainForm.IDX_COLUMN_CH_STATUS));
            // Holding register 0x4C (76) at 1 selects "50Hz".
            Assert.Equal("50Hz", Ui.Field<ComboBox>(form, "cbxFilterRejection").Text);
            // Only DI 0 is set, so the two DI LEDs read green, black; the three DO LEDs follow
            // coils 1 and 2.
            Assert.Equal(new[] { "green", "black" }, form.DI.Select(Ui.Led));
            Assert.Equal(new[] { "black", "red", "red" }, form.DO.Select(Ui.Led));
            // 28 holding registers from 0x32 cover the types at 0x33 and the filter at 0x4C. 17
            // input registers from 0 reach the status in register 16.
            Assert.True(module.Received("unit=1 fc=3 addr=0x0032 count=28"));
            Assert.True(module.Received("unit=1 fc=4 addr=0x0000 count=17"));
            Assert.True(module.Received("unit=1 fc=2 addr=0x0000 count=2"));
            Assert.True(module.Received("unit=1 fc=1 addr=0x0000 count=3"));

            Ui.Field<CheckBox>(form, "chbxShowHex").Checked = true;
            // In hex the raw register word is shown, so the negative channel 3 reads 0xC000.
            Ui.Until(() => Cell(form, 0, MainForm.IDX_COLUMN_VALUE) == "0x1234", "hex values");
            Assert.Equal("0xC000", Cell(form, 3, MainForm.IDX_COLUMN_VALUE));

            Ui.Field<NumericUpDown>(form, "numPollInterval").Value = 300;
            // Setting the poll interval changes the request timer's interval at once.
            Assert.Equal(300, Ui.Field<Timer>(form, "timerReqCmd").Interval);
        }
    }

    [Fact]
    public void ClickingADoLedWritesTheOppositeCoilState()
    {
        using (Module module = new Module("co:1=1"))
        {
            formDiagnostic_2026 form = Ui.Open<formDiagnostic_2026>();
            Ui.Until(() => Ui.Led(form.DO[1]) == "red", "DO 1 red");

            Ui.Click(form.DO[2]);
            // Checked right after Click, so the coil write completes inside the click handler.
            Assert.True(module.Slave.Coils[2]);
            Ui.Until(() => Ui.Led(form.DO[2]) == "red", "DO 2 red");

            Ui.Click(form.DO[1]);
            Assert.False(module.Slave.Coils[1]);
            // Function 5 writes coil 1 with value 0, the opposite of its red state.
            Assert.True(module.Received("unit=1 fc=5 addr=0x0001 count=1 values=0"));
            Ui.Until(() => Ui.Led(form.DO[1]) == "black", "DO 1 black");
        }
    }

    [Fact]
    public void SetTypeWritesTheSelectedChannelOrAllThenConfirms()
    {
        // Holding register 53 (0x35) is channel 2's type; code 5 shows "4 ~ 20 mA".
        using (Module module = new Module("hr:53=5"))
        {
            formDiagnostic_2026 form = Ui.Open<formDiagnostic_2026>();
            ComboBox types = Ui.Field<ComboBox>(form, "cbxAITypeCode");
            Ui.Until(() => module.Received("fc=4"), "value polling");

            Ui.Field<ListView>(form, "lvChOverview").Items[2].Selected = true;
            Assert.Equal("Selected Channel (2)", Ui.Field<GroupBox>(form, "gbxSelCh").Text);
            Assert.Equal("4 ~ 20 mA", types.Text);

            // Combo index 3 sends type code 3, which is written only to 0x35 (0x33 + channel 2).
            // The window also writes 0x504A to register 0xFF, and channel 1 at 0x34 keeps 0.
            types.SelectedIndex = 3;
            Ui.Field<Button>(form, "btnSetType").PerformClick();
            Assert.Equal(3, module.Slave.HoldingRegisters[0x35]);
            Assert.Equal(0x504A, module.Slave.HoldingRegisters[0xFF]);
            Assert.Equal(0, module.Slave.HoldingRegisters[0x34]);
            Ui.Until(() => Cell(form, 2, MainForm.IDX_COLUMN_TYPE) == "+/-10 V", "type column");

            Ui.Field<CheckBox>(form, "chbxSetAIAll").Checked = true;
            types.SelectedIndex = 4;
            Ui.Field<Button>(form, "btnSetType").PerformClick();
            // With "all" checked, code 4 goes to all five type registers, 0x33 to 0x37.
            Assert.Equal(new ushort[] { 4, 4, 4, 4, 4 }, module.Slave.HoldingRegisters.Skip(0x33).Take(5));
            Ui.Until(() => Cell(form, 0, MainForm.IDX_COLUMN_TYPE) == "0 ~ 20 mA", "type column");
        }
    }

    [Fact]
    public void SingleEndedModeRefusesTheTypesItCannotMeasure()
    {
        using (Module module = new Module("ir:16=1"))
        {
            formDiagnostic_2026 form = Ui.Open<formDiagnostic_2026>();
            Ui.Until(() => Cell(form, 0, MainForm.IDX_COLUMN_CH_STATUS) == "SE", "single-ended status");

            Ui.Field<ListView>(form, "lvChOverview").Items[1].Selected = true;
            // Index 6 is refused in single-ended mode. The refusal is logged and no function 16
            // request is sent.
            Ui.Field<ComboBox>(form, "cbxAITypeCode").SelectedIndex = 6;
            Ui.Field<Button>(form, "btnSetType").PerformClick();
            Assert.Contains("In Single-Ended mode", Ui.LastLog(form));
            Assert.False(module.Received("fc=16"));

            Ui.Field<ComboBox>(form, "cbxAITypeCode").SelectedIndex = 2;
            Ui.Field<Button>(form, "btnSetType").PerformClick();
            // Code 2 is accepted and lands in channel 1's register, 0x34.
            Assert.Equal(2, module.Slave.HoldingRegisters[0x34]);
        }
    }

    [Fact]
    public void DeviceSettingWritesTheFilterThenConfirms()
    {
        // A filter beyond the list (2) leaves none selected; Set then sends nothing.
        using (Module module = new Module("hr:0x4B=7", "hr:0x4C=2", "hr:0x4D=7"))
        {
            formDiagnostic_2026 form = Ui.Open<formDiagnostic_2026>();
            Ui.Until(() => module.Received("fc=4"), "value polling");
            Ui.Field<Button>(form, "btnSetDeviceSetting").PerformClick();
            Assert.EndsWith("Device Setting Error !", Ui.LastLog(form));
            Assert.False(module.Received("fc=16"));
            // The failed set leaves the request timer running.
            Assert.True(Ui.Field<Timer>(form, "timerReqCmd").Enabled);

            Ui.Field<ComboBox>(form, "cbxFilterRejection").SelectedIndex = 1;
            Ui.Field<Button>(form, "btnSetDeviceSetting").PerformClick();
            // Three registers are written from 0x4B with the filter index 1 in the middle; 0x4B
            // and 0x4D go out as 0 even though the module held 7 there.
            Assert.True(module.Received("unit=1 fc=16 addr=0x004B count=3 values=0x0000 0x0001 0x0000"));
            Assert.Equal(0x504A, module.Slave.HoldingRegisters[0xFF]);
        }
    }

    [Fact]
    public void AoTypeSetsChannelZerosRangeUnitAndSlewRates()
    {
        using (Module module = new Module())
        {
            formDiagnostic_2026 form = Ui.Open<formDiagnostic_2026>();
            ComboBox aoTypes = Ui.Field<ComboBox>(form, "cbxAOTypeCode");
            NumericUpDown channel0 = Ui.Field<NumericUpDown>(form, "upAOCh0");
            ComboBox slewRates = Ui.Field<ComboBox>(form, "cbxAOSlewRate");

            aoTypes.SelectedIndex = (int)MainForm.AOIndex.iIdx_mA_4_20;
            Assert.Equal("mA", Ui.Field<Label>(form, "AO_label0").Text);
            // 4 to 20 mA with a step of 0.16, which is 1 % of the 16 mA span.
            Assert.Equal(new[] { 4m, 20m, 0.16m }, new[] { channel0.Minimum, channel0.Maximum, channel0.Increment });
            Assert.Equal(new[] { "Immediate", "0.125 mA/s", "0.25 mA/s" }, slewRates.Items.Cast<string>().Take(3));
            // The rates double from 0.125 mA/s, so item 15 is 0.125 × 2^14 = 2048 mA/s.
            Assert.Equal("2048 mA/s", slewRates.Items[15]);

            aoTypes.SelectedIndex = (int)MainForm.AOIndex.iIdx_V_N5_P5;
            Assert.Equal("V", Ui.Field<Label>(form, "AO_label0").Text);
            // -5 to 5 V with a step of 0.1, which is 1 % of the 10 V span; the rates start at
            // 0.0625 V/s.
            Assert.Equal(new[] { -5m, 5m, 0.1m }, new[] { channel0.Minimum, channel0.Maximum, channel0.Increment });
            Assert.Equal(new[] { "Immediate", "0.0625 V/s", "0.125 V/s" }, slewRates.Items.Cast<string>().Take(3));
        }
    }
}
