/*
 * Shows the icons one file holds and lets the user pick a file and one icon from it. Setting
 * IconFile writes the text box, and its TextChanged handler rebuilds the list through LoadIcons.
 * LoadIcons ends by calling SelectIcon, which reapplies the stored iconIndex and enables OK only
 * when that index names a listed item. Clicks in the list update iconIndex, and Browse replaces
 * the file. OK and Cancel close the form through the DialogResult values set on them, and the
 * caller then reads IconFile and IconIndex.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SysIconApp
{
	/// <summary>
	/// A dialog that shows the icons a file holds and lets the user pick a file and one of its icons.
	/// </summary>
	public class LocateIconDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox iconFileTextBox;
		private System.Windows.Forms.Button browseBtn;
		private System.Windows.Forms.ListView iconsListView;
		private System.Windows.Forms.ImageList iconsImgList;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.OpenFileDialog openIconFileDialog;

		/// <summary>
		/// The chosen icon number, kept apart from the list's selection so it survives a reload. It
		/// may lie outside the current file's range.
		/// </summary>
		private int iconIndex;

		public LocateIconDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gets or sets the file whose icons are shown.
		/// </summary>
		public string IconFile
		{
			get
			{
				return iconFileTextBox.Text;
			}
			set
			{
				iconFileTextBox.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets the index of the chosen icon in the file.
		/// </summary>
		public int IconIndex
		{
			get
			{
				return iconIndex;
			}
			set
			{
				iconIndex = value;
				// Setting the index before or after IconFile selects the same item, because each
				// path ends in SelectIcon.
				SelectIcon();
			}
		}

		/// <summary>
		/// Fills the list with every icon of the file; a file without icons leaves it empty.
		/// </summary>
		private void LoadIcons()
		{
			iconsListView.BeginUpdate();
			iconsListView.Items.Clear();
			iconsImgList.Images.Clear();

			// An index of -1 with no arrays asks ExtractIconEx for the icon count. A count of 0 or
			// less skips the loop and leaves the list empty.
			int iconCount = Icons.ExtractIconEx(IconFile, -1, null, null, 0);
			for (int i = 0; i < iconCount; i++)
			{
				// A one-slot array takes the large icon handle for icon i only; the small icons
				// are not asked for.
				IntPtr[] largeIconHandles = { IntPtr.Zero };
				Icons.ExtractIconEx(IconFile, i, largeIconHandles, null, 1);
				try
				{
					// An icon that throws ArgumentException while being turned into a bitmap is
					// left without an image.
					iconsImgList.Images.Add(i.ToString(), Icon.FromHandle(largeIconHandles[0]).ToBitmap());
				}
				catch (ArgumentException)
				{
				}
				// The item is added even without an image, so an item's index always equals the
				// icon's number in the file.
				iconsListView.Items.Add(i.ToString(), i.ToString(), i.ToString());
			}

			iconsListView.EndUpdate();
			// Reapplies the previous choice to the new file. For example, index 3 with a two-icon
			// file selects nothing and disables OK.
			SelectIcon();
		}

		/// <summary>
		/// Selects the icon at IconIndex alone. Each item's own flag is set, as before the list has
		/// a window Mono neither clears its selection nor counts it.
		/// </summary>
		private void SelectIcon()
		{
			foreach (ListViewItem item in iconsListView.Items)
				item.Selected = item.Index == iconIndex;
			okBtn.Enabled = iconIndex >= 0 && iconIndex < iconsListView.Items.Count;
			if (okBtn.Enabled)
				iconsListView.Items[iconIndex].EnsureVisible();
		}

		private void iconFileTextBox_TextChanged(object sender, EventArgs e)
		{
			LoadIcons();
		}

		private void iconsListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// With MultiSelect off, the count is 0 or 1. A deselection keeps the last iconIndex
			// but still turns OK off.
			if (iconsListView.SelectedIndices.Count == 1)
				iconIndex = iconsListView.SelectedIndices[0];
			okBtn.Enabled = iconsListView.SelectedItems.Count == 1;
		}

		private void browseBtn_Click(object sender, EventArgs e)
		{
			// Cancelling the file dialog leaves the file as it was. Choosing a file reloads the
			// list through TextChanged.
			if (openIconFileDialog.ShowDialog(this) == DialogResult.OK)
				IconFile = openIconFileDialog.FileName;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.iconFileTextBox = new System.Windows.Forms.TextBox();
			this.browseBtn = new System.Windows.Forms.Button();
			this.iconsListView = new System.Windows.Forms.ListView();
			this.iconsImgList = new System.Windows.Forms.ImageList(this.components);
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.openIconFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// iconFileTextBox
			// 
			this.iconFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.iconFileTextBox.Location = new System.Drawing.Point(12, 12);
			this.iconFileTextBox.Name = "iconFileTextBox";
			this.iconFileTextBox.Size = new System.Drawing.Size(315, 20);
			this.iconFileTextBox.TabIndex = 0;
			this.iconFileTextBox.TextChanged += new System.EventHandler(this.iconFileTextBox_TextChanged);
			// 
			// browseBtn
			// 
			this.browseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.browseBtn.Location = new System.Drawing.Point(333, 10);
			this.browseBtn.Name = "browseBtn";
			this.browseBtn.Size = new System.Drawing.Size(75, 23);
			this.browseBtn.TabIndex = 1;
			this.browseBtn.Text = "Browse...";
			this.browseBtn.Click += new System.EventHandler(this.browseBtn_Click);
			// 
			// iconsListView
			// 
			this.iconsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.iconsListView.HideSelection = false;
			this.iconsListView.LargeImageList = this.iconsImgList;
			this.iconsListView.Location = new System.Drawing.Point(12, 40);
			this.iconsListView.MultiSelect = false;
			this.iconsListView.Name = "iconsListView";
			this.iconsListView.Size = new System.Drawing.Size(396, 200);
			this.iconsListView.TabIndex = 2;
			this.iconsListView.SelectedIndexChanged += new System.EventHandler(this.iconsListView_SelectedIndexChanged);
			// 
			// iconsImgList
			// 
			this.iconsImgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.iconsImgList.ImageSize = new System.Drawing.Size(32, 32);
			// 
			// okBtn
			// 
			this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Location = new System.Drawing.Point(252, 248);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 23);
			this.okBtn.TabIndex = 3;
			this.okBtn.Text = "OK";
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(333, 248);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 23);
			this.cancelBtn.TabIndex = 4;
			this.cancelBtn.Text = "Cancel";
			// 
			// openIconFileDialog
			// 
			this.openIconFileDialog.Filter = "Icon files (*.ico;*.icl;*.dll;*.exe)|*.ico;*.icl;*.dll;*.exe|All files (*.*)|*.*";
			// 
			// LocateIconDialog
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(420, 283);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.iconsListView);
			this.Controls.Add(this.browseBtn);
			this.Controls.Add(this.iconFileTextBox);
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "LocateIconDialog";
			this.ShowInTaskbar = false;
			this.Text = "Locate Icon";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
