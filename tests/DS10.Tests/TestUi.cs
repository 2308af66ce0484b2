using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The program keeps its state in statics (DS10Constants), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DS10.Tests
{
	/// <summary>
	/// Reaches the program the way a user does: one MainForm for the whole run, as Program starts
	/// it, whose controls are clicked and typed into through the handlers the program attached.
	/// </summary>
	static class TestUi
	{
		static MainForm mMain;

		/// <summary>
		/// The main window, started once per run on a fresh home folder (test.runsettings sets
		/// HOME), so its first start writes the INI file and the tables with their defaults. The
		/// tables can be read only once per process, so every test shares this window.
		/// </summary>
		public static MainForm Main
		{
			get
			{
				if (mMain == null)
				{
					Assert.Contains("ds10-tests", Home);
					if (Directory.Exists(Path.Combine(Home, "ixmetor")))
					{
						Directory.Delete(Path.Combine(Home, "ixmetor"), true);
					}
					mMain = new MainForm();
					mMain.Show();
					Application.DoEvents();
				}
				return mMain;
			}
		}

		public static string Home
		{
			get { return Environment.GetFolderPath(Environment.SpecialFolder.Personal); }
		}

		public static string DataFolder
		{
			get { return Path.Combine(Home, "ixmetor", "DS-10S"); }
		}

		public static Tab1_Form Tab1 { get { return Get<Tab1_Form>(Get<TabCtrl_UserControl>(Main, "mCtrl"), "mTab1"); } }
		public static Tab2_Form Tab2 { get { return Get<Tab2_Form>(Get<TabCtrl_UserControl>(Main, "mCtrl"), "mTab2"); } }

		/// <summary>
		/// Clicks a tab of the tab strip: 0 measurement, 1 settings.
		/// </summary>
		public static void ShowTab(int tab)
		{
			Get<Button[]>(Get<TabCtrl_UserControl>(Main, "mCtrl"), "mTabButton")[tab].PerformClick();
			Application.DoEvents();
		}

		public static T Get<T>(object owner, string field)
		{
			return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		public static object Call(object owner, string method, params object[] args)
		{
			return owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(owner, args);
		}

		/// <summary>
		/// Left click on a cell of a list view, then the key that ends the in-place editor.
		/// </summary>
		public static void EditCell(object owner, string handler, ListView list, int row, int column, string text, Keys key)
		{
			var cell = list.Items[row].SubItems[column].Bounds;
			Call(owner, handler, list, new MouseEventArgs(MouseButtons.Left, 1, cell.X + 3, cell.Y + 3, 0));
			TextBox box = list.Controls.OfType<TextBox>().Last();
			box.Text = text;
			Call(box, "textbox_KeyDown", box, new KeyEventArgs(key));
		}

		/// <summary>
		/// The page that the last print preview answered by Answering showed.
		/// </summary>
		public static Bitmap PreviewPage;

		/// <summary>
		/// Runs a job that opens modal windows and answers each as a user would: a file dialog gets
		/// fileName and its Open or Save button, a print dialog its OK button, a print preview is
		/// closed once it has drawn its page (kept in PreviewPage), any other window (a message
		/// box) is closed. Returns the text of each message box answered, in order.
		/// </summary>
		public static List<string> Answering(Action job, string fileName = null)
		{
			var messages = new List<string>();
			var timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
				if (dialog == null)
				{
					return;
				}
				if (dialog is PrintPreviewDialog)
				{
					var pages = Get<PreviewPageInfo[]>(dialog.Controls.OfType<PrintPreviewControl>().Single(), "page_infos");
					if (pages != null)
					{
						PreviewPage = new Bitmap(pages[0].Image);
						dialog.Close();
					}
					return;
				}
				Button accept = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Open" || b.Text == "Save");
				if (accept != null)
				{
					dialog.Controls.OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox)).Text = fileName;
					accept.PerformClick();
					return;
				}
				FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				if (text == null && dialog.AcceptButton is Button ok && ok.Text == "OK")
				{
					ok.PerformClick();
					return;
				}
				messages.Add(text == null ? dialog.Text : (string)text.GetValue(dialog));
				dialog.Close();
			};
			timer.Start();
			try
			{
				job();
			}
			finally
			{
				timer.Stop();
			}
			return messages;
		}

		/// <summary>
		/// A measurement of n samples at 100 ms put in the receive buffer, as a reception leaves it.
		/// Channel 3 steps up and down every 10 samples, so it makes stages.
		/// </summary>
		public static void Measurement(int n)
		{
			ushort[,] pf = DS10Constants.GetRcvBuff_PF();
			for (int i = 0; i < n; i++)
			{
				pf[0, i] = (ushort)(250 + i * 10);
				pf[1, i] = (ushort)(250 + i * 5);
				pf[2, i] = (ushort)((i / 10) % 2 == 1 ? 64000 : 0);
				pf[3, i] = 0;
			}
			DS10Constants.SetSamplingTime(100);
			DS10Constants.SetRcvDataSize(n);
			DS10Constants.GetAnalyzeDataItem().setItem(0, new[] { "160", "21", "231", "10", "10", "10", "10" });
		}

		/// <summary>
		/// The measurement saved through the program's own Save, into a new file; returns its path.
		/// </summary>
		public static string SavedMeasurement(int n)
		{
			Measurement(n);
			string path = Path.Combine(Home, "measurement-" + Guid.NewGuid().ToString("N") + ".txt");
			Answering(() => Main.MeasureDataSave(null, EventArgs.Empty), path);
			return path;
		}
	}
}
