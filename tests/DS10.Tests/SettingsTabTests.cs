/*
 * Tests for the settings tab that drive its user controls as a user would. They fetch private
 * controls by field name through TestUi, edit list view cells through the controls' own
 * mouse-click and key handlers, and press buttons. They then read the results back from
 * AnalyzeDataItem, from INIFileIO, from a table CSV file and from the registry. All of this state
 * lives in statics shared with the other test classes, so some tests put back the pot index or
 * flags they changed.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace DS10.Tests
{
	/// <summary>
	/// Tab 2 (judgement values, oven information, settings, graph settings) and what the exit
	/// keeps of it.
	/// </summary>
	public class SettingsTabTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test here starts with tab index 1
		/// shown.
		/// </summary>
		public SettingsTabTests()
		{
			TestUi.ShowTab(1);
		}

		[Fact]
		public void JudgementValueEditedInPlaceReachesThePotsTable()
		{
			AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
			var ctrl = TestUi.Get<SetJudgmentValue_UserControl>(TestUi.Tab2, "mCtrl2");
			// Pot 2 is selected before InitUserCtrl, so the list shows pot 2's judgement values,
			// not pot 1's.
			DS10Constants.SetPodNo_Index(1);
			ctrl.InitUserCtrl();
			ListView list = TestUi.Get<ListView>(ctrl, "listView1");

			// Column 1 holds the value and column 2 the range, as the checks on values[2] and
			// ranges[2] below show.
			TestUi.EditCell(ctrl, "listView1_MouseClick", list, 2, 1, "240", Keys.Enter);
			// Escape leaves the value as it was.
			TestUi.EditCell(ctrl, "listView1_MouseClick", list, 2, 2, "9", Keys.Escape);

			var values = new ArrayList();
			item.GetValue_DS10M(values);
			var ranges = new ArrayList();
			item.GetRange_DS10M(ranges);
			Assert.Equal("240", values[2]);
			// The range is still 5 because Escape threw away the typed "9".
			Assert.Equal("5", ranges[2]);
			Assert.Equal("240", list.Items[2].SubItems[1].Text);
			// Switching back to pot 1 restores the shared pot index and shows that pot 1's row 2
			// kept its default 230.
			DS10Constants.SetPodNo_Index(0);
			item.GetValue_DS10M(values);
			Assert.Equal("230", values[2]);
		}

		[Fact]
		public void OvenInfoEditedInPlaceReachesTheTables()
		{
			AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
			var ctrl = TestUi.Get<SetOvenInfo_UserControl>(TestUi.Tab2, "mCtrl3");
			ctrl.UpDateListView();
			ListView reflow = TestUi.Get<ListView>(ctrl, "listView1");
			ListView zones = TestUi.Get<ListView>(ctrl, "listView2");

			TestUi.EditCell(ctrl, "listView1_MouseClick", reflow, 1, 1, "Tanaka", Keys.Enter);
			TestUi.EditCell(ctrl, "listView1_MouseClick", reflow, 5, 1, "2", Keys.Enter);
			TestUi.EditCell(ctrl, "listView2_MouseClick", zones, 5, 1, "245", Keys.Enter);
			TestUi.EditCell(ctrl, "listView2_MouseClick", zones, 0, 2, "100", Keys.Enter);
			TestUi.EditCell(ctrl, "listView2_MouseClick", zones, 1, 2, "150", Keys.Enter);

			var temp = new ArrayList();
			item.GetTemp(temp);
			Assert.Equal("Tanaka", item.GetName());
			Assert.Equal("2", item.GetPreheatNumber());
			Assert.Equal("245", temp[5]);
			// Reflow row 6 is the computed full length, which the test expects to read 250 after
			// these edits.
			Assert.Equal("250", reflow.Items[6].SubItems[1].Text);

			// The full length is computed, and a Dip zone has no length: neither opens an editor.
			int editors = reflow.Controls.Count + zones.Controls.Count;
			// EditCell can't be used here because it expects a new TextBox. Counting the list
			// views' child controls before and after shows that no editor opened.
			Rectangle cell = reflow.Items[6].SubItems[1].Bounds;
			TestUi.Call(ctrl, "listView1_MouseClick", reflow, new MouseEventArgs(MouseButtons.Left, 1, cell.X + 3, cell.Y + 3, 0));
			cell = zones.Items[5].SubItems[2].Bounds;
			TestUi.Call(ctrl, "listView2_MouseClick", zones, new MouseEventArgs(MouseButtons.Left, 1, cell.X + 3, cell.Y + 3, 0));
			Assert.Equal(editors, reflow.Controls.Count + zones.Controls.Count);
		}

		[Fact]
		public void SettingsAndGraphSettingsAreKeptInTheIniFileAtExit()
		{
			var settings = TestUi.Get<Settings_UserControl>(TestUi.Tab2, "mCtrl4");
			var graph = TestUi.Get<GraphSettings_UserControl>(TestUi.Tab2, "mCtrl5");
			// Loads the current settings into the controls before they are changed.
			settings.UpDateListView();
			try
			{
				TestUi.Get<CheckBox>(settings, "checkBox_NG").Checked = false;
				TestUi.Get<RadioButton>(settings, "radioButton_Manual").Checked = true;
				TestUi.Get<NumericUpDown>(settings, "numericUpDown_CommNum").Value = 7;
				TestUi.Get<CheckBox>(settings, "checkBox_Decimal").Checked = false;
				TestUi.Get<CheckBox>(settings, "checkBox_Preview").Checked = true;
				// The settings are applied through button_Set. The graph up-downs and the date get
				// no button press, yet they are still expected in the files after exit.
				TestUi.Get<Button>(settings, "button_Set").PerformClick();
				TestUi.Get<NumericUpDown>(graph, "numericUpDown_XAxis").Value = 240;
				TestUi.Get<NumericUpDown>(graph, "numericUpDown_YAxis").Value = 300;
				DS10Constants.GetAnalyzeDataItem().SetDate("2026/12/14 10:00");

				// ExitApp and the closing handler are called through reflection instead of closing
				// the shared window, which later tests still use.
				TestUi.Call(TestUi.Main, "ExitApp");
				TestUi.Call(TestUi.Main, "MainForm_FormClosing", TestUi.Main, new FormClosingEventArgs(CloseReason.UserClosing, false));

				// Keys as ExitApp numbers them: 3 NG display, 11/12 COM port, 14 decimal point, 15 preview, 5/8 maxima.
				var ini = new INIFileIO();
				Assert.Equal(1, ini.ReadINIFileINT(3));
				Assert.Equal(1, ini.ReadINIFileINT(11));
				Assert.Equal(7, ini.ReadINIFileINT(12));
				Assert.Equal(0, ini.ReadINIFileINT(14));
				Assert.Equal(1, ini.ReadINIFileINT(15));
				Assert.Equal(240, ini.ReadINIFileINT(5));
				Assert.Equal(300, ini.ReadINIFileINT(8));
				Assert.Contains("2026/12/14 10:00", File.ReadAllText(Path.Combine(TestUi.DataFolder, "DBData", "Reflow_SetTbl2.csv")));
				// The COM port number is also expected under the current user's registry key.
				Assert.Equal(DS10Constants.GetCommPortNum(), Registry.CurrentUser.OpenSubKey("Software\\Ixmetor\\DS-10S").GetValue("COM Port"));
			}
			finally
			{
				// Restores the flags this test changed to the values PrintTests sets, so later
				// tests don't inherit manual port, no decimals or preview.
				DS10Constants.SetNGDisplay(true);
				DS10Constants.CommPortManualIs(false);
				DS10Constants.SetDecimalPoint(true);
				DS10Constants.SetPrintPreview(false);
			}
		}
	}
}
