/*
 * Tests the main form end to end against a generator script whose standard output is captured as
 * the text the form sends. xUnit builds a new instance for each test, so each test gets its own
 * script process, a background reader, and a freshly shown form. Dispose tears them down again.
 * Assertions compare the enabled state of the controls and the accumulated output, which is read
 * under a lock shared with the reader task.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace arduino_gen.Tests
{
    /// <summary>
    /// Drives the real MainForm as Program starts it, with the generator's stand-in (stubs/generator.sh)
    /// on /dev/ttyUSB0 before the form is shown, so that its Load lists it.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        const string Port = "/dev/ttyUSB0";
        readonly Process generator;
        readonly StringBuilder received = new StringBuilder();
        readonly MainForm form = new MainForm();

        [DllImport("libc")]
        static extern int kill(int pid, int signal);

        public MainFormTests()
        {
            generator = Process.Start(new ProcessStartInfo("bash", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "generator.sh"))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // Runs off the test thread and copies output one char at a time under the lock. Read
            // returns -1 only when the script's output ends, which ends the task.
            Task.Run(() =>
            {
                int c;
                while ((c = generator.StandardOutput.Read()) >= 0)
                    lock (received) received.Append((char)c);
            });
            // Polls up to 100 × 50 ms = 5 s for the device path. If it never appears, the form is
            // shown anyway, and the port assertions then fail.
            for (int i = 0; i < 100 && !File.Exists(Port); i++) Thread.Sleep(50);
            form.Show();
        }

        public void Dispose()
        {
            // The form is closed before the script is stopped.
            form.Close();
            StopGenerator();
        }

        /// <summary>Ends the stand-in as a user would, so that it removes its link.</summary>
        void StopGenerator()
        {
            // Signal 15 asks the script to end and gives it a chance to clean up. The HasExited
            // check skips signalling a process that has already gone. WaitForExit keeps the next
            // test from starting before that cleanup is finished.
            if (!generator.HasExited) kill(generator.Id, 15);
            generator.WaitForExit();
        }

        /// <summary>What the stand-in holds once the expected length has come, or after 5 s.</summary>
        string Received(string expected)
        {
            // After the expected length is reached, the extra 200 ms lets any surplus output
            // arrive so that Assert.Equal catches it. With "" the loop ends at once, and only that
            // pause is waited.
            for (int i = 0; i < 100 && Text().Length < expected.Length; i++) Thread.Sleep(50);
            Thread.Sleep(200);
            return Text();
        }

        string Text()
        {
            lock (received) return received.ToString();
        }

        T Find<T>(string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Enabled state of every control that Connect and Disconnect switch.</summary>
        bool[] States()
        {
            // The order here is the order of the bool arrays expected by the tests.
            return new[] { "btnConnect", "btnDisconnect", "groupBox1", "ak1", "seFreq", "btnOK", "cbPort" }
                .Select(name => Find<Control>(name).Enabled).ToArray();
        }

        void Connect()
        {
            Find<ComboBox>("cbPort").SelectedItem = Port;
            Find<Button>("btnConnect").PerformClick();
        }

        void ReleaseSlider()
        {
            // OnMouseUp is protected, so it is invoked through reflection to raise MouseUp on the
            // slider as a real release would.
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Find<TrackBar>("ak1"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
        }

        [Fact]
        public void StartListsTheSerialPorts()
        {
            Assert.True(form.Visible);
            Assert.Contains(Port, SerialPort.GetPortNames());
            Assert.Equal(SerialPort.GetPortNames(), Find<ComboBox>("cbPort").Items.Cast<string>());
        }

        [Fact]
        public void LabelShowsTheFrequencyInHzKHzOrMHz()
        {
            var seFreq = Find<NumericUpDown>("seFreq");
            var lbFreq = Find<Label>("lbFreq");
            // Select is lazy. Assert.Equal enumerates it, so each value is set and the label is
            // read before the next value is set.
            var shown = new[] { 999m, 1500m, 2500000m }.Select(f => { seFreq.Value = f; return lbFreq.Text; });
            Assert.Equal(new[] { "999 Hz", "1.5 kHz", "2.5 MHz" }, shown);
        }

        [Fact]
        public void ConnectAndDisconnectSwitchTheControlsAndTheLine()
        {
            Find<ComboBox>("cbPort").SelectedItem = Port;
            Assert.True(Find<Button>("btnConnect").Enabled);
            Find<Button>("btnConnect").PerformClick();
            // Connected means btnConnect and cbPort are disabled and the rest are enabled.
            Assert.Equal(new[] { false, true, true, true, true, true, false }, States());
            Find<Button>("btnOK").PerformClick();
            Assert.Equal("1\n\r\n", Received("1\n\r\n"));

            Find<Button>("btnDisconnect").PerformClick();
            Assert.Equal(new[] { true, false, false, false, false, false, true }, States());
            // Once disconnected, a release must send nothing, so the output stays "1\n\r\n".
            ReleaseSlider();
            Assert.Equal("1\n\r\n", Received("1\n\r\n"));
        }

        [Fact]
        public void RangeButtonSendsAndShowsItsFrequency()
        {
            Connect();
            Find<RadioButton>("rb5").PerformClick();
            Assert.Equal("1000000\n\r\n", Received("1000000\n\r\n"));
            Assert.Equal("1 MHz", Find<Label>("lbFreq").Text);

            Find<RadioButton>("rb6").PerformClick();
            // The output accumulates over the test, so both sends appear in order.
            Assert.Equal("1000000\n\r\n4000000\n\r\n", Received("1000000\n\r\n4000000\n\r\n"));
            Assert.Equal("4 MHz", Find<Label>("lbFreq").Text);
        }

        [Fact]
        public void SliderFollowsWhileMovingAndSendsOnRelease()
        {
            Connect();
            // Moving the slider updates the box and the label, but sends nothing until it is
            // released.
            Find<TrackBar>("ak1").Value = 50;
            Assert.Equal(50m, Find<NumericUpDown>("seFreq").Value);
            Assert.Equal("50 Hz", Find<Label>("lbFreq").Text);
            Assert.Equal("", Received(""));

            ReleaseSlider();
            Assert.Equal("50\n\r\n", Received("50\n\r\n"));
        }

        [Fact]
        public void OkSendsTheTypedNumber()
        {
            Connect();
            Find<NumericUpDown>("seFreq").Value = 12345;
            Find<Button>("btnOK").PerformClick();
            Assert.Equal("12345\n\r\n", Received("12345\n\r\n"));
        }

        [Fact]
        public void FailedOpenNamesThePortAndChangesNothing()
        {
            Find<ComboBox>("cbPort").SelectedItem = Port;
            // The port stays selected in the list, but opening it now fails.
            StopGenerator();
            var before = States();
            string message = null;
            // The click blocks in the form's modal error window. This timer ticks inside that
            // modal loop, reads every private string field of the other open form, and closes it
            // so the click can return.
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
                    if (box == null) return;
                    message = string.Join("\n", box.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                        .Select(field => field.GetValue(box)).OfType<string>());
                    box.Close();
                };
                timer.Start();
                Find<Button>("btnConnect").PerformClick();
            }
            Assert.Contains("Port Open Error: " + Port, message);
            // Nothing may have been switched by the failed open.
            Assert.Equal(before, States());
        }
    }
}
