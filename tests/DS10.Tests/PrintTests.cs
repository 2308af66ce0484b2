using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DS10.Tests
{
	/// <summary>
	/// Printing through the main window: the data print of one pot or of all pots and the
	/// window print, each printed on the default printer (a PDF printer, see README) and previewed.
	/// </summary>
	public class PrintTests
	{
		public PrintTests()
		{
			string cups = Run("lpstat", "-r -d");
			Assert.True(cups.Contains("scheduler is running") && cups.Contains("system default destination:"),
				"Printing needs cupsd running and a default printer (README, Printing). lpstat says: " + cups);
			TestUi.ShowTab(0);
			// Pot 1 selected, with the settings that print OK/NG and one decimal.
			DS10Constants.SetNGDisplay(true);
			DS10Constants.SetDecimalPoint(true);
			DS10Constants.SetPodNo_Index(0);
			TestUi.Measurement(20);
			TestUi.Tab1.UpDateListView();
		}

		[Fact]
		public void DataPrintOfOnePotPrintsAndPreviewsItsJudgementValuesAndOven()
		{
			string[] values = { "160.0", "2.1", "231.0", "1.0", "1.0", "1.0", "1.0" };

			string text = Run("pdftotext", "-layout " + Printed(TestUi.Main.DataPrint) + " -");
			Assert.Matches("Pot 1 Measurement result +OK\n.*\n" + Rows(values), text);
			Assert.Contains(DS10Constants.GetAnalyzeDataItem().GetMachineName(), text);

			// The one-pot page: 15 pt rows 30 apart, the mark at 180, the values from 245.
			Bitmap page = Previewed(TestUi.Main.DataPrint);
			Assert.True(Shows(page, "OK", 15, 180, 30));
			Assert.All(values.Select((v, j) => Shows(page, v, 15, 245 + 30 * j, 30)), Assert.True);
		}

		[Fact]
		public void DataPrintOfAllPotsPrintsAndPreviewsEachPot()
		{
			string[] pot1 = { "160.0", "2.1", "231.0", "1.0", "1.0", "1.0", "1.0" };
			string[] pot2 = { "160.0", "3.5", "250.0", "1.2", "1.1", "4.5", "4.4" };
			DS10Constants.GetAnalyzeDataItem().setItem(1, new[] { "160", "35", "250", "12", "11", "45", "44" });
			CheckBox allPots = TestUi.Get<CheckBox>(TestUi.Get<SelectPotNum_UserControl>(TestUi.Tab1, "mCtrl4"), "checkBox_AllJudge");
			allPots.Checked = true;

			string text = Run("pdftotext", "-layout " + Printed(TestUi.Main.DataPrint) + " -");
			Assert.Matches("Pot 1 Measurement result +OK\n" + Rows(pot1) + "\n+Pot 2 Measurement result +NG\n" + Rows(pot2), text);

			// Pot p on the all-pots page: 10 pt rows 15 apart, the mark at 140p + 15, the values below.
			Bitmap page = Previewed(TestUi.Main.DataPrint);
			Assert.True(Shows(page, "OK", 10, 155, 15) && Shows(page, "NG", 10, 295, 15));
			Assert.All(pot1.Select((v, j) => Shows(page, v, 10, 170 + 15 * j, 15)), Assert.True);
			Assert.All(pot2.Select((v, j) => Shows(page, v, 10, 310 + 15 * j, 15)), Assert.True);
			allPots.Checked = false;
		}

		[Fact]
		public void WindowPrintPrintsAndPreviewsTheCapturedWindow()
		{
			Size window = TestUi.Main.ClientSize;

			string pdf = Printed(TestUi.Main.FormPrint);
			Assert.Contains(DateTime.Now.ToShortDateString(), Run("pdftotext", "-layout " + pdf + " -"));
			// The capture is in the PDF. Mono's printer Graphics has an empty VisibleClipBounds, by
			// which FormPrint sizes it, so on the printed page it gets no visible size.
			Assert.Matches(string.Format(@"\s{0}\s+{1}\s+rgb", window.Width, window.Height), Run("pdfimages", "-list " + pdf));

			// The preview draws the capture 80 from the left and right edges, 100 from the top.
			Bitmap page = Previewed(TestUi.Main.FormPrint);
			int width = page.Width - 160;
			Color drawn = Mean(page, new Rectangle(80, 100, width, width * window.Height / page.Width));
			Repainted();
			Color shown = Mean(TestUi.Main.CaptureControl(TestUi.Main), new Rectangle(Point.Empty, window));
			Assert.InRange(Math.Abs(drawn.R - shown.R) + Math.Abs(drawn.G - shown.G) + Math.Abs(drawn.B - shown.B), 0, 20);
		}

		/// <summary>
		/// The job run with its print dialog answered; returns the PDF that the printer wrote.
		/// </summary>
		static string Printed(EventHandler job)
		{
			DateTime start = DateTime.UtcNow;
			DS10Constants.SetPrintPreview(false);
			Repainted();
			TestUi.Answering(() => job(null, EventArgs.Empty));
			// cups-pdf writes to ~/PDF of the user that printed, as the password file has it.
			string uid = Run("id", "-u").Trim();
			string home = File.ReadLines("/etc/passwd").Select(l => l.Split(':')).First(f => f[2] == uid)[5];
			var folder = new DirectoryInfo(Path.Combine(home, "PDF"));
			for (int i = 0; i < 300; i++)
			{
				FileInfo pdf = folder.Exists ? folder.GetFiles("*.pdf").FirstOrDefault(f => f.LastWriteTimeUtc >= start) : null;
				if (pdf != null && Run("lpstat", "-o") == "")
				{
					return pdf.FullName;
				}
				Thread.Sleep(100);
			}
			throw new Exception("The printer wrote no PDF to " + folder + " in 30 s. lpstat -o says: " + Run("lpstat", "-o"));
		}

		/// <summary>
		/// The job run with the print preview setting on; returns the page its preview showed.
		/// </summary>
		static Bitmap Previewed(EventHandler job)
		{
			TestUi.PreviewPage = null;
			DS10Constants.SetPrintPreview(true);
			Repainted();
			TestUi.Answering(() => job(null, EventArgs.Empty));
			DS10Constants.SetPrintPreview(false);
			Assert.NotNull(TestUi.PreviewPage);
			return TestUi.PreviewPage;
		}

		/// <summary>
		/// The main window drawn anew where a closed dialog was, as the window print copies the screen.
		/// </summary>
		static void Repainted()
		{
			Application.DoEvents();
			TestUi.Main.Refresh();
		}

		/// <summary>
		/// Text lines that end with the values, one a line, as pdftotext lays out the report.
		/// </summary>
		static string Rows(string[] values)
		{
			return string.Join("\n", values.Select(v => ".* " + Regex.Escape(v)));
		}

		/// <summary>
		/// True when the page's value column (x 393 to 593) holds between y and y + height just the
		/// text, as the report's bold font of that size draws it (the first pixel row is left out:
		/// the all-pots page draws a line there).
		/// </summary>
		static bool Shows(Bitmap page, string text, int size, int y, int height)
		{
			using (var font = new Font(SystemFonts.DefaultFont.Name, size, FontStyle.Bold, GraphicsUnit.Point))
			using (var expected = new Bitmap(200, height))
			using (Graphics g = Graphics.FromImage(expected))
			{
				g.Clear(Color.White);
				g.DrawString(text, font, Brushes.Black, 0, 0);
				Func<Color, bool> ink = c => c.ToArgb() != Color.White.ToArgb();
				return Enumerable.Range(200, 200 * (height - 1)).All(i => ink(expected.GetPixel(i % 200, i / 200)) == ink(page.GetPixel(393 + i % 200, y + i / 200)));
			}
		}

		/// <summary>
		/// The mean colour of 32 x 32 points spread evenly over the area.
		/// </summary>
		static Color Mean(Bitmap image, Rectangle area)
		{
			Color[] samples = Enumerable.Range(0, 32 * 32).Select(i => image.GetPixel(area.X + area.Width * (i % 32) / 32, area.Y + area.Height * (i / 32) / 32)).ToArray();
			return Color.FromArgb((int)samples.Average(c => c.R), (int)samples.Average(c => c.G), (int)samples.Average(c => c.B));
		}

		static string Run(string file, string arguments)
		{
			var start = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
			using (Process process = Process.Start(start))
			{
				string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}
	}
}
