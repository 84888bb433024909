using Microsoft.Win32;
using System;
using System.Windows.Forms;
using System.Security.Principal;
using System.Security.Permissions;
using System.Threading;
using System.Drawing;
using System.IO;

namespace SysIconApp
{
	/// <summary>
	/// A type that represents a Windows system icon and where its setting is stored.
	/// Only the default constructor is used in this program.
	/// </summary>
	public class SysIcon
	{
		private int iconIndex;
		private int originalIconIndex;
		private string iconFile;
		private string originalIconFile;
		private SysIcon subIcon;
		private SysIcon parentIcon;
		private SysIcon topIcon;

		private bool useDefault;
		private SysIcon winDef;
		private SysIconSettingLocation settingLocation;
		private string caption;

		private Icon icon;

		private ListViewItem li;

		
		/// <summary>
		/// Creates a new SysIcon instance.
		/// </summary>
		public SysIcon()
		{

            settingLocation = new SysIconSettingLocation();
            settingLocation.Changed += new SysIconSettingLocation.ChangedEventHandler(SettingLocation_Changed);

            li = new SysIconListViewItem();

        }

        /// <summary>
        /// Mono's ListViewItem.Clone leaves the copy's subitems owned by the original item and
        /// drops the image key, so the copy would be drawn at the original's place and without its
        /// image; this item's copy is a list item of its own.
        /// </summary>
        private class SysIconListViewItem : ListViewItem
        {
            public override object Clone()
            {
                ListViewItem clone = new ListViewItem(this.Text, this.ImageKey);
                for (int i = 1; i < this.SubItems.Count; i++)
                    clone.SubItems.Add(this.SubItems[i].Text);
                clone.ForeColor = this.ForeColor;
                clone.BackColor = this.BackColor;
                clone.Tag = this.Tag;
                return clone;
            }
        }

        void SettingLocation_Changed(SysIconSettingLocation sender, EventArgs e)
        {
            InvalidateListViewItem();
        }


        /// <summary>
        /// Gets or sets the index of this icon item in the file
        /// </summary>
        public int IconIndex
        {
            // The default's field is read rather than its property, so the default instance's own
            // UseDefault has no effect. IconFile does the same.
            get
            {
                //Simple check whether the default setting should be used here:
                if (UseDefault)
                    return WindowsDefault.iconIndex;

                return iconIndex;
            }
            set
            {
                iconIndex = value;
                InvalidateListViewItem();
                InvalidateIcon();
            }
        }

		/// <summary>
		/// Gets the original index of the icon item in the file
		/// </summary>
		public int OriginalIconIndex
		{
			get
			{
				return originalIconIndex;
			}
		}

        /// <summary>
		/// Gets and sets the icons location on the hard disk/search path
		/// Environment variables are replaced by default.
		/// </summary>
        public string IconFile
        {
            get
            {
                //Simple check whether the default setting should be used here:
                if (UseDefault)
                    return WindowsDefault.iconFile;

                return iconFile;
            }
            // The incoming text is compared with the stored, already expanded text. Setting
            // "%SystemRoot%\a.ico" again therefore expands and refreshes again. value must not be
            // null, because ExpandEnvironmentVariables throws on null.
            set
            {
                //translate environment variables, such as "%SystemRoot%" here:
                if (iconFile == null || !iconFile.Equals(value))
                {
                    iconFile = System.Environment.ExpandEnvironmentVariables(value);
                    InvalidateIcon();
                    InvalidateListViewItem();
                }
            }
        }

        /// <summary>
        /// ExtractIconEx with index -1 and no buffers returns the number of icons in the file. An
        /// image is extracted only when IconIndex is below that count; otherwise, or with no file,
        /// the image becomes null. If Icon.FromHandle throws, the previous image is kept.
        /// </summary>
        protected void InvalidateIcon()
        {
            //Invalidate icon
            if (iconFile == null)
            {

                Icon = null;

            }

            else if (Icons.ExtractIconEx(iconFile, -1, null, null, 0) > IconIndex)
            {
                IntPtr[] largeIconHandles = new IntPtr[1];
                IntPtr[] smallIconHandles = new IntPtr[1];
                Icons.ExtractIconEx(iconFile, IconIndex, largeIconHandles, smallIconHandles, 1);
                try
                {
                    // A copy that owns its own handle, so the extracted ones can be destroyed.
                    Icon = (Icon)Icon.FromHandle(largeIconHandles[0]).Clone();
                }
                catch { }
                Icons.DestroyIcon(largeIconHandles[0]);
                Icons.DestroyIcon(smallIconHandles[0]);

            }
            else
            {
                Icon = null;
            }
        }

		/// <summary>
		/// Gets the icons original location on the hard disk/search path; If modified is true, a difference can be seen here.
		/// Environment variables are replaced by default.
		/// </summary>
		public string OriginalIconFile
		{
			get
			{
				return originalIconFile;
			}
		}

		/// <summary>
		/// Returns whether the setting of this icon has been modified since it has been loaded
		/// </summary>
		public bool Modified
		{
			get
			{
				// This compares through the getters, so with UseDefault set, the default's file
				// and index are compared with the loaded ones. Switching to the default counts as
				// a change only when the default differs from what was loaded. The file comparison
				// ignores case.
				return !(this.IconFile.Equals(this.OriginalIconFile, StringComparison.InvariantCultureIgnoreCase) & this.IconIndex.Equals(this.OriginalIconIndex));
			}
		}

		/// <summary>
		/// Gets a reference to a SubIcon linked to this icon.
		/// </summary>
		public SysIcon SubIcon
		{
			get
			{
				return subIcon;
			}
			set
			{
				subIcon = value;
	
			}
		}

		/// <summary>
		/// Gets a reference to the parent icon linked to this icon.
		/// </summary>
		public SysIcon ParentIcon
		{
			get
			{
				return parentIcon;
			}
			set
			{
				parentIcon = value;
		
			}
		}

		/// <summary>
		/// Gets access to the Highest SysIcon in the chain.
		/// </summary>
		public SysIcon TopIcon
		{
			get
			{
				return topIcon;
			}
			set
			{
				topIcon = value;

			}
		}

		/// <summary>
		/// Gets and sets whether this icon uses the operating system's default settings (i.e. a null setting in registry)
		/// </summary>
		public bool UseDefault
		{
			get
			{
				return useDefault;
			}
			set
			{
				useDefault = value;
				this.InvalidateIcon();
				this.InvalidateListViewItem();
			}
		}

		/// <summary>
		/// Returns an initial SysIcon instance that you can use for this icon
		/// </summary>
		public SysIcon WindowsDefault
		{
			// The default is kept on TopIcon, so every icon in a chain shares one. With no
			// TopIcon, this getter throws NullReferenceException while the setter reports
			// InvalidOperationException.
			get
			{
				return this.TopIcon.winDef;
			}
			set
			{
				try
				{
					this.TopIcon.winDef = value;
				}
				catch (NullReferenceException)
				{
					throw new InvalidOperationException("The SysIcon's WindowsDefault cannot be changed because no TopIcon is referenced!");
				}
						
			}
		}

		/// <summary>
		/// Gets and sets where the icon setting is stored in the system.
		/// </summary>
		public SysIconSettingLocation SettingLocation
		{
			get
			{
				return settingLocation;
			}
			set
			{
				settingLocation = value;
			}
		}

		/// <summary>
		/// Gets or sets the caption of the topmost icon object.
		/// </summary>
		public string Caption
		{
			// Caption is also kept on TopIcon. Without one, the getter returns null and the setter
			// throws InvalidOperationException.
			get
			{
				if (this.TopIcon != null)
				{
					return TopIcon.caption;
				}
				else
				{
					return null;
				}
			}
			set
			{
				try
				{
					this.TopIcon.caption = value;
				}
				catch (NullReferenceException)
				{
					throw new InvalidOperationException("The SysIcon's caption cannot be changed because no TopIcon is referenced!");
				}
			}
		}

		/// <summary>
		/// Returns whether the icon can be changed by the given user. Checks for elevated privileges.
		/// </summary>
		public bool Editable
		{
			// The principal policy only takes effect if it is set before the thread's principal is
			// first read; it is set again on every call. Power Users and elevated administrators may
			// edit everything. Other users may edit only per-user settings outside Shell Icons, since
			// Shell Icons is always written under HKEY_LOCAL_MACHINE.
			get
			{
				AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
				WindowsPrincipal principal = Thread.CurrentPrincipal as WindowsPrincipal;
				if (principal.IsInRole(WindowsBuiltInRole.PowerUser) || principal.IsInRole(WindowsBuiltInRole.Administrator))
				{
					return true;
				}

				if (this.SettingLocation.IconApplicationRange == SysIconSettingLocation.ApplicationRange.CurrentUser)
				{
					if (this.SettingLocation.SystemLocation != SysIconSettingLocation.SystemLocationType.ShellIcons)
					{
						return true;
					}
				}

				return false;
			}
		}

        /// <summary>
        /// Setting the image also stores it in the Tag of a subitem named "icon", created on first
        /// use. Reading ListViewItem here refreshes the whole item each time.
        /// </summary>
        protected System.Drawing.Icon Icon
        {
            get
            {
                return icon;
            }
            set
            {
                icon = value;
                if (this.ListViewItem.SubItems["icon"] != null)
                {
                    this.ListViewItem.SubItems["icon"].Tag = this.icon;
                }
                else
                {
                    ListViewItem.ListViewSubItem iconsubitem = this.ListViewItem.SubItems.Add("");
                    iconsubitem.Name = "icon";  
                    iconsubitem.Tag = this.icon;
                }

            }
        }

		/// <summary>
		/// Gets the icon this SysIcon represents.
		/// </summary>
		public System.Drawing.Icon IconImage
		{
			// Falls back to the default's image when this icon has none, such as when the file is
			// missing or the index is past its last icon.
			get
			{
                if (!UseDefault)
                {
                    if (icon != null)
                        return icon;
                    else

                        return WindowsDefault.icon;
                }
                else

                    return WindowsDefault.icon;

			}
		}

		/// <summary>
		/// Returns and updates a ListViewItem that can be used to present this SysIcon in a ListView.
		/// </summary>
		public ListViewItem ListViewItem
		{
			get
			{
				// Every read refreshes the subitems and colors first.
				this.InvalidateListViewItem();
				return li;
			}
		}

		/// <summary>
		/// Updates the ListViewItem represenation of this icon, e.g. when Caption/Icon have been changed.
		/// </summary>
		public void InvalidateListViewItem()
		{
            // Subitems are found by name and created only once, so repeated calls update them in
            // place.
            if (this.li.SubItems["file"] == null)
            {
				//Add a subitem if it doesn't exist yet:
                this.li.SubItems.Add(this.IconFile).Name = "file";
            }

            else

                //Otherwise, update its value.
                this.li.SubItems["file"].Text = IconFile;

            if (this.li.SubItems["index"] == null)
            {
                this.li.SubItems.Add(this.IconIndex.ToString()).Name = "index";
            }
            else

                this.li.SubItems["index"].Text = IconIndex.ToString();

			if (this.li.SubItems["place"] == null)
			{
				this.li.SubItems.Add(SettingLocation.ToString()).Name = "place";
			}
			else
				this.li.SubItems["place"].Text = SettingLocation.ToString();

            if (this.li.SubItems["caption"] == null)
            {
                this.li.SubItems.Add(Caption).Name = "caption";
            }
            else
                this.li.SubItems["caption"].Text = Caption;



			// The list view's image list is looked up by caption.
			this.li.ImageKey = this.Caption;

			// Gray text marks icons the user cannot edit. Light yellow marks a custom setting.
			this.li.ForeColor = this.Editable ? SystemColors.WindowText : SystemColors.GrayText;
			this.li.BackColor = this.UseDefault ? SystemColors.Window : Color.LightYellow;
			

			// Maps a list item back to its SysIcon.
			this.li.Tag = this;
			// Only the item's own bounds are repainted, and only when it belongs to a list view.
			if (this.li.ListView != null)
			{
                this.li.ListView.Invalidate(this.li.Bounds);
			}

		}

        /// <summary>
        /// Tries to load the information for this icon from its <see cref="SysIconSettingLocation" />
        /// </summary>
        public void LoadFromLocation()
        {

             RegistryKey rk = null;
             // Cleared first so that the IconFile and IconIndex getters return this instance's own
             // values, not the default's, while the setting is parsed and compared. Setting it
             // also refreshes the image and the list item.
             UseDefault = false;

            // 1. Get original information from windows


             switch (SettingLocation.SystemLocation)
             {
                 case SysIconSettingLocation.SystemLocationType.ClassID:

                     switch (this.SettingLocation.IconApplicationRange)
                     {
                         case SysIconSettingLocation.ApplicationRange.CurrentUser:
                             // OpenSubKey opens read-only and returns null when the key is
                             // missing, which selects the default below.
                             rk = Registry.CurrentUser.OpenSubKey(@"Software\Classes\CLSID\{" + this.SettingLocation.CLSID + @"}\DefaultIcon");
                             break;
                         case SysIconSettingLocation.ApplicationRange.AllUsers:
                             rk = Registry.LocalMachine.OpenSubKey(@"Software\Classes\CLSID\{" + this.SettingLocation.CLSID + @"}\DefaultIcon");
                             break;
                     }

                     //Not specified explicitly:
                     if (rk == null)
                     {
                         // With no key, the default's file and index also become the originals, so
                         // Modified starts false.
                         originalIconFile = this.WindowsDefault.IconFile;
                         originalIconIndex = this.WindowsDefault.IconIndex;
                         this.UseDefault = true;

                     }
                     else
                     { 

                     string val = null;
                     // The named value is tried first, then the key's (Default) value. A value
                     // that is not a string reads as null.
                     if (this.SettingLocation.RegistryValue != null && !this.SettingLocation.RegistryValue.Equals(""))
                         val = rk.GetValue(this.SettingLocation.RegistryValue) as String;
                     if (val == null)
                         val = rk.GetValue("") as String;

                     this.LoadFromString(val);
                     // Compares fields, ignoring case by the current culture. The other branches
                     // compare ordinally and case-sensitively.
                     if (this.iconFile.Equals(this.WindowsDefault.iconFile, StringComparison.CurrentCultureIgnoreCase) && this.iconIndex.Equals(this.WindowsDefault.iconIndex))
                         this.UseDefault = true;


                     }

                     break;
                 case SysIconSettingLocation.SystemLocationType.ExplorerClassID:

                     switch (this.SettingLocation.IconApplicationRange)
                     {
                         case SysIconSettingLocation.ApplicationRange.CurrentUser:
                             rk = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\CLSID\{" + this.SettingLocation.CLSID + @"}\DefaultIcon");
                             break;
                         case SysIconSettingLocation.ApplicationRange.AllUsers:
                             rk = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\CLSID\{" + this.SettingLocation.CLSID + @"}\DefaultIcon");
                             break;
                     }

                    //Not specified explicitly:

                     if (rk != null)
                     {
                         string val = null;
                         if (this.SettingLocation.RegistryValue != null && !this.SettingLocation.RegistryValue.Equals(""))
                             val = rk.GetValue(this.SettingLocation.RegistryValue) as String;
                         if (val == null)
                             val = rk.GetValue("") as String;

                         this.LoadFromString(val);
                         if (this.IconFile.Equals(this.WindowsDefault.IconFile))
                             if (this.IconIndex.Equals(this.WindowsDefault.IconIndex))
                                 this.UseDefault = true;

                     }
                     else
                     {
                             originalIconFile = this.WindowsDefault.IconFile;
                             originalIconIndex = this.WindowsDefault.IconIndex;
                             this.UseDefault = true;
                     }

                     break;


                 case SysIconSettingLocation.SystemLocationType.ShellIcons:

                     // Shell Icons is read only from HKEY_LOCAL_MACHINE, whatever the range. The
                     // value name is ShellIconIndex in decimal.
                     rk = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Icons");

                     if (rk != null)
                     {

                         //Not exists: use default
                         string val = rk.GetValue(this.SettingLocation.ShellIconIndex.ToString()) as String;
                         if (val != null)
                         {
                             this.LoadFromString(val);
                             if (this.IconFile.Equals(this.WindowsDefault.IconFile))
                                 if (this.IconIndex.Equals(this.WindowsDefault.IconIndex))
                                     this.UseDefault = true;
                         }

                         else
                         {
                             originalIconFile = this.WindowsDefault.IconFile;
                             originalIconIndex = this.WindowsDefault.IconIndex;
                             this.UseDefault = true;
                         }
                     }
                     else

                     {
                         originalIconFile = this.WindowsDefault.IconFile;
                         originalIconIndex = this.WindowsDefault.IconIndex;
                         this.UseDefault = true;
                     }

                     break;
                 case SysIconSettingLocation.SystemLocationType.DesktopIni:
                     throw new NotImplementedException("Loading from Desktop.ini files is not yet implemented!");

             }
             if (rk != null)
                 rk.Close();
            




        }

        /// <summary>
        /// str must not be null. The text after the last comma is the index and the rest is the
        /// file. For example, "%SystemRoot%\system32\shell32.dll,3" gives the expanded path to
        /// shell32.dll and index 3. No comma, or a comma at position 0, makes the whole string the
        /// file with index 0. int.Parse throws FormatException when the part after the comma is not
        /// an integer.
        /// </summary>
        private void LoadFromString(String str)
        {

            // 2. Parse these information, use original information otherwise if they're not valid

            if (str.LastIndexOf(',') > 0)
            {
                originalIconIndex = int.Parse(str.Substring(str.LastIndexOf(',') + 1));
                originalIconFile = Environment.ExpandEnvironmentVariables(str.Substring(0, str.LastIndexOf(',')));

            }
            else
            {
                originalIconIndex = 0;
                originalIconFile = Environment.ExpandEnvironmentVariables(str);

            }

			//Filename only: search the App Paths and the system folders
			if (!File.Exists(originalIconFile))
			{
				// The lookup order is the App Paths key under HKEY_LOCAL_MACHINE (its default
				// value), then the System folder, then its parent. The first two replace only the
				// file and keep the parsed index.
				string fileName = originalIconFile;

				RegistryKey appPathKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\" + fileName.Trim());
				if (appPathKey !=null)
				{
					originalIconFile = appPathKey.GetValue("") as String;
					appPathKey.Close();
				}
                else if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\" + fileName))
                {
                    originalIconFile = Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\" + fileName;
                }
                // Mono has no System folder and gives "" for it, whose parent can't be asked for;
                // there the lookup goes on to the fallback below.
                else if (Environment.GetFolderPath(Environment.SpecialFolder.System) != ""
                         && File.Exists(Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.System)).FullName + @"\" + fileName))
                {
                    originalIconFile = Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.System)).FullName + @"\" + fileName;
                }
				else
				{
					// When nothing is found, the whole expanded string, comma part included,
					// becomes the file, and the index becomes 0.
					originalIconFile = Environment.ExpandEnvironmentVariables(str);
					originalIconIndex = 0;
				}

				
			}


            // IconFile is set before IconIndex because the IconFile setter extracts the image with
            // the old index. The IconIndex setter then extracts it again from the new file with
            // the new index, so the image is right only after both lines.
            IconFile = OriginalIconFile;
            IconIndex = OriginalIconIndex;

			
			// Both sides are always evaluated. When called from LoadFromLocation, UseDefault is
			// still false here, so the getters return this instance's own values. The file
			// comparison is ordinal and case-sensitive.
			UseDefault = IconIndex.Equals(this.WindowsDefault.IconIndex) & IconFile.Equals(this.WindowsDefault.IconFile);

        }

		/// <summary>
		/// Contains information about the success of the saving process
		/// </summary>
		public struct SaveResult
		{
			public bool Succesful;
			public bool Saved;
		}

		/// <summary>
		/// Saves the icon's setting to the system. Requires administrative privileges if this SysIcon instance represents a system-wide setting
		/// </summary>
		/// <returns>A <see cref="SaveResult" /></returns>
		/// <remarks>
		/// This function's behaviour is 'undefined' when it's called from a non-elevated environment and the SettingLocation is system-wide.
		/// </remarks>
		public SaveResult Save()
		{
			// Succesful becomes false only on UnauthorizedAccessException. Saved is true only
			// after a write or delete went through. An unmodified icon returns Saved false and
			// Succesful true.
			SaveResult res = new SaveResult();
			res.Saved = false;
			res.Succesful = true;

            //We should not change anything in the registry if we don't need to
			if (this.Modified)
			{
				try
				{
					RegistryKey rk = null;
					switch (SettingLocation.SystemLocation)
					{
						case SysIconSettingLocation.SystemLocationType.ClassID:

							switch (this.SettingLocation.IconApplicationRange)
							{
								case SysIconSettingLocation.ApplicationRange.CurrentUser:
									rk = Registry.CurrentUser;
									break;
								case SysIconSettingLocation.ApplicationRange.AllUsers:
									rk = Registry.LocalMachine;
									break;
							}

							// With UseDefault, the whole DefaultIcon key is deleted. DeleteSubKey
							// throws ArgumentException when the key does not exist, and only
							// UnauthorizedAccessException is caught below, so that exception
							// reaches the caller.
							if (this.UseDefault)
							{
								//Use default: Delete Value in registry.
								rk.DeleteSubKey(SysIcon.CLSIDDefaultIconKey(this.SettingLocation.CLSID));
							}
							else
							{

                                // rk now refers to the DefaultIcon key itself, which the Close
                                // below releases.
                                rk = rk.CreateSubKey(SysIcon.CLSIDDefaultIconKey(this.SettingLocation.CLSID));
								// Written as "file,index", the shape LoadFromString parses. The
								// file is stored already expanded, because the IconFile setter
								// expands variables.
								rk.SetValue("", this.IconFile + "," + this.IconIndex.ToString());
							}
							rk.Close();

							break;
						case SysIconSettingLocation.SystemLocationType.ExplorerClassID:

							switch (this.SettingLocation.IconApplicationRange)
							{
								case SysIconSettingLocation.ApplicationRange.CurrentUser:
									rk = Registry.CurrentUser;
								
									break;
								case SysIconSettingLocation.ApplicationRange.AllUsers:
									rk = Registry.LocalMachine;
								
									break;
							}
						

							//If we're using the default system
							
							if (this.UseDefault)
							{
								//Use default: Delete Value in registry.

								rk.DeleteSubKey(ExplorerCLSIDKey(SettingLocation.CLSID) + "\\DefaultIcon"); 
							}
							else
							{
								//Create the key (Microsoft guidelines suggest to create keys prior to editing by default, anyway, the CreateSubKey methos takes care of that)

                                RegistryKey rk2 = rk.CreateSubKey(ExplorerCLSIDKey(SettingLocation.CLSID) + "\\DefaultIcon"); //Save the state
								// Same "file,index" format as the ClassID case.
								rk2.SetValue("", this.IconFile + "," + this.IconIndex.ToString());
								rk2.Close();
							}

							break;

						case SysIconSettingLocation.SystemLocationType.ShellIcons:

							// Shell Icons is always machine-wide, whatever IconApplicationRange
							// says. CreateSubKey opens it writable and creates it if missing.
							rk = Registry.LocalMachine.CreateSubKey(SysIcon.ShellIconsKey);
				
							if (this.UseDefault)
							{
								// The value is named by ShellIconIndex in decimal, so 3 gives
								// value "3". DeleteValue throws ArgumentException if that value is
								// absent.
								rk.DeleteValue(this.SettingLocation.ShellIconIndex.ToString());
							}
							else
							{
								rk.SetValue(this.SettingLocation.ShellIconIndex.ToString(), this.IconFile + "," + this.IconIndex.ToString());
							}

							rk.Close();

							break;

						case SysIconSettingLocation.SystemLocationType.DesktopIni:

							throw new NotImplementedException("Saving SysIcons to Desktop.ini files is not yet implemented!");

					}

					// Reached only when the switch finished without an exception. The current file
					// and index become the new originals, so Modified reads false. On a failure
					// they stay as they were and Modified stays true. With UseDefault, the
					// originals become the default's file and index.
					res.Saved = true;
					this.originalIconFile = this.IconFile;
					this.originalIconIndex = this.IconIndex;
				}
				catch (UnauthorizedAccessException)
				{
					res.Succesful = false;
				}
			}

            else
                res.Saved = false;

            return res;

		}

		#region Static Stuff

		/// <summary>
		/// Get the ExplorerCLSID key from the given CLSID
		/// </summary>
		/// <param name="CLSID">The CLSID to compute</param>
		/// <returns></returns>
		public static string ExplorerCLSIDKey(string CLSID)
		{
			// The path is relative to a hive root and omits DefaultIcon, which callers append. The
			// CLSID comes without braces, so "X" gives "...\CLSID\{X}".
			return @"Software\Microsoft\Windows\CurrentVersion\Explorer\CLSID\{" + CLSID + "}";
		}

		/// <summary>
		/// Get the Default Icon Key of the given CLSID
		/// </summary>
		/// <param name="CLSID"></param>
		/// <returns></returns>
		public static string CLSIDDefaultIconKey(string CLSID)
		{
			// The path is relative to a hive root; CLSID "X" gives
			// "Software\Classes\CLSID\{X}\DefaultIcon".
			return @"Software\Classes\CLSID\{" + CLSID + @"}\DefaultIcon";
		}

		/// <summary>
		/// Gets the ShellIcons Key
		/// </summary>
		public static string ShellIconsKey
		{
			get
			{
				return @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Icons";
			}
		}

		

		#endregion

	}
}
