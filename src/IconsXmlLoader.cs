using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.XPath;

namespace SysIconApp
{
	/// <summary>
	/// This class provides a static method that loads the <b>icons.xml</b> populating the given top priority list.
	/// </summary>
	public static class IconsXmlLoader
	{
		/// <summary>
		/// This is an event that is triggered whenever one of the XML file's icon nodes has been completely loaded.
		/// </summary>
		public delegate void FinishedOneIconEventHandler();

		/// <summary>
		/// This is an event that is triggered once the icon nodes of the XML file have been retrieved.
		/// </summary>
		/// <param name="iconsCount">The amount of icon nodes found in the XML file.</param>
		public delegate void RetrievedIconsCountEventHandler(int iconsCount);

		/// <summary>
		/// The static method that loads the XML file.
		/// </summary>
		/// <param name="TopPrioritySysIconsList">This list will get filled with the top priority linked lists parsed from the file.</param>
		/// <param name="OnFinishedOneIcon">This event will be called whenever one icon node has been fully parsed.</param>
		/// <param name="OnRetrievedIconsCount">This event will be called once on the retrieval of the icon nodes.</param>
		/// <exception cref="System.IO.FileNotFoundException">Thrown if the "icons.xml" file could not be located.</exception>
		public static void Load(List<SysIcon> TopPrioritySysIconsList, FinishedOneIconEventHandler OnFinishedOneIcon, RetrievedIconsCountEventHandler OnRetrievedIconsCount)
		{
			// The catalogue is always expected next to the executing assembly, not in the working
			// directory.
			string IconInfoPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\" + "icons.xml";

			if (File.Exists(IconInfoPath))
			{
				XPathDocument docIconLocations = new XPathDocument(IconInfoPath);

				XPathNavigator IconLocations = docIconLocations.CreateNavigator();

				XPathNodeIterator IconNodes = IconLocations.Select("/IconLocations/icon");

				// IconNodes.Count is read before iterating, so the handler can size its progress for
				// the same number of OnFinishedOneIcon calls.
				if (OnRetrievedIconsCount != null)
					OnRetrievedIconsCount(IconNodes.Count);

				XPathNavigator DefaultLocation;
				XPathNodeIterator SysIconNodes;

				SysIcon curIcon;
				SysIcon containerIcon;

				while (IconNodes.MoveNext())
				{
					curIcon = new SysIcon();
					// Only the head of each chain goes into the list, so the list holds one entry
					// per icon node whatever the number of sysicons.
					TopPrioritySysIconsList.Add(curIcon);
					// TopIcon points at the node itself, so every later node in this chain shares
					// the same head through containerIcon.TopIcon.
					curIcon.TopIcon = curIcon;

					curIcon.WindowsDefault = new SysIcon();

					// SelectSingleNode returns null when the attribute or element is absent, so a
					// node missing caption, default/file, default/index or sysicons makes this
					// method fail with a null reference.
					curIcon.Caption = IconNodes.Current.SelectSingleNode("@caption").Value;

					DefaultLocation = IconNodes.Current.SelectSingleNode("default");
					curIcon.WindowsDefault.IconFile = DefaultLocation.SelectSingleNode("file").Value;
					curIcon.WindowsDefault.IconIndex = DefaultLocation.SelectSingleNode("index").ValueAsInt;

					SysIconNodes = IconNodes.Current.SelectSingleNode("sysicons").Select("sysicon");

					if (SysIconNodes.MoveNext())
					{
						// The first sysicon fills the top node; each further sysicon becomes a new
						// SubIcon below the previous one. Three sysicon nodes give a chain of
						// three linked SysIcons.
						GetSysIconSettingsLocationInfo(IconNodes, SysIconNodes, curIcon);
						curIcon.LoadFromLocation();

						while (SysIconNodes.MoveNext())
						{
							// curIcon moves down with each step, so every new node is attached to
							// the last one made, never to the top.
							containerIcon = curIcon.SubIcon = new SysIcon();
							containerIcon.ParentIcon = curIcon;
							containerIcon.TopIcon = curIcon.TopIcon;

							GetSysIconSettingsLocationInfo(IconNodes, SysIconNodes, containerIcon);

							curIcon = containerIcon;
							curIcon.LoadFromLocation();
						}
					}

					if (OnFinishedOneIcon != null)
						OnFinishedOneIcon();
				}
			}
			else
			{
				throw new FileNotFoundException("The file \"icons.xml\" in the program's directory is missing! Requested path: " + IconInfoPath);
			}
		}

		private static void GetSysIconSettingsLocationInfo(XPathNodeIterator iconNodes, XPathNodeIterator sysiconNodes, SysIcon newIcon)
		{
			// An unknown location value matches no case and leaves SystemLocation at its default;
			// the allusers check still runs.
			switch (sysiconNodes.Current.SelectSingleNode("@location").Value)
			{
				#region ExplorerClsID
				case "ExplorerClsID":
					newIcon.SettingLocation.SystemLocation = SysIconSettingLocation.SystemLocationType.ExplorerClassID;

					// sysicons
					newIcon.SettingLocation.CLSID = iconNodes.Current.SelectSingleNode("sysicons").SelectSingleNode("@clsid").Value;

					// sysicons/sysicon
					if (sysiconNodes.Current.SelectSingleNode("value") != null)
						newIcon.SettingLocation.RegistryValue = sysiconNodes.Current.SelectSingleNode("value").Value;

					break;
				#endregion
				#region ClsID
				case "ClsID":
					newIcon.SettingLocation.SystemLocation = SysIconSettingLocation.SystemLocationType.ClassID;

					// sysicons
					newIcon.SettingLocation.CLSID = iconNodes.Current.SelectSingleNode("sysicons").SelectSingleNode("@clsid").Value;

					// sysicons/sysicon
					if (sysiconNodes.Current.SelectSingleNode("value") != null)
						newIcon.SettingLocation.RegistryValue = sysiconNodes.Current.SelectSingleNode("value").Value;

					break;
				#endregion
				#region ShellIcons
				case "ShellIcons":
					newIcon.SettingLocation.SystemLocation = SysIconSettingLocation.SystemLocationType.ShellIcons;

					// sysicons/sysicon/ShellIconNo
					newIcon.SettingLocation.ShellIconIndex = sysiconNodes.Current.SelectSingleNode("ShellIconNo").ValueAsInt;

					break;
				#endregion
				#region Desktop.ini
				case "Desktop.ini":
					newIcon.SettingLocation.SystemLocation = SysIconSettingLocation.SystemLocationType.DesktopIni;

					// sysicons/sysicon/folder
					newIcon.SettingLocation.Folder = sysiconNodes.Current.SelectSingleNode("folder").Value;

					break;
				#endregion
			}

			// Only the exact text "yes" selects AllUsers; any other value or a missing attribute
			// keeps the default range.
			XPathNavigator all = sysiconNodes.Current.SelectSingleNode("@allusers");

			if ((all != null) && (all.Value.Equals("yes")))
				newIcon.SettingLocation.IconApplicationRange = SysIconSettingLocation.ApplicationRange.AllUsers;
		}
	}
}
