using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Elririo.Tests
{
	/// <summary>
	/// A copy of the client folder (Config, Files, Images, CrystalReport, a fresh Data/Elririo.mdb
	/// made from Data/Elririo.sql) as the working directory, the way the program is started.
	/// </summary>
	public static class TestFolder
	{
		public static readonly string Client = FindClient();
		public static readonly string Root = Path.Combine(Path.GetTempPath(), "elririo-tests-" + Guid.NewGuid().ToString("N"));

		static string FindClient()
		{
			string dir = Path.GetDirectoryName(new Uri(typeof(TestFolder).Assembly.CodeBase).LocalPath);
			while (!Directory.Exists(Path.Combine(dir, "Bralatia.Elririo.ElririoClient")))
				dir = Path.GetDirectoryName(dir);
			return Path.Combine(dir, "Bralatia.Elririo.ElririoClient");
		}

		/// <summary>Lays the folder anew and makes it the working directory.</summary>
		public static void Reset()
		{
			Directory.SetCurrentDirectory(Path.GetTempPath());
			if (Directory.Exists(Root)) Directory.Delete(Root, true);
			foreach (string sub in new[] { "Config", "Files", "Images", "CrystalReport" })
			{
				Directory.CreateDirectory(Path.Combine(Root, sub));
				if (Directory.Exists(Path.Combine(Client, sub)))
					foreach (string file in Directory.GetFiles(Path.Combine(Client, sub)))
						File.Copy(file, Path.Combine(Root, sub, Path.GetFileName(file)));
			}
			Directory.CreateDirectory(Path.Combine(Root, "Data", "Backup"));
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(Root, "Data", "Elririo.mdb")))
			{
				connection.Open();
				SqliteCommand command = connection.CreateCommand();
				command.CommandText = File.ReadAllText(Path.Combine(Client, "Data", "Elririo.sql"));
				command.ExecuteNonQuery();
			}
			Directory.SetCurrentDirectory(Root);
		}

		/// <summary>Runs SQL on the test database and returns the first column of the first row.</summary>
		public static object Scalar(string sql)
		{
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(Root, "Data", "Elririo.mdb")))
			{
				connection.Open();
				SqliteCommand command = connection.CreateCommand();
				command.CommandText = sql;
				return command.ExecuteScalar();
			}
		}

		const BindingFlags All = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

		/// <summary>Calls a private member of a form (a click handler, a field) as the form itself does.</summary>
		public static object Call(object target, string method, params object[] args)
		{
			Type type = target.GetType();
			while (type.GetMethod(method, All) == null)
				type = type.BaseType;
			return type.GetMethod(method, All).Invoke(target, args);
		}

		public static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
				.GetValue(target);
		}

		/// <summary>Clicks the toolbar button at the given position, as the form's ButtonClick handler sees it.</summary>
		public static void ClickToolBar(Form form, string toolBar, int index)
		{
			ClickToolBar(Field<ToolBar>(form, toolBar), index);
		}

		public static void ClickToolBar(ToolBar bar, int index)
		{
			MethodInfo onButtonClick = typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance);
			onButtonClick.Invoke(bar, new object[] { new ToolBarButtonClickEventArgs(bar.Buttons[index]) });
		}

		/// <summary>A left click on a grid row's header (which picks the row) or on the row's second cell.</summary>
		public static void ClickGrid(DataGrid grid, int row, bool header)
		{
			System.Drawing.Rectangle cell = grid.GetCellBounds(row, 1);
			Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1,
				header ? grid.GetCellBounds(row, 0).X - 5 : cell.X + 5, cell.Y + cell.Height / 2, 0));
		}

		static Timer messageBoxTimer;

		/// <summary>
		/// From now on closes each message box as soon as it shows, as a click on its button does, and keeps
		/// its caption and text ("提示: 插入成功…") in the list returned, so that a test can click a button
		/// that shows one.
		/// </summary>
		public static List<string> CloseMessageBoxes()
		{
			List<string> shown = new List<string>();
			if (messageBoxTimer != null)
				messageBoxTimer.Dispose();
			Timer timer = messageBoxTimer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
					if (form.GetType().Name == "MessageBoxForm" && form.Visible)
					{
						shown.Add(form.Text + ": " + form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
						form.Close();
						return;
					}
			};
			timer.Start();
			return shown;
		}

		/// <summary>
		/// Runs action on the first form of type T that opens (a dialog shown with ShowDialog, say),
		/// then closes it, so that a modal window does not block the test. Not for MessageBox.
		/// </summary>
		public static void WhenShown<T>(Action<T> action) where T : Form
		{
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is T && form.Visible)
					{
						timer.Stop();
						timer.Dispose();
						try { action((T)form); }
						finally { form.Close(); }
						return;
					}
				}
			};
			timer.Start();
		}
	}
}
