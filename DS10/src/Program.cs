/*
 * Enables visual styles and GDI+ text rendering, then runs MainForm as the main window until it
 * closes.
 */
using System;
using System.Windows.Forms;

namespace DS10
{
	/// <summary>
	/// アプリケーションのエントリポイント
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
	}
}
