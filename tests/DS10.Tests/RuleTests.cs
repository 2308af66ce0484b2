using System;
using System.IO;
using System.Linq;
using Xunit;

namespace DS10.Tests
{
	/// <summary>
	/// The rules the program rests on: judgement per range type, the measurement file reader's
	/// versions and short rows, the stage segmentation, the tables, the INI file.
	/// </summary>
	public class RuleTests
	{
		[Fact]
		public void JudgementFollowsTheRangeTypeOfTheItem()
		{
			MainForm main = TestUi.Main;
			AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
			DS10Constants.SetPodNo_Index(4);
			try
			{
				// Pot 5, preheat: 160 ± 5.
				Assert.True(item.IsJudgement(5, 0, "155") && item.IsJudgement(5, 0, "165"));
				Assert.False(item.IsJudgement(5, 0, "154.9") || item.IsJudgement(5, 0, "165.1"));
				Assert.False(item.IsJudgement(5, 0, null));

				item.SetRangeType_DS10M(0, "1");	// upper limit
				Assert.True(item.IsJudgement(5, 0, "160") && !item.IsJudgement(5, 0, "160.1"));
				item.SetRangeType_DS10M(0, "2");	// lower limit
				Assert.True(item.IsJudgement(5, 0, "160") && !item.IsJudgement(5, 0, "159.9"));
				item.SetRangeType_DS10M(0, "3");	// not used: always passes, not shown
				Assert.True(item.IsJudgement(5, 0, "0") && !item.IsJudgeDisplay(5, 0));
				Assert.True(item.IsJudgeDisplay(5, 1));
			}
			finally
			{
				item.SetRangeType_DS10M(0, "0");
				DS10Constants.SetPodNo_Index(0);
			}
		}

		[Fact]
		public void MeasurementFileVersionsAreCheckedAndShortRowsRead()
		{
			string path = TestUi.SavedMeasurement(12);
			string[] lines = File.ReadAllLines(path);
			var file = new FileIO();

			File.WriteAllLines(path, new[] { "2" }.Concat(lines.Skip(1)));
			Assert.Equal(new[] { "This file was saved by an older version and cannot be read." },
				TestUi.Answering(() => Assert.False(file.ReadMeasurementFile_DS10M(path))));
			File.WriteAllLines(path, new[] { "x" }.Concat(lines.Skip(1)));
			Assert.Equal(new[] { "This file is not a DS-10S measurement file." },
				TestUi.Answering(() => Assert.False(file.ReadMeasurementFile_DS10M(path))));

			// Row 0 without channel 4 reads it as 0; the blank row 5 ends the samples early and
			// leaves the buffer behind it as it was.
			lines[6] = "0000.00,25.0,25.0,6400.0";
			lines[11] = "";
			File.WriteAllLines(path, lines);
			ushort[,] pf = DS10Constants.GetRcvBuff_PF();
			pf[3, 0] = 7;
			pf[0, 5] = 7;
			Assert.True(file.ReadMeasurementFile_DS10M(path));
			Assert.Equal(new ushort[] { 250, 250, 64000, 0 }, new[] { pf[0, 0], pf[1, 0], pf[2, 0], pf[3, 0] });
			Assert.Equal(7, pf[0, 5]);
			Assert.Equal(12, DS10Constants.GetRcvDataSize());

			// A pot's dip time written with a point is in seconds, for pot 2 as for pot 1.
			lines[Array.IndexOf(lines, "[DS10M_MEASURE_ANALYZE_DATA]") + 2] = "160,2.5,231,10,10,10,10";
			File.WriteAllLines(path, lines);
			Assert.True(file.ReadMeasurementFile_DS10M(path));
			DS10Constants.SetPodNo_Index(1);
			Assert.Equal("25", DS10Constants.GetAnalyzeDataItem().getItem(1));
			DS10Constants.SetPodNo_Index(0);
		}

		[Fact]
		public void EachGraphStagesRunFromARiseToTheNextFall()
		{
			MainForm main = TestUi.Main;
			ushort[,] pf = DS10Constants.GetRcvBuff_PF();
			ushort[] dip1 = { 0, 0, 5, 5, 0, 0, 7, 7, 7, 0 };
			ushort[] dip2 = { 4, 4, 4, 4, 4, 0, 0, 0, 0, 0 };
			for (int i = 0; i < dip1.Length; i++)
			{
				pf[2, i] = dip1[i];
				pf[3, i] = dip2[i];
			}
			DS10Constants.SetRcvDataSize(dip1.Length);

			main.SetEachGraph();

			// Channel 3 gives 1-3 and 5-8; channel 4 falls at 4 with no rise before it (start 0).
			EachGraph each = main.GetEachGraph();
			Assert.Equal(3, each.GetSize());
			var stages = new System.Collections.ArrayList();
			DS10Constants.SetSamplingTime(1000);
			each.GetPotData(0, stages);
			Assert.Equal(new[] { "1", "3", "2", "0", "4", "4", "5", "8", "3" }, stages.Cast<string>());

			// Channel 3 high at the start falls at 0, a stage of no length that keeps its place;
			// channel 4 rises at 2 inside channel 3's pulse 1-4 and falls at 6.
			dip1 = new ushort[] { 5, 0, 5, 5, 5, 0, 0, 0, 0, 0 };
			dip2 = new ushort[] { 0, 0, 0, 4, 4, 4, 4, 0, 0, 0 };
			for (int i = 0; i < dip1.Length; i++)
			{
				pf[2, i] = dip1[i];
				pf[3, i] = dip2[i];
			}
			main.SetEachGraph();
			each.GetPotData(0, stages);
			Assert.Equal(new[] { "0", "0", "0", "1", "4", "3", "2", "6", "4" }, stages.Cast<string>());
		}

		[Fact]
		public void ATableWithAShortRowIsReplacedByItsDefaults()
		{
			MainForm main = TestUi.Main;
			File.WriteAllLines(Path.Combine(TestUi.DataFolder, "DBData", "Analyze_SetTbl.csv"),
				new[] { "ID,Title,Value,Range,RangeType,Unit", "1,Preheat,170,5,0,0", "2,DipTime" });
			var io = new AnalyzeFileIO();
			Assert.Equal(new[] { "ReadCSVtoTable Error." }, TestUi.Answering(() => io.Read()));
			var values = new System.Collections.ArrayList();
			io.getValueFromAnalyzeSetTbl(values);
			Assert.Equal(new[] { "160", "2.0", "230", "1.0", "1.0", "1.0", "1.0" }, values.Cast<string>());
		}

		[Fact]
		public void IniFileStartsWithTheDefaultsAndKeepsWhatIsWritten()
		{
			MainForm main = TestUi.Main;
			string ini = File.ReadAllText(Path.Combine(TestUi.DataFolder, "DS-10S.ini"));
			Assert.Contains("[GRAPH]", ini);
			Assert.Contains("X_INT=10", ini);

			Assert.True(Directory.Exists(Path.Combine(TestUi.DataFolder, "Data")));

			var file = new INIFileIO();
			file.WriteINIFile(13, "9");
			file.Write();
			Assert.Equal(9, new INIFileIO().ReadINIFileINT(13));

			// A first start on a simplified Chinese system chooses Chinese (2) as the language.
			string path = Path.Combine(TestUi.DataFolder, "DS-10S.ini");
			var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			File.Move(path, path + ".kept");
			try
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("zh-CN");
				Assert.Equal(2, new INIFileIO().ReadINIFileINT(2));
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
				File.Delete(path);
				File.Move(path + ".kept", path);
			}
		}
	}
}
