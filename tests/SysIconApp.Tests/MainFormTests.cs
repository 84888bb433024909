/*
 * Runs MainForm end to end through MainFormDriver, with options chosen per test. Each test clears
 * user settings, seeds registry values where it needs them, and acts by pressing buttons, clicking
 * menus and selecting rows. It then checks the registry values written, the status text and each
 * row's image colour: red for the test icon and silver for the default. Modal dialogs are answered
 * by callbacks registered beforehand, and message boxes by a MessageBoxes scope. Pump is called
 * after steps whose effect comes later.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static SysIconApp.Tests.MainFormDriver;

namespace SysIconApp.Tests
{
	public class MainFormTests
	{
		/// <summary>
		/// Colours are compared as ARGB integers, because Color equality also compares whether a
		/// colour is named.
		/// </summary>
		private static readonly int Red = Color.Red.ToArgb();
		private static readonly int Blank = Color.Silver.ToArgb();

		public MainFormTests()
		{
			// xUnit builds a new instance for every test, so this clears registry values a
			// previous test left behind.
			ClearUserSettings();
		}

		/// <summary>
		/// Edit, Relocate to the red icon in the icon dialog, then Apply; the buttons take the
		/// clicks over the list's items.
		/// </summary>
		private static void RelocateToRedIcon(MainFormDriver app, string editButton = "editSysIconBtn")
		{
			Assert.True(ReceivesClicks(app.Get<Button>(editButton)));
			app.PressButton(editButton);
			Assert.True(ReceivesClicks(app.Get<Button>("relocateIconBtn")));
			// The handler is registered before the press because the dialog is modal: the press
			// does not return until the dialog closes.
			WhenOpened<LocateIconDialog>(delegate(LocateIconDialog dialog)
			{
				Assert.EndsWith("windows.icl", dialog.IconFile);
				dialog.IconFile = RedIcon;
				// Selecting item 0 sets IconIndex to 0 through the list's selection handler, so
				// the value saved is RedIcon + ",0".
				dialog.Controls.OfType<ListView>().Single().Items[0].Selected = true;
				dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
			});
			app.PressButton("relocateIconBtn");
			app.PressButton("applyModificationBtn");
		}

		[Fact]
		public void StartListsTheEditableRowsWithTheIconTheRegistryNames()
		{
			// Seeding the per-user class key before start makes My Documents show red.
			SetUserValue(ClassKey(MyDocuments), RedIcon + ",0");
			using (MainFormDriver app = new MainFormDriver())
			{
				// By default locked rows are hidden, leaving three of the six catalogue rows.
				Assert.Equal(new[] { "My Computer", "My Documents", "My Network Places" }, app.Captions);
				foreach (ListViewItem row in app.TopList.Items)
				{
					// Each row's image key is the text of its second column, and that column lies
					// on the row's own line.
					Assert.Equal(row.SubItems[1].Text, row.ImageKey);
					Assert.Equal(row.Bounds.Top, row.SubItems[1].Bounds.Top);
				}
				Assert.Equal(Blank, app.RowImageColor("My Computer").ToArgb());
				Assert.Equal(Red, app.RowImageColor("My Documents").ToArgb());
			}
		}

		[Fact]
		public void ShowingUnchangeableIconsListsTheLockedRowsInGrey()
		{
			using (MainFormDriver app = new MainFormDriver(hideUnchangeable: false))
			{
				Assert.Equal(6, app.Captions.Length);
				ListViewItem recycleBin = app.TopList.Items[Array.IndexOf(app.Captions, "Recycle Bin")];
				Assert.Equal(SystemColors.GrayText, recycleBin.ForeColor);
				Assert.Equal(SystemColors.WindowText, app.TopList.Items[0].ForeColor);
			}
		}

		[Fact]
		public void RowViewShowsEveryPlaceOfTheIconAndClosesWithX()
		{
			using (MainFormDriver app = new MainFormDriver(simpleMode: false))
			{
				GroupBox rowBox = app.Get<GroupBox>("currentSysIconRowGroupBox");
				app.SelectRow("My Computer");
				Assert.True(rowBox.Visible);
				ListViewItem[] places = app.RowList.Items.Cast<ListViewItem>().ToArray();
				// The row view lists two of My Computer's places: the per-user Explorer key first,
				// then the per-user class key.
				Assert.Equal(2, places.Length);
				Assert.EndsWith(@"\explorer.exe", places[0].SubItems[1].Text);
				Assert.Equal("0", places[0].SubItems[2].Text);
				Assert.Equal(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Explorer\CLSID\{" + MyComputer + @"}\DefaultIcon\", places[0].SubItems[3].Text);
				Assert.StartsWith(@"HKEY_CURRENT_USER\Software\Classes\CLSID\", places[1].SubItems[3].Text);

				// Selecting a place shows its small icon in the status bar once Pump has run.
				places[1].Selected = true;
				Pump(100);
				Assert.NotNull(app.Get<ToolStripStatusLabel>("smallIconPreviewToolStripStatusLabel1").Image);

				app.PressButton("closeCurrentSysIconRowGroupBoxBtn");
				Assert.False(rowBox.Visible);
			}
		}

		[Fact]
		public void EditInSimpleModeSavesEveryPlaceOfTheRowAndUseDefaultRemovesThem()
		{
			using (MainFormDriver app = new MainFormDriver())
			{
				app.SelectRow("My Documents");
				RelocateToRedIcon(app);
				// In simple mode, Apply writes both places of the row and reports the count. The
				// status text ends in two spaces.
				Assert.Equal("Successfully saved 2 icons.  ", app.Status);
				Assert.Equal(RedIcon + ",0", UserValue(ExplorerKey(MyDocuments)));
				Assert.Equal(RedIcon + ",0", UserValue(ClassKey(MyDocuments)));
				Assert.Equal(Red, app.RowImageColor("My Documents").ToArgb());
				Pump(2100);

				app.SelectRow("My Documents");
				app.PressButton("editSysIconBtn");
				app.PressButton("useDefaultBtn");
				app.PressButton("applyModificationBtn");
				// Use default deletes the value in both places, and the row goes back to silver.
				Assert.Null(UserValue(ExplorerKey(MyDocuments)));
				Assert.Null(UserValue(ClassKey(MyDocuments)));
				Assert.Equal(Blank, app.RowImageColor("My Documents").ToArgb());
			}
		}

		[Fact]
		public void EditInRowViewSavesTheChosenPlaceOnly()
		{
			using (MainFormDriver app = new MainFormDriver(simpleMode: false))
			{
				app.SelectRow("My Computer");
				// Choosing the class-key place first limits the edit to that place, so the
				// Explorer key stays unset.
				app.RowList.Items[1].Selected = true;
				Pump(100);
				RelocateToRedIcon(app);
				Assert.Equal("Successfully saved icon", app.Status);
				Assert.Equal(RedIcon + ",0", UserValue(ClassKey(MyComputer)));
				Assert.Null(UserValue(ExplorerKey(MyComputer)));
				Assert.Equal(Red, app.RowImageColor("My Computer").ToArgb());
			}
		}

		[Fact]
		public void CancelDropsTheEdit()
		{
			using (MainFormDriver app = new MainFormDriver())
			{
				app.SelectRow("My Computer");
				// OnDoubleClick is protected, so it is invoked by reflection to open the edit
				// panel the way a double-click would.
				app.TopList.GetType().GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app.TopList, new object[] { EventArgs.Empty });
				Pump(100);
				Assert.True(app.Get<Panel>("editSysIconPanel").Visible);
				app.PressButton("cancelModificationBtn");
				Assert.False(app.Get<Panel>("editSysIconPanel").Visible);
				Assert.Null(UserValue(ClassKey(MyComputer)));
				Assert.Equal(Blank, app.RowImageColor("My Computer").ToArgb());
			}
		}

		[Fact]
		public void SaveModificationsWritesWhatWasAppliedWithoutInstantSave()
		{
			using (MainFormDriver app = new MainFormDriver(instantSave: false))
			{
				app.SelectRow("My Documents");
				RelocateToRedIcon(app);
				// Without instant save, Apply changes only what is shown. The registry is written
				// on Save modifications.
				Assert.Null(UserValue(ClassKey(MyDocuments)));

				app.Click("saveModificationsToolStripMenuItem");
				Assert.Equal("Successfully saved 2 icons.  ", app.Status);
				Assert.Equal(RedIcon + ",0", UserValue(ClassKey(MyDocuments)));
			}
		}

		[Fact]
		public void ReloadIconsReadsTheRegistryAgainAndAsksOnceBeforeDroppingChanges()
		{
			using (MainFormDriver app = new MainFormDriver(instantSave: false))
			using (MessageBoxes boxes = new MessageBoxes("Yes"))
			{
				// Written after the app has read the registry, so only a reload can show it.
				SetUserValue(ExplorerKey(MyComputer), RedIcon + ",0");
				app.SelectRow("My Documents");
				RelocateToRedIcon(app);
				Assert.Equal(Red, app.RowImageColor("My Documents").ToArgb());

				app.Click("reloadIconsToolStripMenuItem");
				// Exactly one question is asked before the unsaved edit is dropped, and it is
				// answered Yes. After the reload My Computer is red from the registry, and My
				// Documents returns to silver.
				Assert.Single(boxes.Messages);
				Assert.Equal(Red, app.RowImageColor("My Computer").ToArgb());
				Assert.Equal(Blank, app.RowImageColor("My Documents").ToArgb());
			}
		}

		[Fact]
		public void ReloadingTheCatalogueAndTogglingHiddenRowsWorkWithARowSelected()
		{
			using (MainFormDriver app = new MainFormDriver())
			{
				app.SelectRow("My Computer");
				// Reloading the catalogue with a row selected gives the same three rows.
				app.Click("reloadIconSettingsListToolStripMenuItem");
				Assert.Equal(3, app.Captions.Length);
				app.SelectRow("My Computer");
				app.SetOption("hideUnchangableIconsToolStripMenuItem", false);
				Assert.Equal(6, app.Captions.Length);

				// The selected row is hidden: the rebuilt list is laid out and drawn again.
				app.SelectRow("Hard drive");
				app.SetOption("hideUnchangableIconsToolStripMenuItem", true);
				Assert.Equal(3, app.Captions.Length);
				Assert.All(app.TopList.Items.Cast<ListViewItem>(), row => Assert.NotEqual(0, row.Bounds.Height));
			}
		}

		[Fact]
		public void OptionsAreSavedOnCloseAndReadAtTheNextStart()
		{
			using (MainFormDriver app = new MainFormDriver())
			{
				// Exit while the status bar waits to reset after the option change; the reset that
				// comes once the delay is over finds the window gone.
				app.SetOption("simpleModeToolStripMenuItem", false);
				app.Click("exitToolStripMenuItem");
				Assert.True(app.Form.IsDisposed);
				// With delay 0 on the disposed form, this call must return without throwing.
				typeof(MainForm).GetMethod("ResetProcessStatusProgressBarDelayed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app.Form, new object[] { 0 });
			}
			using (MainFormDriver app = new MainFormDriver(simpleMode: false))
			{
				// The second start shows simple mode unchecked, and selecting a row opens the row
				// view.
				Assert.False(app.MenuItem("simpleModeToolStripMenuItem").Checked);
				app.SelectRow("My Computer");
				Assert.True(app.Get<GroupBox>("currentSysIconRowGroupBox").Visible);
			}
		}

		[Fact]
		public void ARegistryValueNamingAMissingFileShowsTheDefaultIconAndTheTextRead()
		{
			// A path to a file that does not exist, with icon index 3.
			SetUserValue(ExplorerKey(MyDocuments), "/tmp/x/gone.dll,3");
			using (MainFormDriver app = new MainFormDriver(simpleMode: false))
			{
				Assert.Equal(Blank, app.RowImageColor("My Documents").ToArgb());
				app.SelectRow("My Documents");
				// The place shows the raw registry text in its file column and 0 as its index,
				// while the row image stays silver.
				Assert.Equal("/tmp/x/gone.dll,3", app.RowList.Items[0].SubItems[1].Text);
				Assert.Equal("0", app.RowList.Items[0].SubItems[2].Text);
			}
		}

		[Fact]
		public void HelpShowsAboutAndHandsThePagesToTheBrowser()
		{
			string bin = Path.Combine(Path.GetTempPath(), "SysIconApp.Tests-bin");
			string opened = Path.Combine(bin, "opened");
			Directory.CreateDirectory(bin);
			File.Delete(opened);
			File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> " + opened + "\n");
			System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
			Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));

			using (MainFormDriver app = new MainFormDriver())
			using (MessageBoxes boxes = new MessageBoxes("OK"))
			{
				app.Click("aboutToolStripMenuItem");
				Assert.Equal("Icon Locator: Icon Locator 1.0.0", boxes.Messages.Single());

				app.Click("homePageToolStripMenuItem");
				app.Click("visitSysIconSourceforgeProjectPageToolStripMenuItem");
				// Gives the spawned script time to write before the file is read.
				Pump(1000);
				Assert.Equal(new[] { "http://homepage.example", "http://projectpage.example" }, File.ReadAllLines(opened));
			}
		}
	}
}
