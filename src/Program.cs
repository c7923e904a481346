/*
 * Starts the Windows Forms message loop with MainForm as the application's only window.
 */
using System;
using System.Windows.Forms;

namespace arduino_gen
{
	sealed class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
	}
}
