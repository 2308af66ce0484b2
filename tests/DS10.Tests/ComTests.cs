using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DS10.Tests
{
	/// <summary>
	/// Receiving from the unit and clearing its memory, against the stand-in in stubs/ds10-unit,
	/// and the layouts of the unit's status line.
	/// </summary>
	public class ComTests
	{
		public ComTests()
		{
			TestUi.ShowTab(0);
		}

		/// <summary>
		/// The stand-in serving a measurement of n samples at 50 ms, linked as /dev/ttyUSB9 for the
		/// automatic search and, with com, as COMcom in the folder the tests run in.
		/// </summary>
		sealed class Unit : IDisposable
		{
			readonly Process mProcess;

			public Unit(string file, int com = 0)
			{
				string script = Path.GetDirectoryName(typeof(ComTests).Assembly.Location);
				while (!File.Exists(Path.Combine(script, "stubs", "ds10-unit", "ds10_unit.py")))
				{
					script = Path.GetDirectoryName(script);
				}
				script = Path.Combine(script, "stubs", "ds10-unit", "ds10_unit.py");
				string args = string.Format("\"{0}\" --file \"{1}\"", script, file);
				if (com > 0)
				{
					args += string.Format(" --com {0} --com-dir \"{1}\"", com, Environment.CurrentDirectory);
				}
				mProcess = Process.Start(new ProcessStartInfo("python3", args) { UseShellExecute = false, RedirectStandardError = true });
				mProcess.ErrorDataReceived += delegate { };
				mProcess.BeginErrorReadLine();
				for (int i = 0; i < 100 && !File.Exists("/dev/ttyUSB9"); i++)
				{
					Thread.Sleep(50);
				}
				Assert.True(File.Exists("/dev/ttyUSB9"), "the ds10-unit stand-in did not start");
			}

			/// <summary>
			/// The unit falls silent: it sends nothing more but its port stays open.
			/// </summary>
			public void Stop()
			{
				Process.Start("kill", "-STOP " + mProcess.Id).WaitForExit();
			}

			public void Dispose()
			{
				// SIGTERM, so it removes its links.
				Process.Start("kill", "-CONT " + mProcess.Id).WaitForExit();
				Process.Start("kill", mProcess.Id.ToString()).WaitForExit();
				mProcess.WaitForExit(5000);
			}
		}

		static string UnitFile(int n)
		{
			string path = TestUi.SavedMeasurement(n);
			string[] lines = File.ReadAllLines(path);
			lines[1] = "50";
			File.WriteAllLines(path, lines);
			return path;
		}

		/// <summary>
		/// Receive as the button starts it, waiting for the progress window to close; returns the
		/// messages shown. During the wait, tick is called every 20 ms.
		/// </summary>
		static string[] Receive(Action tick = null)
		{
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			return TestUi.Answering(() =>
			{
				TestUi.Main.DataReceive(null, EventArgs.Empty);
				Assert.NotNull(TestUi.Get<Form_CommProgress>(TestUi.Main, "mProgressForm"));
				for (int i = 0; i < 1000 && TestUi.Get<Form_CommProgress>(TestUi.Main, "mProgressForm") != null; i++)
				{
					Application.DoEvents();
					Thread.Sleep(20);
					if (tick != null)
					{
						tick();
					}
				}
			}).ToArray();
		}

		/// <summary>
		/// A job of the unit's link run off the window's thread, as Receive runs it; false when it
		/// has not ended within 10 s.
		/// </summary>
		static bool Ends(Func<object> job, out object result)
		{
			var task = System.Threading.Tasks.Task.Run(job);
			TestUi.Answering(() =>
			{
				for (int i = 0; i < 500 && !task.IsCompleted; i++)
				{
					Application.DoEvents();
					Thread.Sleep(20);
				}
			});
			result = task.IsCompleted ? task.Result : null;
			return task.IsCompleted;
		}

		[Fact]
		public void ReceiveBringsTheUnitsMeasurementAndClearMemoryEmptiesIt()
		{
			string file = UnitFile(60);
			TestUi.Measurement(5);
			using (new Unit(file))
			{
				Assert.Equal(new[] { "The measurement was received." }, Receive());

				// The program counts one all-zero sample past those the unit sends.
				ushort[,] pf = DS10Constants.GetRcvBuff_PF();
				Assert.Equal(61, DS10Constants.GetRcvDataSize());
				Assert.Equal(50, DS10Constants.GetSamplingTime());
				Assert.Equal(new ushort[] { 840, 545, 64000, 0 }, new[] { pf[0, 59], pf[1, 59], pf[2, 59], pf[3, 59] });
				Assert.Equal("/dev/ttyUSB9", DS10Constants.PORT_NAME);
				// The status line carries pot 1 only; the other pots are filled with zeros.
				ListView list = TestUi.Get<ListView>(TestUi.Get<MeasureListView_UserControl>(TestUi.Tab1, "mCtrl"), "listView1");
				Assert.Equal(new[] { "160.0", "2.1", "231.0", "1.0" }, list.Items.Cast<ListViewItem>().Take(4).Select(i => i.SubItems[1].Text));
				DS10Constants.SetPodNo_Index(1);
				Assert.Equal("0", DS10Constants.GetAnalyzeDataItem().getItem(0));
				DS10Constants.SetPodNo_Index(0);

				TestUi.Main.MemoryUnitDataClear(null, EventArgs.Empty);
				Receive();
				Assert.Equal(1, DS10Constants.GetRcvDataSize());
			}
		}

		[Fact]
		public void ManualPortIsOpenedAndAWrongOneFallsBackToTheSearch()
		{
			DS10Constants.CommPortManualIs(true);
			try
			{
				using (new Unit(UnitFile(10), 5))
				{
					DS10Constants.SetCommNum(5);
					Receive();
					Assert.Equal("COM5", DS10Constants.PORT_NAME);
					Assert.Equal(11, DS10Constants.GetRcvDataSize());

					DS10Constants.SetCommNum(7);
					Receive();
					Assert.Equal("/dev/ttyUSB9", DS10Constants.PORT_NAME);
					Assert.Equal(11, DS10Constants.GetRcvDataSize());
				}
			}
			finally
			{
				DS10Constants.CommPortManualIs(false);
			}
		}

		[Fact]
		public void AUnitThatFallsSilentEndsTheReception()
		{
			string file = UnitFile(3000);
			TestUi.Measurement(5);
			// Silent in mid-transfer: the reception ends as failed.
			using (var unit = new Unit(file))
			{
				bool stopped = false;
				Assert.Equal(new[] { "The measurement could not be received." }, Receive(() =>
				{
					if (!stopped && DS10Constants.GetProgressValue() > 500)
					{
						unit.Stop();
						stopped = true;
					}
				}));
				Assert.Equal(0, DS10Constants.GetRcvDataSize());
			}
			// The unit's link used directly.
			ComDS10 com = TestUi.Get<ComDS10>(TestUi.Main, "mCom");
			string port = "/dev/ttyUSB9";
			object result;
			// Abort while the silent unit is awaited.
			using (var unit = new Unit(file))
			{
				unit.Stop();
				Assert.True(com.DS10Open(ref port));
				var line = TestUi.Get<System.IO.Ports.SerialPort>(com, "mPort");
				DS10Constants.CommPortStopIs(true);
				Assert.True(Ends(() => TestUi.Call(com, "CommRead", line, new byte[2], 0, 2, 1000), out result), "the read went on after Abort");
				Assert.False((bool)result);
				DS10Constants.CommPortStopIs(false);
				line.Close();
			}
			// No end of line to the status request.
			using (var unit = new Unit(file))
			{
				unit.Stop();
				Assert.True(com.DS10Open(ref port));
				Assert.True(Ends(() => TestUi.Call(com, "SendCmdBAndRcvData"), out result), "the status line was awaited for ever");
				Assert.False((bool)result);
				TestUi.Get<System.IO.Ports.SerialPort>(com, "mPort").Close();
			}
			// Silent in mid-transfer, through the unit's other download.
			using (var unit = new Unit(file))
			{
				Assert.True(com.DS10Open(ref port));
				Assert.True(Ends(() =>
				{
					System.Threading.Tasks.Task.Delay(1500).ContinueWith(_ => unit.Stop());
					return TestUi.Call(com, "DataReceptionPF", port);
				}, out result), "the download was awaited for ever");
				Assert.False((bool)result);
			}
		}

		[Fact]
		public void StatusLineLayoutsFillThePots()
		{
			object com = TestUi.Get<ComDS10>(TestUi.Main, "mCom");
			AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
			Func<int, string[]> pot = p =>
			{
				DS10Constants.SetPodNo_Index(p);
				return Enumerable.Range(0, 7).Select(item.getItem).ToArray();
			};

			// Decimal layout, two pots: the rest are zeros.
			TestUi.Call(com, "SendCmdBAndRcvData2", ":b-077.7-1-111-012.2-133-144-155-166-2-211-022.2-233-244-255-266\r");
			Assert.Equal(new[] { "077.7", "111", "012.2", "133", "144", "155", "166" }, pot(0));
			Assert.Equal(new[] { "077.7", "211", "022.2", "233", "244", "255", "266" }, pot(1));
			Assert.Equal(Enumerable.Repeat("0", 7), pot(2));

			// Single-result layout: pot 1 only, dip time in tenths.
			Assert.True((bool)TestUi.Call(com, "ReceiveCommData_PF", ":b-160021231010011012013\r"));
			Assert.Equal(new[] { "160", "2.1", "231", "10", "11", "12", "13" }, pot(0));
			Assert.Equal(Enumerable.Repeat("0", 7), pot(1));

			// A short line gives zeros everywhere.
			Assert.False((bool)TestUi.Call(com, "ReceiveCommData_PF", ":b-1"));
			Assert.Equal(Enumerable.Repeat("0", 7), pot(0));
			DS10Constants.SetPodNo_Index(0);
		}
	}
}
