/*
 * Tests of the WF-2051 window: polling shows sixteen inputs and 32-bit counters built from
 * register pairs, and a clear writes the checked channels as coils.
 */
using System.Linq;
using System.Windows.Forms;
using WF2KUtility;
using Xunit;

public class Diagnostic2051Tests
{
    [Fact]
    public void PollingShowsInputsAndThirtyTwoBitCounters()
    {
        // Counters are two input registers from 50, low word first.
        using (Module module = new Module("di:0=1", "di:9=1", "di:15=1",
            "ir:50=5", "ir:51=1", "ir:52=0xFFFF", "ir:53=0xFFFF", "ir:64=0x5678", "ir:65=0x1234"))
        {
            formDiagnostic_2051 form = Ui.Open<formDiagnostic_2051>();
            Ui.Until(() => form.COUNTER[7].Text == "305419896", "counter 7");

            // 1 × 65536 + 5 = 65541; two words of 0xFFFF give 4294967295; counter 7 at 64–65 is
            // 0x12345678 = 305419896.
            Assert.Equal(new[] { "65541", "4294967295", "0" }, form.COUNTER.Take(3).Select(box => box.Text));
            Assert.Equal(new[] { 0, 9, 15 }, Enumerable.Range(0, 16).Where(i => Ui.Led(form.DI[i]) == "green"));
            Assert.True(module.Received("unit=1 fc=2 addr=0x0000 count=16"));
            Assert.True(module.Received("unit=1 fc=4 addr=0x0032 count=16"));
        }
    }

    [Fact]
    public void ClearWritesTheCheckedChannelsAsCoilsFromTen()
    {
        using (Module module = new Module())
        {
            formDiagnostic_2051 form = Ui.Open<formDiagnostic_2051>();
            form.CHKBOX[1].Checked = false;
            form.CHKBOX[3].Checked = false;

            Ui.Field<Button>(form, "btnClrCNT").PerformClick();
            // Function 15 writes 8 coils from 10, one per checkbox, with 0 for the unchecked
            // channels 1 and 3; a successful clear adds no log line.
            Assert.True(module.Received("unit=1 fc=15 addr=0x000A count=8 values=1 0 1 0 1 1 1 1"));
            Assert.Empty(Ui.Field<ListBox>(form, "lbLog").Items);
        }
    }
}
