/*
 * Tests the SysIcon model built by IconsXmlLoader. Each catalogue row is a chain of places linked
 * by SubIcon, and every place points back through ParentIcon and TopIcon. The tests check the
 * order and registry paths of a row's places and which places a plain user or root may edit. They
 * also check how a place reads its file and index, and that saving the default deletes the value.
 * Per-user settings are cleared before every test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using Microsoft.Win32;
using Xunit;
using static SysIconApp.Tests.MainFormDriver;

namespace SysIconApp.Tests
{
	public class SysIconTests
	{
		public SysIconTests()
		{
			ClearUserSettings();
		}

		private static List<SysIcon> LoadCatalogue()
		{
			List<SysIcon> rows = new List<SysIcon>();
			// Null callbacks load the catalogue without progress reporting.
			IconsXmlLoader.Load(rows, null, null);
			return rows;
		}

		/// <summary>
		/// Walks SubIcon from the top place until null, giving the places in catalogue order.
		/// </summary>
		private static SysIcon[] Chain(SysIcon top)
		{
			List<SysIcon> chain = new List<SysIcon>();
			for (SysIcon icon = top; icon != null; icon = icon.SubIcon)
				chain.Add(icon);
			return chain.ToArray();
		}

		[Fact]
		public void LoaderChainsThePlacesOfEachIconInOrder()
		{
			int count = 0, finished = 0;
			List<SysIcon> rows = new List<SysIcon>();
			// The count callback receives 6, and the other callback runs once per loaded row.
			IconsXmlLoader.Load(rows, () => finished++, n => count = n);
			Assert.Equal(6, count);
			Assert.Equal(6, finished);
			Assert.Equal(6, rows.Count);

			SysIcon[] myComputer = Chain(rows[0]);
			Assert.All(myComputer, icon => Assert.Same(rows[0], icon.TopIcon));
			Assert.All(myComputer, icon => Assert.Equal("My Computer", icon.Caption));
			// Each place after the first has the one before it as its parent.
			Assert.Equal(myComputer.Take(3), myComputer.Skip(1).Select(icon => icon.ParentIcon));
			Assert.Equal(new[]
			{
				@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Explorer\CLSID\{" + MyComputer + @"}\DefaultIcon\",
				@"HKEY_CURRENT_USER\Software\Classes\CLSID\{" + MyComputer + @"}\DefaultIcon\",
				@"HKEY_LOCAL_MACHINE\Software\Classes\CLSID\{" + MyComputer + @"}\DefaultIcon\",
				@"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Icons\15",
			}, myComputer.Select(icon => icon.SettingLocation.ToString()));
			// Only per-user places outside Shell Icons can be changed by a user who is no Power User
			// and no administrator; an administrator (root, to Mono) can change every place.
			RunAsPlainUser();
			Assert.Equal(new[] { true, true, false, false }, myComputer.Select(icon => icon.Editable));
			// Makes root the current principal, so every place counts as editable.
			Thread.CurrentPrincipal = new WindowsPrincipal(new WindowsIdentity("root"));
			Assert.All(myComputer, icon => Assert.True(icon.Editable));
			// With nothing set in the registry, every place uses the default, and the first
			// place's file falls back to explorer.exe.
			Assert.All(myComputer, icon => Assert.True(icon.UseDefault));
			Assert.EndsWith(@"Windows\explorer.exe", myComputer[0].IconFile);
		}

		[Fact]
		public void APlaceReadsItsFileAndIndexAndSavingTheDefaultRemovesItsKey()
		{
			SetUserValue(ClassKey(MyDocuments), RedIcon + ",0");
			SysIcon place = LoadCatalogue()[1].SubIcon;
			Assert.False(place.UseDefault);
			Assert.Equal(RedIcon, place.IconFile);
			Assert.Equal(0, place.IconIndex);
			Assert.NotNull(place.IconImage);
			Assert.False(place.Modified);
			// An unmodified place writes nothing, so Saved is false.
			Assert.False(place.Save().Saved);

			place.UseDefault = true;
			Assert.True(place.Modified);
			SysIcon.SaveResult result = place.Save();
			Assert.True(result.Succesful && result.Saved);
			Assert.Null(UserValue(ClassKey(MyDocuments)));
			Assert.False(place.Modified);
		}

		[Fact]
		public void AValueNamingTheDefaultCountsAsDefaultAndShellIconsComeFromTheMachine()
		{
			// A value naming the default file itself, with index 0, still counts as the default.
			SetUserValue(ClassKey(MyDocuments), Environment.ExpandEnvironmentVariables(@"%SystemRoot%\System32\mydocs.dll") + ",0");
			using (RegistryKey shellIcons = Registry.LocalMachine.CreateSubKey(SysIcon.ShellIconsKey))
			{
				shellIcons.SetValue("15", RedIcon + ",0");
				try
				{
					List<SysIcon> rows = LoadCatalogue();
					Assert.True(rows[1].SubIcon.UseDefault);
					// The last place in My Computer's chain is the machine's Shell Icons value.
					// The finally block deletes it so later tests do not see it.
					SysIcon shellIcon = Chain(rows[0]).Last();
					Assert.False(shellIcon.UseDefault);
					Assert.Equal(RedIcon, shellIcon.IconFile);
				}
				finally
				{
					shellIcons.DeleteValue("15");
				}
			}
		}
	}
}
