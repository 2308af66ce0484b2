/*
 * Drives the main window and its first tab through the shared TestUi helpers, reaching private
 * controls, fields and handlers by name and checking what the program shows and stores. Each test
 * builds its data with TestUi.Measurement or TestUi.SavedMeasurement, acts on a control, then
 * reads back DS10Constants and the controls. Shared settings a test changes (language, dual graph,
 * all-pot judgement, selected pot) are set back before it ends, so later tests start from the
 * defaults.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace DS10.Tests
{
	/// <summary>
	/// The main window and tab 1: tabs, save and load, graph, pots and stages, comparison, list.
	/// </summary>
	public class MeasureTabTests
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so every test starts with tab 1 shown.
		/// </summary>
		public MeasureTabTests()
		{
			TestUi.ShowTab(0);
		}

		/// <summary>
		/// Reads the private chart "Prof" of a graph control on tab 1; "mCtrl3" is the main graph
		/// and "mCtrl6" the lower one that the comparison fills.
		/// </summary>
		static Chart Chart(string graph)
		{
			return TestUi.Get<Chart>(TestUi.Get<Graph_UserControl>(TestUi.Tab1, graph), "Prof");
		}

		/// <summary>
		/// Presses the button at this index of the owner's mButton array; on the control panel,
		/// index 2 saves, 3 loads and 6 toggles the comparison.
		/// </summary>
		static void Click(object owner, int button)
		{
			TestUi.Get<Button[]>(owner, "mButton")[button].PerformClick();
		}

		[Fact]
		public void StartShowsTheTabStripAndItsTabsSwitch()
		{
			var tabs = TestUi.Get<Button[]>(TestUi.Get<TabCtrl_UserControl>(TestUi.Main, "mCtrl"), "mTabButton");
			Assert.True(TestUi.Tab1.Visible);

			tabs[1].PerformClick();
			Assert.True(TestUi.Tab2.Visible);
			Assert.False(TestUi.Tab1.Visible);
			tabs[0].PerformClick();
			Assert.True(TestUi.Tab1.Visible);
			Assert.False(TestUi.Tab2.Visible);
			// Switching tabs back and forth leaves tab 1 inside the main window.
			Assert.Same(TestUi.Main, TestUi.Tab1.Parent);
		}

		[Fact]
		public void JapaneseAndChineseShowTheirOwnTexts()
		{
			var panel = TestUi.Get<CtrlPanel_UserControl>(TestUi.Tab1, "mCtrl2");
			// With no received samples the save button only reports that there is nothing to save,
			// so its message can be checked in language 1 and language 2.
			DS10Constants.SetRcvDataSize(0);
			try
			{
				TestUi.Main.ChangeLang(1);
				Assert.Equal(new[] { "保存する測定データがありません。" }, TestUi.Answering(() => Click(panel, 2)));
				TestUi.Main.ChangeLang(2);
				Assert.Equal(new[] { "没有可保存的测量数据。" }, TestUi.Answering(() => Click(panel, 2)));
			}
			finally
			{
				// In finally, so a failed assertion cannot leave later tests in another language.
				TestUi.Main.ChangeLang(0);
			}
		}

		[Fact]
		public void SaveWritesTheMeasurementFileLayout()
		{
			string path = TestUi.SavedMeasurement(30);

			string[] lines = File.ReadAllLines(path);
			Assert.Equal(new[] { "100", "100", "30", "", "160,21,231,10,10,10,10", "" }, lines.Take(6));
			Assert.Equal("0000.00,25.0,25.0,0.0,0.0", lines[6]);
			Assert.Equal("0001.00,35.0,30.0,6400.0,0.0", lines[16]);
			Assert.Equal(new[] { "[FileIO Version]", "110" }, lines.Skip(lines.Length - 2));

			// The pots' sections written straight to a file read as those in the saved one.
			var io = TestUi.Get<AnalyzeFileIO>(DS10Constants.GetAnalyzeDataItem(), "mAnalyzeFileIO");
			// Writes only the pot section; it must equal the 42 lines from "[DS10M_ANALYZE_SET]"
			// in the full save.
			Assert.True(io.saveDS10M_AnalyzeData_DS10S(path + ".pots"));
			Assert.Equal(lines.Skip(Array.IndexOf(lines, "[DS10M_ANALYZE_SET]")).Take(42), File.ReadAllLines(path + ".pots"));
		}

		[Fact]
		public void LoadFillsTheResultListAndDrawsTheGraph()
		{
			string path = TestUi.SavedMeasurement(40);
			TestUi.Measurement(5);
			// Pot 1 is filled with ones first, so the values checked after loading can only have
			// come from the file.
			DS10Constants.GetAnalyzeDataItem().setItem(0, new[] { "1", "1", "1", "1", "1", "1", "1" });

			// The load runs with path given as the answer, replacing the 5-sample measurement with
			// the saved 40-sample one.
			TestUi.Answering(() => Click(TestUi.Get<CtrlPanel_UserControl>(TestUi.Tab1, "mCtrl2"), 3), path);

			ListView list = TestUi.Get<ListView>(TestUi.Get<MeasureListView_UserControl>(TestUi.Tab1, "mCtrl"), "listView1");
			Assert.Equal(40, DS10Constants.GetRcvDataSize());
			Assert.Equal("160.0", list.Items[0].SubItems[1].Text);
			Assert.Equal("2.1", list.Items[1].SubItems[1].Text);
			Assert.Equal(40, Chart("mCtrl3").Series[0].Points.Count);
		}

		[Fact]
		public void GraphReadsOutThePointerAndItsMenuZoomsScalesAndDrawsTheCrossLine()
		{
			var graph = TestUi.Get<Graph_UserControl>(TestUi.Tab1, "mCtrl3");
			ChartArea area = Chart("mCtrl3").ChartAreas[0];
			// Middle of X and a third of Y, so the readout must hold both values converted back
			// from pixels, to one decimal.
			int x = (int)area.AxisX.ValueToPixelPosition((area.AxisX.Minimum + area.AxisX.Maximum) / 2);
			int y = (int)area.AxisY.ValueToPixelPosition((area.AxisY.Minimum + area.AxisY.Maximum) / 3);

			TestUi.Call(graph, "Prof_MouseMove", graph, new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
			string readout = TestUi.Get<ToolStripStatusLabel>(graph, "toolStripStatusLabel1").Text;
			Assert.Contains(string.Format("{0:F1}", area.AxisX.PixelPositionToValue(x)), readout);
			Assert.Contains(string.Format("{0:F1}", area.AxisY.PixelPositionToValue(y)), readout);

			// Each menu item is clicked twice: the second click must undo the first.
			TestUi.Call(graph, "contextMenuStrip_SubMenu1Click", graph, EventArgs.Empty);
			Assert.True(area.AxisX.ScaleView.Zoomable && area.CursorX.IsUserSelectionEnabled);
			TestUi.Call(graph, "contextMenuStrip_SubMenu1Click", graph, EventArgs.Empty);
			Assert.False(area.AxisX.ScaleView.Zoomable || area.CursorX.IsUserSelectionEnabled);

			bool auto = DS10Constants.IsGraphAuto();
			TestUi.Call(graph, "contextMenuStrip_SubMenu2Click", graph, EventArgs.Empty);
			Assert.NotEqual(auto, DS10Constants.IsGraphAuto());
			TestUi.Call(graph, "contextMenuStrip_SubMenu2Click", graph, EventArgs.Empty);
			Assert.Equal(auto, DS10Constants.IsGraphAuto());

			TestUi.Call(graph, "contextMenuStrip_SubMenu3Click", graph, EventArgs.Empty);
			Assert.True(TestUi.Get<bool>(graph, "mbOnGraphLine"));
			TestUi.Call(graph, "contextMenuStrip_SubMenu3Click", graph, EventArgs.Empty);
			Assert.False(TestUi.Get<bool>(graph, "mbOnGraphLine"));
		}

		[Fact]
		public void PotAndEachStageSetTheGraphRangeAndTheStageTable()
		{
			// Stages of 1 s every 2 s from 0.9 s: pot 1 holds the first five, pot 2 the next.
			TestUi.Measurement(220);
			TestUi.Tab1.UpDateListView();
			var select = TestUi.Get<SelectPotNum_UserControl>(TestUi.Tab1, "mCtrl4");
			ListView stages = TestUi.Get<ListView>(TestUi.Get<EachGraph_UserCtrl>(TestUi.Tab1, "mCtrl5"), "listView1");
			Axis x = Chart("mCtrl3").ChartAreas[0].AxisX;

			// Each stage is 1 s, starting at 0.9 s every 2 s; pot 2's first stage is the sixth,
			// 0.9 + 5 × 2 = 10.9 to 11.9 s, inside its 10 to 20 s range.
			TestUi.Get<CheckBox>(select, "checkBox_EachGraph").Checked = true;
			Assert.Equal(new[] { 0.0, 10.0 }, new[] { x.Minimum, x.Maximum });
			TestUi.Get<NumericUpDown>(select, "numericUpDown1").Value = 2;
			Assert.Equal(1, DS10Constants.GetPodNo_Index());
			Assert.Equal(new[] { 10.0, 20.0 }, new[] { x.Minimum, x.Maximum });
			Assert.Equal(new[] { "Line1", "10.9", "11.9", "1" }, stages.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));

			// Unchecked, the axis goes back to the whole measurement, 0 to 60 s.
			TestUi.Get<CheckBox>(select, "checkBox_EachGraph").Checked = false;
			TestUi.Get<NumericUpDown>(select, "numericUpDown1").Value = 1;
			Assert.Equal(new[] { 0.0, 60.0 }, new[] { x.Minimum, x.Maximum });
		}

		[Fact]
		public void CompareLoadsASecondFileIntoTheLowerGraphAndClosesIt()
		{
			string path = TestUi.SavedMeasurement(50);
			TestUi.Measurement(20);
			TestUi.Tab1.UpDateListView();
			// Set before InitUserCtrl so the tab's controls are set up for two graphs; set back at
			// the end.
			DS10Constants.IS_DUAL_GRAPH_USE = true;
			TestUi.Tab1.InitUserCtrl();
			var panel = TestUi.Get<CtrlPanel_UserControl>(TestUi.Tab1, "mCtrl2");
			var lower = TestUi.Get<Graph_UserControl>(TestUi.Tab1, "mCtrl6");

			// The first click loads the 50-sample file into the lower graph and leaves the main
			// graph's 20 points; the second closes it.
			TestUi.Answering(() => Click(panel, 6), path);
			Assert.True(lower.Visible);
			Assert.Equal(50, Chart("mCtrl6").Series[0].Points.Count);
			Assert.Equal(20, Chart("mCtrl3").Series[0].Points.Count);

			Click(panel, 6);
			Assert.False(lower.Visible);
			DS10Constants.IS_DUAL_GRAPH_USE = false;
		}

		[Fact]
		public void AllPotsSwitchesTheResultListToTheJudgementOfEachPot()
		{
			TestUi.Measurement(20);
			TestUi.Tab1.UpDateListView();
			var select = TestUi.Get<SelectPotNum_UserControl>(TestUi.Tab1, "mCtrl4");
			var values = TestUi.Get<MeasureListView_UserControl>(TestUi.Tab1, "mCtrl");
			var judge = TestUi.Get<MeasureAllJudge_UserCtrl2>(TestUi.Tab1, "mCtrl1_3");

			// Checking all-judge swaps the value list for one judgement row per pot.
			TestUi.Get<CheckBox>(select, "checkBox_AllJudge").Checked = true;
			Assert.True(DS10Constants.IS_PRINT_ALL_JUDGE);
			Assert.True(judge.Visible && !values.Visible);
			ListView list = TestUi.Get<ListView>(judge, "listView1");
			// Pot 1 holds values within the defaults, pots 2 to 5 hold nothing.
			Assert.Equal(new[] { "OK", "NG", "NG", "NG", "NG" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));

			TestUi.Get<CheckBox>(select, "checkBox_AllJudge").Checked = false;
			Assert.True(values.Visible && !judge.Visible);
		}
	}
}
