using System;
using Microsoft.Win32;
using System.Security;
using System.Security.Principal;
using System.Security.Permissions;
using System.Windows.Forms;

namespace SysIconApp
{
	/// <summary>
	/// Represents an icon's setting location type, which can vary from Registry-based or Desktop.ini-based icon settings.
	/// </summary>
	public class SysIconSettingLocation
	{


		/// <summary>
		/// Defines the type of setting.
		/// </summary>
		public enum SystemLocationType
		{
			/// <summary>
			/// The Single-CLISD-entry based settings, found at [HKEY_x\Software\Classes\CLSID\]
			/// </summary>
			ClassID,

			/// <summary>
			/// The Explorer Extension's special CLSID based settings, found at [HKEY_x\Software\Microsoft\Windows\CurrentVersion\Explorer\CLSID\]
			/// </summary>
			ExplorerClassID,

			/// <summary>
			/// The simple ShellIcons-based settings, found at [HKEY_x\Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Icons\]
			/// </summary>
			ShellIcons,

			/// <summary>
			/// Desktop.ini-archived folder icons, only working with Folder-Icons (Not yet implemented)
			/// </summary>
			DesktopIni
		}
		
		/// <summary>
		/// Represents the setting's range of impact.
		/// </summary>
		public enum ApplicationRange
		{
			/// <summary>
			/// The current user
			/// </summary>

			CurrentUser,
			/// <summary>
			/// Every user of the machine
			/// </summary>
			AllUsers
		}

		private SystemLocationType sysLoc;
		private ApplicationRange iconApplicationRange;
		private string clsid;
		/// <summary>
		/// Used only to build the Desktop.ini path in ToString.
		/// </summary>
		private string folder;
		private int shellIconNo;

		/// <summary>
		/// Creates a new SysIconSettingLocation
		/// </summary>
		public SysIconSettingLocation()
		{
			// Set through the property, so Changed fires here before anyone can subscribe.
			// SystemLocation starts as ClassID, the enum's first member.
			this.IconApplicationRange = ApplicationRange.CurrentUser;

		}

		/// <summary>
		/// Gets or sets the type of the setting location.
		/// </summary>
		public SystemLocationType SystemLocation
		{
			get
			{
				return sysLoc;
			}
			set
			{
				// Every setter raises Changed, even when the value is unchanged.
				sysLoc = value;
				OnChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets or sets the application range of the setting
		/// </summary>
		public ApplicationRange IconApplicationRange
		{
			get
			{
				return iconApplicationRange;
			}
			set
			{
				iconApplicationRange = value;
				OnChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets or sets the setting's CLSID, if exists (right from
		/// the curly brackets and without the bracket itself)
		/// </summary>
		public string CLSID
		{
			get
			{
				return clsid;
			}
			set
			{
				clsid = value;
				OnChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets or sets the folder of the setting's container, based on the selected system location:
		/// E.g. if it's a Desktop.ini-based one, this folder must contain the based desktop.ini file.
		/// <para>Otherwise, it has only informational character.</para>
		/// </summary>
		public string Folder
		{
			get
			{
				return folder;
			}
			set
			{
				folder = value;
				OnChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets or sets the setting item number of the icon in this setting location.
		/// (Only used in ShellIcon cases)
		/// </summary>
		public int ShellIconIndex
		{
			get
			{
				return shellIconNo;
			}
			set
			{
				shellIconNo = value;
				OnChanged(EventArgs.Empty);
			}
		}

		#region Routed events

		/// <summary>
		/// Describes a change event handler, e.g. when the site has been changed 
		/// (So that the UI can refresh itself and reload values if properties change)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public delegate void ChangedEventHandler(SysIconSettingLocation sender, EventArgs e);
		
		/// <summary>
		/// The change event handler.
		/// </summary>
		public event ChangedEventHandler Changed;

		/// <summary>
		/// Raise the change event
		/// </summary>
		/// <param name="e"></param>
		protected void OnChanged(EventArgs e)
		{
			// Copied to a local so that a handler removed between the check and the call cannot
			// leave a null delegate.
			ChangedEventHandler ev = Changed;
			if (ev != null)
			{
				ev(this, e);
			}
		}


		#endregion

		private string regvalue;
		/// <summary>
		/// Gets and sets the registry value of the default icon key, if existing. If unset, the (Default) value will be used.
		/// </summary>
		public string RegistryValue
		{
			get
			{
				return regvalue;
			}
			set
			{
				// Unlike the other setters, this one raises no Changed event.
				regvalue = value;
			}
		}

		/// <summary>
		/// Gets the complete path of the setting location, which might either contain registry keys or a path to a specified desktop.ini file, if set. Otherwise, these infos will be null.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Registry paths include the hive name and end with a backslash after DefaultIcon.
			switch (this.SystemLocation)
			{
				case SystemLocationType.ClassID:

					switch (this.IconApplicationRange)
					{
						case ApplicationRange.CurrentUser:
							return "HKEY_CURRENT_USER\\Software\\Classes\\CLSID\\{" + this.CLSID + @"}\DefaultIcon\";

						case ApplicationRange.AllUsers:
							return "HKEY_LOCAL_MACHINE\\Software\\Classes\\CLSID\\{" + this.CLSID + @"}\DefaultIcon\";

					}
					break;

				case SystemLocationType.ExplorerClassID:
					switch (this.IconApplicationRange)
					{
						case ApplicationRange.CurrentUser:
							return @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Explorer\CLSID\{" + this.CLSID + @"}\DefaultIcon\";

						case ApplicationRange.AllUsers:
							return @"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\Explorer\CLSID\{" + this.CLSID + @"}\DefaultIcon\";

					}
					break;

				// Always under HKEY_LOCAL_MACHINE, matching where SysIcon reads and writes.
				// ShellIconIndex 3 ends in "\Shell Icons\3".
				case SystemLocationType.ShellIcons:

					//This only works with one type of collection - the Shell Icons collection

					return @"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Icons\" + this.ShellIconIndex.ToString();

				case SystemLocationType.DesktopIni:

					// A null Folder concatenates as empty, giving "\Desktop.ini".
					return this.Folder + @"\Desktop.ini";
			}


			// Reached only for a range or type outside the handled members.
			return null;

			
		}
	}


}
