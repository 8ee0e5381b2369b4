using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WF2KUtility;
using WFDevice;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The module stand-in, run in-process on 127.0.0.1:502 (the port TCPSocket connects to), with
/// the request lines it prints kept for the test. Disposing it closes every window first.
/// </summary>
sealed class Module : IDisposable
{
    public readonly ModbusSlave Slave = new ModbusSlave();
    private readonly StringWriter output = new StringWriter();

    public Module(params string[] sets)
    {
        Slave.Output = TextWriter.Synchronized(output);
        foreach (string set in sets)
        {
            Slave.Set(set);
        }
        Slave.StartTcp(new IPEndPoint(IPAddress.Loopback, 502));
    }

    public string[] Lines
    {
        get
        {
            lock (Slave.Output)
            {
                return output.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }
    }

    public bool Received(string text)
    {
        return Lines.Any(line => line.Contains(text));
    }

    public void Dispose()
    {
        Ui.CloseAll();
        Slave.Stop();
    }
}

static class Ui
{
    private static readonly List<System.Windows.Forms.Timer> timers = new List<System.Windows.Forms.Timer>();

    /// <summary>
    /// Opens a diagnostic window as a user does: the IP address and the model in the start
    /// window, then its button; then runs the message loop until the title shows the state.
    /// </summary>
    public static T Open<T>(string state = "Connect", int timeoutMs = 15000) where T : Form
    {
        MainForm main = new MainForm();
        main.Show();
        Field<TextBox>(main, "txtIPAddress").Text = "127.0.0.1";
        Field<ComboBox>(main, "cbxModule").SelectedIndex =
            typeof(T) == typeof(formDiagnostic_2026) ? 0 : typeof(T) == typeof(formDiagnostic_2042) ? 1 : 2;
        Field<Button>(main, "btnDiagnostic").PerformClick();
        T form = Application.OpenForms.OfType<T>().Single();
        Until(() => form.Text.EndsWith(") - " + state), "title " + state, timeoutMs);
        return form;
    }

    /// <summary>
    /// Runs the message loop until the condition holds; fails the test if it holds only after the
    /// timeout.
    /// </summary>
    public static void Until(Func<bool> condition, string what, int timeoutMs = 15000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
        while (!condition())
        {
            Assert.True(DateTime.Now < end, "timed out waiting for " + what);
            Application.DoEvents();
            Thread.Sleep(20);
        }
        // DoEvents may return only long after the deadline, when a handler blocked it.
        Assert.True(DateTime.Now < end, "too late: " + what);
    }

    public static void Wait(int ms)
    {
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        Until(() => DateTime.Now >= end, "time");
    }

    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }

    /// <summary>
    /// Raises a control's event through its protected On... method, as the mouse or keyboard
    /// would.
    /// </summary>
    public static void Raise(Control control, string method, EventArgs e)
    {
        typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
    }

    /// <summary>
    /// Moves the mouse over an LED and clicks it.
    /// </summary>
    public static void Click(PictureBox led)
    {
        Raise(led, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 8, 8, 0));
        Raise(led, "OnClick", EventArgs.Empty);
    }

    public static string Led(PictureBox led)
    {
        Color c = ((Bitmap)led.Image).GetPixel(8, 8);
        return c.R == 0 && c.G == 0 ? "black" : c.R == 255 && c.G == 255 ? "yellow" : c.R == 255 ? "red" : "green";
    }

    public static string LastLog(Form form)
    {
        ListBox log = Field<ListBox>(form, "lbLog");
        return log.Items.Count == 0 ? "" : (string)log.Items[log.Items.Count - 1];
    }

    /// <summary>
    /// Acts on the first shown window of type T from the message loop, so that it runs inside the
    /// modal loop of the dialog that the test opens next.
    /// </summary>
    public static void WhenShown<T>(Action<T> act) where T : Form
    {
        System.Windows.Forms.Timer timer = Timer();
        timer.Tick += (sender, e) =>
        {
            T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
            if (form != null)
            {
                timer.Stop();
                act(form);
            }
        };
    }

    /// <summary>
    /// Answers every message box with OK from the message loop and collects their texts.
    /// </summary>
    public static List<string> AnswerMessageBoxes()
    {
        List<string> texts = new List<string>();
        System.Windows.Forms.Timer timer = Timer();
        timer.Tick += (sender, e) =>
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
            {
                texts.Add(Field<string>(box, "msgbox_text"));
                box.Close();
            }
        };
        return texts;
    }

    private static System.Windows.Forms.Timer Timer()
    {
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        timers.Add(timer);
        timer.Start();
        return timer;
    }

    public static void CloseAll()
    {
        timers.ForEach(timer => timer.Dispose());
        timers.Clear();
        foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToList())
        {
            form.Close();
            form.Dispose();
        }
        Application.DoEvents();
    }
}
