using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace arduino_gen.Tests
{
    /// <summary>
    /// Drives the real MainForm as Program starts it: shown, so that its Load fills the port list.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        readonly MainForm form = new MainForm();

        public MainFormTests()
        {
            form.Show();
        }

        public void Dispose()
        {
            form.Close();
        }

        T Find<T>(string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void StartListsTheSerialPorts()
        {
            Assert.True(form.Visible);
            Assert.Equal(SerialPort.GetPortNames(), Find<ComboBox>("cbPort").Items.Cast<string>());
        }

        [Fact]
        public void LabelShowsTheFrequencyInHzKHzOrMHz()
        {
            var seFreq = Find<NumericUpDown>("seFreq");
            var lbFreq = Find<Label>("lbFreq");
            var shown = new[] { 999m, 1500m, 2500000m }.Select(f => { seFreq.Value = f; return lbFreq.Text; });
            Assert.Equal(new[] { "999 Hz", "1.5 kHz", "2.5 MHz" }, shown);
        }
    }
}
