using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace DS10.Tests
{
	/// <summary>
	/// The controls of tab 1 and tab 2 that read and write the program's own data.
	/// </summary>
	public class ScreenControlTests
	{
		[Fact]
		public void ResultListShowsThePotsValuesAndMarksNgInRed()
		{
			AnalyzeDataItem item = TestUi.Tables();
			DS10Constants.SetPodNo_Index(0);
			DS10Constants.SetNGDisplay(true);
			// Dip time is held in tenths: 25 is 2.5 sec, outside the default 2.0 ± 0.2.
			item.setItem(0, new[] { "160", "25", "230", "10", "10", "10", "10" });

			var ctrl = new MeasureListView_UserControl();
			using (TestUi.Show(ctrl))
			{
				ctrl.UpDateListView_DS10M();
				ListView list = TestUi.Get<ListView>(ctrl, "listView1");

				Assert.Equal("160.0", list.Items[0].SubItems[1].Text);
				Assert.Equal("155 - 165", list.Items[0].SubItems[2].Text);
				Assert.NotEqual(Color.Red, list.Items[0].SubItems[1].ForeColor);
				Assert.Equal("2.5", list.Items[1].SubItems[1].Text);
				Assert.Equal(Color.Red, list.Items[1].SubItems[1].ForeColor);
			}
		}

		[Fact]
		public void JudgementValueEditedInPlaceReachesTheTable()
		{
			AnalyzeDataItem item = TestUi.Tables();
			DS10Constants.SetPodNo_Index(1);
			var ctrl = new SetJudgmentValue_UserControl();
			using (TestUi.Show(ctrl))
			{
				ListView list = TestUi.Get<ListView>(ctrl, "listView1");
				TestUi.EditCell(ctrl, "listView1_MouseClick", list, 2, 1, "240", Keys.Enter);
				// Escape leaves the value as it was.
				TestUi.EditCell(ctrl, "listView1_MouseClick", list, 2, 2, "9", Keys.Escape);

				var values = new ArrayList();
				item.GetValue_DS10M(values);
				var ranges = new ArrayList();
				item.GetRange_DS10M(ranges);
				Assert.Equal("240", values[2]);
				Assert.Equal("5", ranges[2]);
				Assert.Equal("240", list.Items[2].SubItems[1].Text);
			}
		}

		[Fact]
		public void OvenInfoEditedInPlaceReachesTheTables()
		{
			AnalyzeDataItem item = TestUi.Tables();
			var ctrl = new SetOvenInfo_UserControl();
			using (TestUi.Show(ctrl))
			{
				ctrl.UpdateListViewSize(540, 300);
				ctrl.UpDateListView();
				ListView reflow = TestUi.Get<ListView>(ctrl, "listView1");
				ListView zones = TestUi.Get<ListView>(ctrl, "listView2");

				TestUi.EditCell(ctrl, "listView1_MouseClick", reflow, 1, 1, "Tanaka", Keys.Enter);
				TestUi.EditCell(ctrl, "listView1_MouseClick", reflow, 5, 1, "2", Keys.Enter);
				TestUi.EditCell(ctrl, "listView2_MouseClick", zones, 1, 1, "185", Keys.Enter);
				TestUi.EditCell(ctrl, "listView2_MouseClick", zones, 0, 2, "100", Keys.Enter);
				TestUi.EditCell(ctrl, "listView2_MouseClick", zones, 1, 2, "150", Keys.Enter);

				var temp = new ArrayList();
				item.GetTemp(temp);
				Assert.Equal("Tanaka", item.GetName());
				Assert.Equal("2", item.GetPreheatNumber());
				Assert.Equal("185", temp[1]);
				Assert.Equal(250, item.GetFullLength(2));
				// The full length row follows the zones and is not edited itself.
				Assert.Equal("250", reflow.Items[6].SubItems[1].Text);
				int editors = reflow.Controls.Count;
				Rectangle cell = reflow.Items[6].SubItems[1].Bounds;
				TestUi.Call(ctrl, "listView1_MouseClick", reflow, new MouseEventArgs(MouseButtons.Left, 1, cell.X + 3, cell.Y + 3, 0));
				Assert.Equal(editors, reflow.Controls.Count);
			}
		}

		[Fact]
		public void SettingsApplyWritesThroughTheSetters()
		{
			var ctrl = new Settings_UserControl();
			using (TestUi.Show(ctrl))
			{
				TestUi.Get<ComboBox>(ctrl, "comboBox_Lang").SelectedIndex = 1;
				TestUi.Get<CheckBox>(ctrl, "checkBox_NG").Checked = false;
				TestUi.Get<RadioButton>(ctrl, "radioButton_Manual").Checked = true;
				TestUi.Get<NumericUpDown>(ctrl, "numericUpDown_CommNum").Value = 7;
				TestUi.Get<CheckBox>(ctrl, "checkBox_Decimal").Checked = false;
				TestUi.Get<CheckBox>(ctrl, "checkBox_Preview").Checked = true;
				TestUi.Get<Button>(ctrl, "button_Set").PerformClick();

				Assert.Equal(1, DS10Constants.OS_LANG);
				Assert.False(DS10Constants.isNGDsiplay());
				Assert.True(DS10Constants.IsCommPortManual());
				Assert.Equal(7, DS10Constants.GetCommNum());
				Assert.False(DS10Constants.IsDecimalPoint());
				Assert.True(DS10Constants.IsPrintPreview());

				DS10Constants.OS_LANG = 0;
				DS10Constants.SetNGDisplay(true);
				DS10Constants.CommPortManualIs(false);
				DS10Constants.SetDecimalPoint(true);
				DS10Constants.SetPrintPreview(false);
			}
		}
	}
}
