/*
 * Shows the icon count of the file typed into the text box and previews the large and small icon
 * at the index chosen in the spinner. Editing either control runs UpdateIcons. The text handler
 * stores the count as label text, and UpdateIcons parses it back, so the label is the only place
 * the count is kept. The two one-slot handle arrays are reused on every call.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security;
using Microsoft.Win32;
using Sunisoft.IrisSkin;

namespace SysIconApp
{
	/// <summary>
	/// A small form that previews the icons contained in a file.
	/// </summary>
	public class GetIconForm : System.Windows.Forms.Form
	{


		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox largeIcon;
		private System.Windows.Forms.PictureBox smallIcon;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.Label label1;
		private SkinEngine skinEngine1;

		IntPtr[] icons_large = new IntPtr[1];
		IntPtr[] icons_small = new IntPtr[1];
		

		public GetIconForm()
		{
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
			
		
            	
			// Called with index -1 and no arrays, the call returns the number of icons in the
			// file.
			label1.Text = Icons.ExtractIconEx(textBox1.Text,-1,null,null,0).ToString();
			UpdateIcons();


		}

		private void UpdateIcons()
		{
			int iconCount;
			// If the label text is not a number, TryParse leaves 0, so every index fails the check
			// below and both boxes are cleared.
			int.TryParse(label1.Text, out iconCount);

			// For example, with a count of 3, indices 0 to 2 show icons and index 3 clears them.
			if (decimal.ToInt32(this.numericUpDown1.Value) < iconCount)
			{
				// Cleared first: an index that yields no icon leaves the arrays as they were.
				icons_large[0] = icons_small[0] = IntPtr.Zero;
				Icons.ExtractIconEx(textBox1.Text, decimal.ToInt32(this.numericUpDown1.Value), icons_large, icons_small, 1);

                try
                {
                
                 // ToBitmap makes a bitmap that no longer needs the handle, which is why the
                 // handles can be destroyed below.
                 largeIcon.Image = Icon.FromHandle(icons_large[0]).ToBitmap();
                 smallIcon.Image = Icon.FromHandle(icons_small[0]).ToBitmap();

                }
                catch (Exception)
                {
                    largeIcon.Image = null;
                    smallIcon.Image = null;
                }
                // Both handles are destroyed on every path through this branch, whether or not the
                // images were built.
                Icons.DestroyIcon(icons_large[0]);
                Icons.DestroyIcon(icons_small[0]);

			}
			else
			{
				largeIcon.Image = null;
				smallIcon.Image = null;
			}
		}

		private void numericUpDown1_ValueChanged(object sender, System.EventArgs e)
		{
			UpdateIcons();
		}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GetIconForm));
            this.largeIcon = new System.Windows.Forms.PictureBox();
            this.smallIcon = new System.Windows.Forms.PictureBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.skinEngine1 = new Sunisoft.IrisSkin.SkinEngine(((System.ComponentModel.Component)(this)));
            ((System.ComponentModel.ISupportInitialize)(this.largeIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smallIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.SuspendLayout();
            // 
            // largeIcon
            // 
            this.largeIcon.Location = new System.Drawing.Point(12, 12);
            this.largeIcon.Name = "largeIcon";
            this.largeIcon.Size = new System.Drawing.Size(32, 32);
            this.largeIcon.TabIndex = 0;
            this.largeIcon.TabStop = false;
            // 
            // smallIcon
            // 
            this.smallIcon.Location = new System.Drawing.Point(50, 12);
            this.smallIcon.Name = "smallIcon";
            this.smallIcon.Size = new System.Drawing.Size(16, 16);
            this.smallIcon.TabIndex = 1;
            this.smallIcon.TabStop = false;
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBox1.Location = new System.Drawing.Point(12, 56);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(185, 20);
            this.textBox1.TabIndex = 2;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.numericUpDown1.Location = new System.Drawing.Point(203, 56);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            2147483647,
            0,
            0,
            -2147483648});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(91, 20);
            this.numericUpDown1.TabIndex = 3;
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(72, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "label1";
            // 
            // skinEngine1
            // 
            this.skinEngine1.SerialNumber = "YOUR_IRISSKIN_SERIAL_NUMBER";
            this.skinEngine1.SkinAllForm = false;
            this.skinEngine1.SkinDialogs = false;
            this.skinEngine1.SkinFile = "C:\\Program Files\\IrisSkin\\Skins\\One\\OneBlue.ssk";
            this.skinEngine1.SkinScrollBar = false;
            this.skinEngine1.SkinStreamMain = ((System.IO.Stream)(resources.GetObject("skinEngine1.SkinStreamMain")));
            // 
            // GetIconForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(306, 88);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numericUpDown1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.smallIcon);
            this.Controls.Add(this.largeIcon);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GetIconForm";
            this.Text = "Get Icon";
            ((System.ComponentModel.ISupportInitialize)(this.largeIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smallIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

	}
}
