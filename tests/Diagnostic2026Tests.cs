using System.Linq;
using System.Windows.Forms;
using WF2KUtility;
using Xunit;

public class Diagnostic2026Tests
{
    private static string Cell(formDiagnostic_2026 form, int row, int column)
    {
        return Ui.Field<ListView>(form, "lvChOverview").Items[row].SubItems[column].Text;
    }

    [Fact]
    public void PollingShowsParametersValuesAndLeds()
    {
        // Types at 0x33..0x37 (+/-10 V, 0~20 mA, +/-150 mV, +/-500 mV, 4~20 mA), filter 50Hz at
        // 0x4C; AI values in input registers 0..4, differential mode in register 16.
        using (Module module = new Module("hr:51=3", "hr:52=4", "hr:53=0", "hr:54=1", "hr:55=5", "hr:76=1",
            "ir:0=0x1234", "ir:1=16383", "ir:2=0xC000", "ir:3=0xC000", "ir:4=32767",
            "di:0=1", "co:1=1", "co:2=1"))
        {
            formDiagnostic_2026 form = Ui.Open<formDiagnostic_2026>();
            Ui.Until(() => Cell(form, 0, MainForm.IDX_COLUMN_VALUE) == "1.4222", "AI values");

            Assert.Equal(new[] { "+/-10 V", "0 ~ 20 mA", "+/-150 mV", "+/-500 mV", "4 ~ 20 mA" },
                new[] { 0, 1, 2, 3, 4 }.Select(row => Cell(form, row, MainForm.IDX_COLUMN_TYPE)));
            // Signed except for 150 mV, which is unsigned with 4 added.
            Assert.Equal(new[] { "1.4222", "9.9997", "229.0069", "-250.0076", "20.0000" },
                new[] { 0, 1, 2, 3, 4 }.Select(row => Cell(form, row, MainForm.IDX_COLUMN_VALUE)));
            Assert.Equal("DF", Cell(form, 0, MainForm.IDX_COLUMN_CH_STATUS));
            Assert.Equal("50Hz", Ui.Field<ComboBox>(form, "cbxFilterRejection").Text);
            Assert.Equal(new[] { "green", "black" }, form.DI.Select(Ui.Led));
            Assert.Equal(new[] { "black", "red", "red" }, form.DO.Select(Ui.Led));
            Assert.True(module.Received("unit=1 fc=3 addr=0x0032 count=28"));
            Assert.True(module.Received("unit=1 fc=4 addr=0x0000 count=17"));
            Assert.True(module.Received("unit=1 fc=2 addr=0x0000 count=2"));
            Assert.True(module.Received("unit=1 fc=1 addr=0x0000 count=3"));

            Ui.Field<CheckBox>(form, "chbxShowHex").Checked = true;
            Ui.Until(() => Cell(form, 0, MainForm.IDX_COLUMN_VALUE) == "0x1234", "hex values");
            Assert.Equal("0xC000", Cell(form, 3, MainForm.IDX_COLUMN_VALUE));

            Ui.Field<NumericUpDown>(form, "numPollInterval").Value = 300;
            Assert.Equal(300, Ui.Field<Timer>(form, "timerReqCmd").Interval);
        }
    }
}
