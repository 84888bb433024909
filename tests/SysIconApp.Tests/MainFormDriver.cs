using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;
using SysIconApp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SysIconApp.Tests
{
	/// <summary>
	/// Starts the program's main window as Program.Main does and works it through its menus and
	/// controls. Every test starts from an empty registry hive and the default options, run by a
	/// plain user.
	/// </summary>
	public sealed class MainFormDriver : IDisposable
	{
		public const string MyComputer = "20D04FE0-3AEA-1069-A2D8-08002B30309D";
		public const string MyDocuments = "450D8FBA-AD25-11D0-98A8-0800361B1103";
		public const string MyNetworkPlaces = "208D2C60-3AEA-1069-A2D7-08002B30309D";
		public static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory;
		public static readonly string RedIcon = Path.Combine(TestDir, "red.ico");

		public readonly MainForm Form;

		static MainFormDriver()
		{
			// The stand-in Windows folder, copied beside the tests.
			Environment.SetEnvironmentVariable("SystemRoot", Path.Combine(TestDir, "Windows"));
		}

		public MainFormDriver(bool simpleMode = true, bool instantSave = true, bool hideUnchangeable = true)
		{
			// A new process reads the saved options anew; this one reads them again.
			Properties.Settings.Default.Reload();
			RunAsPlainUser();
			Form = new MainForm();
			Form.Show();
			Pump(300);
			SetOption("simpleModeToolStripMenuItem", simpleMode);
			SetOption("saveModificationsInstantlyToolStripMenuItem", instantSave);
			SetOption("hideUnchangableIconsToolStripMenuItem", hideUnchangeable);
			// Lets the status bar's delayed resets after these changes (2 s at most) pass, so they
			// don't clear a test's own status messages.
			Pump(2100);
		}

		/// <summary>
		/// Makes this thread's user one who is neither a Power User nor an administrator, even when
		/// the tests run as root.
		/// </summary>
		public static void RunAsPlainUser()
		{
			System.Threading.Thread.CurrentPrincipal = new WindowsPrincipal(new WindowsIdentity("nobody"));
		}

		public T Get<T>(string field)
		{
			return (T)typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
		}

		public ToolStripMenuItem MenuItem(string name)
		{
			return Form.MainMenuStrip.Items.OfType<ToolStripMenuItem>()
				.SelectMany(menu => menu.DropDownItems.OfType<ToolStripMenuItem>()).Single(item => item.Name == name);
		}

		public void Click(string menuItem)
		{
			MenuItem(menuItem).PerformClick();
			Pump(100);
		}

		/// <summary>Sets an option through its menu item, as a user would.</summary>
		public void SetOption(string menuItem, bool on)
		{
			if (MenuItem(menuItem).Checked != on)
				Click(menuItem);
		}

		public ListView TopList { get { return Get<ListView>("topPrioSysIconsListView"); } }
		public ListView RowList { get { return Get<ListView>("rowSysIconListView"); } }
		public string Status { get { return Get<ToolStripStatusLabel>("msgStatusLabel").Text; } }

		public string[] Captions
		{
			get { return TopList.Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text).ToArray(); }
		}

		public void SelectRow(string caption)
		{
			TopList.Items[Array.IndexOf(Captions, caption)].Selected = true;
			Pump(100);
		}

		/// <summary>The colour in the middle of the image the left list shows for a row.</summary>
		public Color RowImageColor(string caption)
		{
			Bitmap image = (Bitmap)TopList.SmallImageList.Images[caption];
			return image.GetPixel(image.Width / 2, image.Height / 2);
		}

		public void PressButton(string field)
		{
			Get<Button>(field).PerformClick();
			Pump(100);
		}

		/// <summary>
		/// Runs the action on the next window of type T that opens, such as a modal dialog the next
		/// step shows.
		/// </summary>
		public static void WhenOpened<T>(Action<T> action) where T : Form
		{
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (form != null)
				{
					timer.Dispose();
					action(form);
				}
			};
			timer.Start();
		}

		/// <summary>
		/// Answers every message box with the button of that text until disposed, keeping what
		/// they said.
		/// </summary>
		public sealed class MessageBoxes : IDisposable
		{
			private readonly Timer timer = new Timer { Interval = 50 };
			public readonly System.Collections.Generic.List<string> Messages = new System.Collections.Generic.List<string>();

			public MessageBoxes(string button)
			{
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToList())
					{
						Messages.Add(box.Text + ": " + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
						box.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == button).PerformClick();
					}
				};
				timer.Start();
			}

			public void Dispose()
			{
				timer.Dispose();
			}
		}

		public static string ClassKey(string clsid)
		{
			return @"Software\Classes\CLSID\{" + clsid + @"}\DefaultIcon";
		}

		public static string ExplorerKey(string clsid)
		{
			return @"Software\Microsoft\Windows\CurrentVersion\Explorer\CLSID\{" + clsid + @"}\DefaultIcon";
		}

		/// <summary>Removes the per-user settings of the catalogue's editable icons.</summary>
		public static void ClearUserSettings()
		{
			foreach (string clsid in new[] { MyComputer, MyDocuments, MyNetworkPlaces })
			{
				Registry.CurrentUser.DeleteSubKeyTree(ClassKey(clsid), false);
				Registry.CurrentUser.DeleteSubKeyTree(ExplorerKey(clsid), false);
			}
		}

		public static string UserValue(string key)
		{
			using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(key))
				return rk == null ? null : rk.GetValue("") as string;
		}

		public static void SetUserValue(string key, string value)
		{
			using (RegistryKey rk = Registry.CurrentUser.CreateSubKey(key))
				rk.SetValue("", value);
		}

		[System.Runtime.InteropServices.DllImport("libX11")]
		private static extern IntPtr XOpenDisplay(IntPtr name);
		[System.Runtime.InteropServices.DllImport("libX11")]
		private static extern IntPtr XDefaultRootWindow(IntPtr display);
		[System.Runtime.InteropServices.DllImport("libX11")]
		private static extern bool XTranslateCoordinates(IntPtr display, IntPtr source, IntPtr target, int x, int y, out int targetX, out int targetY, out IntPtr child);
		[System.Runtime.InteropServices.DllImport("libX11")]
		private static extern int XCloseDisplay(IntPtr display);

		/// <summary>
		/// Whether a click in the middle of the control reaches it: the innermost window that the
		/// X server shows at that point belongs to the control.
		/// </summary>
		public static bool ReceivesClicks(Control control)
		{
			Point point = control.PointToScreen(new Point(control.Width / 2, control.Height / 2));
			IntPtr display = XOpenDisplay(IntPtr.Zero);
			IntPtr window = XDefaultRootWindow(display), child;
			int x = point.X, y = point.Y;
			while (XTranslateCoordinates(display, window, window, x, y, out x, out y, out child) && child != IntPtr.Zero)
			{
				XTranslateCoordinates(display, window, child, x, y, out x, out y, out child);
				window = child;
			}
			XCloseDisplay(display);
			return Control.FromChildHandle(window) == control;
		}

		public static void Pump(int milliseconds)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < milliseconds)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
		}

		public void Dispose()
		{
			if (!Form.IsDisposed)
			{
				SetOption("simpleModeToolStripMenuItem", true);
				SetOption("saveModificationsInstantlyToolStripMenuItem", true);
				SetOption("hideUnchangableIconsToolStripMenuItem", true);
				Pump(1100);
				Form.Close();
			}
			Pump(100);
		}
	}
}
