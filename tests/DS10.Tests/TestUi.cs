using System;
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
	/// Reaches the controls the way a user does: shows them in a form, clicks and types through
	/// the handlers the program attached.
	/// </summary>
	static class TestUi
	{
		static bool mRead;

		/// <summary>
		/// The judgement, oven and reflow tables, read once per run from fresh defaults in the
		/// tests' own home folder (test.runsettings sets HOME).
		/// </summary>
		public static AnalyzeDataItem Tables()
		{
			if (!mRead)
			{
				mRead = true;
				string home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				Assert.Contains("ds10-tests", home);
				if (Directory.Exists(Path.Combine(home, "ixmetor")))
				{
					Directory.Delete(Path.Combine(home, "ixmetor"), true);
				}
				DS10Constants.GetAnalyzeDataItem().Read();
			}
			return DS10Constants.GetAnalyzeDataItem();
		}

		public static Form Show(Control control)
		{
			Form form = new Form();
			form.SetBounds(0, 0, 1000, 600);
			form.Controls.Add(control);
			form.Show();
			Application.DoEvents();
			return form;
		}

		public static T Get<T>(object owner, string field)
		{
			return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		public static object Call(object owner, string method, params object[] args)
		{
			return owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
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
	}
}
