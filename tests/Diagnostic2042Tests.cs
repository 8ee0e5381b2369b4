/*
 * Tests of the WF-2042 window's sixteen digital outputs: polling shows the coils, a click on an
 * LED writes that coil, and the power-on and safe values are written to and read from holding
 * registers from 0xCD. A pattern word holds DO 0–7 in its high byte and DO 8–15 in its low byte.
 * Each test waits for a known LED state before acting.
 */
using System.Linq;
using System.Windows.Forms;
using WF2KUtility;
using Xunit;

public class Diagnostic2042Tests
{
    [Fact]
    public void PollingShowsTheSixteenOutputs()
    {
        using (Module module = new Module("co:0=1", "co:9=1", "co:15=1"))
        {
            formDiagnostic_2042 form = Ui.Open<formDiagnostic_2042>();
            Ui.Until(() => Ui.Led(form.DO[15]) == "red", "DO 15 red");

            // Only the seeded coils 0, 9 and 15 read red, from one read of 16 coils.
            Assert.Equal(new[] { 0, 9, 15 }, Enumerable.Range(0, 16).Where(i => Ui.Led(form.DO[i]) == "red"));
            Assert.True(module.Received("unit=1 fc=1 addr=0x0000 count=16"));
        }
    }

    [Fact]
    public void ClickingADoLedTogglesThatOutput()
    {
        using (Module module = new Module("co:9=1"))
        {
            formDiagnostic_2042 form = Ui.Open<formDiagnostic_2042>();
            Ui.Until(() => Ui.Led(form.DO[9]) == "red", "DO 9 red");

            Ui.Click(form.DO[9]);
            // Clicking red DO 9 writes 0, and the LED turns black on the next poll.
            Assert.False(module.Slave.Coils[9]);
            Ui.Until(() => Ui.Led(form.DO[9]) == "black", "DO 9 black");

            Ui.Click(form.DO[3]);
            Assert.True(module.Received("unit=1 fc=5 addr=0x0003 count=1 values=1"));
            Ui.Until(() => Ui.Led(form.DO[3]) == "red", "DO 3 red");
        }
    }

    [Fact]
    public void PowerOnValueIsSetFromTheOutputsAndReadBack()
    {
        using (Module module = new Module("co:0=1", "co:8=1"))
        {
            formDiagnostic_2042 form = Ui.Open<formDiagnostic_2042>();
            Ui.Until(() => Ui.Led(form.DO[8]) == "red", "DO 8 red");

            Ui.Field<CheckBox>(form, "cbSetPOValue").Checked = true;
            Ui.Field<Button>(form, "btnSetPOValue").PerformClick();
            // 0xCD holds the checkbox (1) and 0xCE the outputs: DO 0 gives high-byte bit 0 and DO
            // 8 gives low-byte bit 0, so the pattern is 0x0101. The word at 0xFF is 0x5048 here.
            Assert.Equal(new ushort[] { 0x0001, 0x0101 }, module.Slave.HoldingRegisters.Skip(0xCD).Take(2));
            Assert.Equal(0x5048, module.Slave.HoldingRegisters[0xFF]);
            Assert.EndsWith("Config Power On Value OK", Ui.LastLog(form));

            // 0x0280 has high byte 0x02 (DO 1) and low byte 0x80 (DO 15), which matches the yellow
            // LEDs checked below.
            module.Slave.Set("hr:0xCE=0x0280");
            Ui.Field<CheckBox>(form, "cbSetPOValue").Checked = false;
            Ui.Field<Button>(form, "btnGetPOValue").PerformClick();
            // 0xCD is still 1 from the set above, so reading it back checks the box again.
            Assert.True(Ui.Field<CheckBox>(form, "cbSetPOValue").Checked);
            Ui.Until(() => Ui.Led(form.DO[1]) == "yellow", "power-on pattern");
            Assert.Equal(new[] { 1, 15 }, Enumerable.Range(0, 16).Where(i => Ui.Led(form.DO[i]) == "yellow"));
            Assert.Equal("Power On Value", Ui.Field<Label>(form, "DOStatus").Text);
            // The pattern is shown only for a while; after that the LEDs follow the live coils
            // again.
            Ui.Until(() => Ui.Led(form.DO[8]) == "red", "live outputs again");
        }
    }

    [Fact]
    public void SafeValueIsSetWithItsTimeAndReadBack()
    {
        using (Module module = new Module("co:2=1"))
        {
            formDiagnostic_2042 form = Ui.Open<formDiagnostic_2042>();
            Ui.Until(() => Ui.Led(form.DO[2]) == "red", "DO 2 red");

            Ui.Field<CheckBox>(form, "cbSetSValue").Checked = true;
            Ui.Field<NumericUpDown>(form, "nUDTimeout").Value = 5000;
            Ui.Field<Button>(form, "btnSetSValue").PerformClick();
            // 0xCF holds the enable flag, 0xD0 the pattern (DO 2 gives high-byte bit 2, so 0x0400)
            // and 0xD1 the timeout of 5000.
            Assert.Equal(new ushort[] { 0x0001, 0x0400, 5000 }, module.Slave.HoldingRegisters.Skip(0xCF).Take(3));
            Assert.Equal(0x504A, module.Slave.HoldingRegisters[0xFF]);
            Assert.EndsWith("Config Safe Value OK", Ui.LastLog(form));

            module.Slave.Set("hr:0xCF=0");
            module.Slave.Set("hr:0xD0=0x0001");
            module.Slave.Set("hr:0xD1=12000");
            Ui.Field<Button>(form, "btnGetSValue").PerformClick();
            // 0xCF at 0 unchecks the box, and 0x0001 (low-byte bit 0) shows DO 8 in yellow.
            Assert.False(Ui.Field<CheckBox>(form, "cbSetSValue").Checked);
            Assert.Equal(12000, Ui.Field<NumericUpDown>(form, "nUDTimeout").Value);
            Ui.Until(() => Ui.Led(form.DO[8]) == "yellow", "safe pattern");
            Assert.Equal("Safe Value", Ui.Field<Label>(form, "DOStatus").Text);
        }
    }
}
