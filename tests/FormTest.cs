extern alias nb;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace netbank.Tests
{
	/// <summary>
	/// Each test starts from a fresh copy of the database and drives forms as a user does: it finds
	/// controls by their designer names, sets their text and clicks. Modal dialogs and message boxes
	/// are answered by a timer, in the order the test queued its answers; a dialog nobody expects is
	/// closed with OK. The texts of the message boxes shown are kept in Messages.
	/// </summary>
	public abstract class FormTest : IDisposable
	{
		protected static readonly string Dir = Application.StartupPath;
		protected static readonly string Db = Path.Combine(Dir, "VelsaLia.mdb");
		protected readonly List<string> Messages = new List<string>();
		private readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
		private readonly List<Form> seen = new List<Form>();
		private readonly Timer timer = new Timer();
		// A dialog that nobody answers would hold the test for ever: stop the whole run instead.
		private readonly System.Threading.Timer watchdog = new System.Threading.Timer(_ =>
		{
			Console.WriteLine("a test waited 180 s for a dialog; stopping the run");
			Environment.Exit(3);
		}, null, 180000, System.Threading.Timeout.Infinite);

		protected FormTest()
		{
			File.Copy(Path.Combine(Dir, "template.mdb"), Db, true);
			timer.Interval = 30;
			timer.Tick += Answer;
			timer.Start();
		}

		public virtual void Dispose()
		{
			timer.Stop();
			watchdog.Dispose();
			foreach (Form f in new List<Form>(OpenForms())) f.Dispose();
		}

		private static IEnumerable<Form> OpenForms()
		{
			List<Form> forms = new List<Form>();
			foreach (Form f in Application.OpenForms) forms.Add(f);
			return forms;
		}

		private void Answer(object sender, EventArgs e)
		{
			// A dialog that was closed may be shown again (a file dialog keeps its window).
			seen.RemoveAll(f => !f.Visible);
			foreach (Form f in OpenForms())
			{
				if (!f.Modal || !f.Visible || seen.Contains(f)) continue;
				seen.Add(f);
				FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				if (text != null) Messages.Add((string)text.GetValue(f));
				if (Environment.GetEnvironmentVariable("TRACE_DIALOGS") != null)
					Console.WriteLine("dialog: " + f.Text + " " + (text == null ? "" : text.GetValue(f)));
				Action<Form> answer = answers.Count > 0 ? answers.Dequeue() : Reply(DialogResult.OK);
				// A reply just closes the dialog. Other answers run from the dialog's own message
				// loop, not inside this tick, so that the timer can answer the dialogs they open.
				if (replies.Contains(answer)) answer(f);
				else f.BeginInvoke(answer, f);
				return;
			}
		}

		/// <summary>The next dialog is answered by this action.</summary>
		protected void Then(Action<Form> answer) { answers.Enqueue(answer); }

		/// <summary>The next dialog is closed with this result.</summary>
		protected void Then(DialogResult result) { Then(Reply(result)); }

		private static readonly List<Action<Form>> replies = new List<Action<Form>>();

		protected static Action<Form> Reply(DialogResult result)
		{
			// A message box is answered with its own button, as a user answers it.
			Action<Form> reply = f =>
			{
				foreach (Control c in f.Controls)
					if (c is Button && ((Button)c).DialogResult == result) { ((Button)c).PerformClick(); return; }
				f.DialogResult = result;
			};
			replies.Add(reply);
			return reply;
		}

		/// <summary>Answers a file dialog: types the path as the file name (null keeps the one offered) and clicks Save or Open.</summary>
		protected static Action<Form> FileDialog(string path)
		{
			return f =>
			{
				foreach (Control c in f.Controls)
					if (path != null && c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)) { c.Text = path; break; }
				foreach (Control c in f.Controls)
					if (c is Button && (c.Text == "Save" || c.Text == "Open")) { ((Button)c).PerformClick(); break; }
			};
		}

		protected static T Find<T>(Control parent, string name) where T : Control
		{
			Control[] found = parent.Controls.Find(name, true);
			Assert.True(found.Length > 0, "no control " + name + " in " + parent.Name);
			return (T)found[0];
		}

		protected static void Click(Control parent, string name) { Find<Button>(parent, name).PerformClick(); }

		/// <summary>A double-click on a control, as the mouse gives it.</summary>
		protected static void DoubleClick(Control parent, string name)
		{
			typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find<Control>(parent, name), new object[] { EventArgs.Empty });
		}

		protected static void Type(Control parent, string name, string text) { Find<Control>(parent, name).Text = text; }

		protected static T Open<T>(T form) where T : Form
		{
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>What a grid shows: the table bound to it.</summary>
		protected static DataTable Grid(Control parent, string name = "dataGrid1")
		{
			object source = Find<DataGrid>(parent, name).DataSource;
			return source as DataTable ?? ((DataView)source).Table;
		}

		/// <summary>Types a value into a grid cell, as the cell's edit box does.</summary>
		protected static void TypeCell(Control parent, string name, int row, int column, string text)
		{
			DataGrid grid = Find<DataGrid>(parent, name);
			grid.CurrentCell = new DataGridCell(row, column);
			DataGridTextBoxColumn style = (DataGridTextBoxColumn)grid.TableStyles[0].GridColumnStyles[column];
			style.TextBox.Text = text;
			grid.CurrentCell = new DataGridCell(row == 0 ? 1 : 0, column);
			Application.DoEvents();
		}

		/// <summary>Writes to the database directly, to set up what a test starts from.</summary>
		protected static void Exec(string sql)
		{
			using (SqliteConnection conn = new SqliteConnection("Data Source=" + Db))
			using (SqliteCommand cmd = new SqliteCommand(sql, conn))
			{
				conn.Open();
				cmd.ExecuteNonQuery();
			}
		}

		protected static DataTable Query(string sql, string file = null)
		{
			using (SqliteConnection conn = new SqliteConnection("Data Source=" + (file ?? Db)))
			using (SqliteDataAdapter adapter = new SqliteDataAdapter(sql, conn))
			{
				DataTable table = new DataTable();
				adapter.Fill(table);
				return table;
			}
		}

		protected static List<string> Column(string sql, string file = null)
		{
			List<string> values = new List<string>();
			foreach (DataRow row in Query(sql, file).Rows) values.Add(Convert.ToString(row[0]));
			return values;
		}
	}
}
