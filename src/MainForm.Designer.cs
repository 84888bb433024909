namespace SysIconApp
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.currentSysIconRowGroupBox = new System.Windows.Forms.GroupBox();
            this.closeCurrentSysIconRowGroupBoxBtn = new System.Windows.Forms.Button();
            this.currentSysIconAddInfoStatusStrip = new System.Windows.Forms.StatusStrip();
            this.smallIconPreviewToolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.editSysIconPanel = new System.Windows.Forms.Panel();
            this.editSysIconInnerPanel = new System.Windows.Forms.TableLayoutPanel();
            this.editedSysIconImg = new System.Windows.Forms.PictureBox();
            this.editedSysIconSmallImg = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.applyModificationBtn = new System.Windows.Forms.Button();
            this.cancelModificationBtn = new System.Windows.Forms.Button();
            this.useDefaultBtn = new System.Windows.Forms.Button();
            this.relocateIconBtn = new System.Windows.Forms.Button();
            this.editSysIconBtn = new System.Windows.Forms.Button();
            this.rowSysIconListView = new System.Windows.Forms.ListView();
            this.columnHeaderRowIconImage = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderIconFile = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderIconIndex = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderIconLocation = new System.Windows.Forms.ColumnHeader();
            this.rowSysIconsImgList = new System.Windows.Forms.ImageList(this.components);
            this.topPrioSysIconsListView = new System.Windows.Forms.ListView();
            this.columnHeaderTopIconImage = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderIconCaption = new System.Windows.Forms.ColumnHeader();
            this.topPrioSysIconsImgList = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveModificationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reloadIconsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveModificationsInstantlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideUnchangableIconsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.simpleModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.debugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getIconToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reloadIconSettingsListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.homePageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.visitSysIconSourceforgeProjectPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.msgStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.processStatusProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.skinEngine1 = new Sunisoft.IrisSkin.SkinEngine(((System.ComponentModel.Component)(this)));
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.currentSysIconRowGroupBox.SuspendLayout();
            this.currentSysIconAddInfoStatusStrip.SuspendLayout();
            this.editSysIconPanel.SuspendLayout();
            this.editSysIconInnerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editedSysIconImg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editedSysIconSmallImg)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitter1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.currentSysIconRowGroupBox);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.topPrioSysIconsListView);
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            this.toolStripContainer1.Name = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.menuStrip1);
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // currentSysIconRowGroupBox
            // 
            this.currentSysIconRowGroupBox.Controls.Add(this.closeCurrentSysIconRowGroupBoxBtn);
            this.currentSysIconRowGroupBox.Controls.Add(this.currentSysIconAddInfoStatusStrip);
            this.currentSysIconRowGroupBox.Controls.Add(this.editSysIconPanel);
            this.currentSysIconRowGroupBox.Controls.Add(this.editSysIconBtn);
            this.currentSysIconRowGroupBox.Controls.Add(this.rowSysIconListView);
            resources.ApplyResources(this.currentSysIconRowGroupBox, "currentSysIconRowGroupBox");
            this.currentSysIconRowGroupBox.Name = "currentSysIconRowGroupBox";
            this.currentSysIconRowGroupBox.TabStop = false;
            this.currentSysIconRowGroupBox.VisibleChanged += new System.EventHandler(this.currentSysIconRowGroupBox_VisibleChanged);
            // 
            // closeCurrentSysIconRowGroupBoxBtn
            // 
            resources.ApplyResources(this.closeCurrentSysIconRowGroupBoxBtn, "closeCurrentSysIconRowGroupBoxBtn");
            this.closeCurrentSysIconRowGroupBoxBtn.Name = "closeCurrentSysIconRowGroupBoxBtn";
            this.closeCurrentSysIconRowGroupBoxBtn.UseVisualStyleBackColor = true;
            this.closeCurrentSysIconRowGroupBoxBtn.Click += new System.EventHandler(this.closeCurrentSysIconRowGroupBoxBtn_Click);
            // 
            // currentSysIconAddInfoStatusStrip
            // 
            this.currentSysIconAddInfoStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.smallIconPreviewToolStripStatusLabel1});
            resources.ApplyResources(this.currentSysIconAddInfoStatusStrip, "currentSysIconAddInfoStatusStrip");
            this.currentSysIconAddInfoStatusStrip.MinimumSize = new System.Drawing.Size(0, 22);
            this.currentSysIconAddInfoStatusStrip.Name = "currentSysIconAddInfoStatusStrip";
            this.currentSysIconAddInfoStatusStrip.SizingGrip = false;
            // 
            // smallIconPreviewToolStripStatusLabel1
            // 
            this.smallIconPreviewToolStripStatusLabel1.Name = "smallIconPreviewToolStripStatusLabel1";
            resources.ApplyResources(this.smallIconPreviewToolStripStatusLabel1, "smallIconPreviewToolStripStatusLabel1");
            // 
            // editSysIconPanel
            // 
            resources.ApplyResources(this.editSysIconPanel, "editSysIconPanel");
            this.editSysIconPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.editSysIconPanel.Controls.Add(this.editSysIconInnerPanel);
            this.editSysIconPanel.Name = "editSysIconPanel";
            // 
            // editSysIconInnerPanel
            // 
            resources.ApplyResources(this.editSysIconInnerPanel, "editSysIconInnerPanel");
            this.editSysIconInnerPanel.Controls.Add(this.editedSysIconImg, 0, 0);
            this.editSysIconInnerPanel.Controls.Add(this.editedSysIconSmallImg, 1, 0);
            this.editSysIconInnerPanel.Controls.Add(this.tableLayoutPanel2, 4, 0);
            this.editSysIconInnerPanel.Controls.Add(this.useDefaultBtn, 3, 0);
            this.editSysIconInnerPanel.Controls.Add(this.relocateIconBtn, 2, 0);
            this.editSysIconInnerPanel.Name = "editSysIconInnerPanel";
            // 
            // editedSysIconImg
            // 
            resources.ApplyResources(this.editedSysIconImg, "editedSysIconImg");
            this.editedSysIconImg.Name = "editedSysIconImg";
            this.editedSysIconImg.TabStop = false;
            // 
            // editedSysIconSmallImg
            // 
            resources.ApplyResources(this.editedSysIconSmallImg, "editedSysIconSmallImg");
            this.editedSysIconSmallImg.Name = "editedSysIconSmallImg";
            this.editedSysIconSmallImg.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.applyModificationBtn, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.cancelModificationBtn, 0, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // applyModificationBtn
            // 
            resources.ApplyResources(this.applyModificationBtn, "applyModificationBtn");
            this.applyModificationBtn.Name = "applyModificationBtn";
            this.applyModificationBtn.UseVisualStyleBackColor = true;
            this.applyModificationBtn.Click += new System.EventHandler(this.applyModificationBtn_Click);
            // 
            // cancelModificationBtn
            // 
            resources.ApplyResources(this.cancelModificationBtn, "cancelModificationBtn");
            this.cancelModificationBtn.Name = "cancelModificationBtn";
            this.cancelModificationBtn.UseVisualStyleBackColor = true;
            this.cancelModificationBtn.Click += new System.EventHandler(this.cancelModificationBtn_Click);
            // 
            // useDefaultBtn
            // 
            resources.ApplyResources(this.useDefaultBtn, "useDefaultBtn");
            this.useDefaultBtn.Name = "useDefaultBtn";
            this.useDefaultBtn.UseVisualStyleBackColor = true;
            this.useDefaultBtn.Click += new System.EventHandler(this.useDefaultBtn_Click);
            // 
            // relocateIconBtn
            // 
            resources.ApplyResources(this.relocateIconBtn, "relocateIconBtn");
            this.relocateIconBtn.Name = "relocateIconBtn";
            this.relocateIconBtn.UseVisualStyleBackColor = true;
            this.relocateIconBtn.Click += new System.EventHandler(this.relocateIconBtn_Click);
            // 
            // editSysIconBtn
            // 
            resources.ApplyResources(this.editSysIconBtn, "editSysIconBtn");
            this.editSysIconBtn.Name = "editSysIconBtn";
            this.editSysIconBtn.UseVisualStyleBackColor = true;
            this.editSysIconBtn.VisibleChanged += new System.EventHandler(this.editSysIconBtn_VisibleChanged);
            this.editSysIconBtn.Click += new System.EventHandler(this.editSysIconBtn_Click);
            // 
            // rowSysIconListView
            // 
            this.rowSysIconListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderRowIconImage,
            this.columnHeaderIconFile,
            this.columnHeaderIconIndex,
            this.columnHeaderIconLocation});
            resources.ApplyResources(this.rowSysIconListView, "rowSysIconListView");
            this.rowSysIconListView.FullRowSelect = true;
            this.rowSysIconListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.rowSysIconListView.HideSelection = false;
            this.rowSysIconListView.MultiSelect = false;
            this.rowSysIconListView.Name = "rowSysIconListView";
            this.rowSysIconListView.ShowItemToolTips = true;
            this.rowSysIconListView.SmallImageList = this.rowSysIconsImgList;
            this.rowSysIconListView.UseCompatibleStateImageBehavior = false;
            this.rowSysIconListView.View = System.Windows.Forms.View.Details;
            this.rowSysIconListView.DoubleClick += new System.EventHandler(this.rowSysIconListView_DoubleClick);
            this.rowSysIconListView.Resize += new System.EventHandler(this.rowSysIconListView_Resize);
            this.rowSysIconListView.SelectedIndexChanged += new System.EventHandler(this.rowSysIconListView_SelectedIndexChanged);
            // 
            // columnHeaderRowIconImage
            // 
            resources.ApplyResources(this.columnHeaderRowIconImage, "columnHeaderRowIconImage");
            // 
            // columnHeaderIconFile
            // 
            resources.ApplyResources(this.columnHeaderIconFile, "columnHeaderIconFile");
            // 
            // columnHeaderIconIndex
            // 
            resources.ApplyResources(this.columnHeaderIconIndex, "columnHeaderIconIndex");
            // 
            // columnHeaderIconLocation
            // 
            resources.ApplyResources(this.columnHeaderIconLocation, "columnHeaderIconLocation");
            // 
            // rowSysIconsImgList
            // 
            this.rowSysIconsImgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.rowSysIconsImgList, "rowSysIconsImgList");
            this.rowSysIconsImgList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // topPrioSysIconsListView
            // 
            this.topPrioSysIconsListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.topPrioSysIconsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderTopIconImage,
            this.columnHeaderIconCaption});
            resources.ApplyResources(this.topPrioSysIconsListView, "topPrioSysIconsListView");
            this.topPrioSysIconsListView.FullRowSelect = true;
            this.topPrioSysIconsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.topPrioSysIconsListView.HideSelection = false;
            this.topPrioSysIconsListView.MultiSelect = false;
            this.topPrioSysIconsListView.Name = "topPrioSysIconsListView";
            this.topPrioSysIconsListView.ShowItemToolTips = true;
            this.topPrioSysIconsListView.SmallImageList = this.topPrioSysIconsImgList;
            this.topPrioSysIconsListView.UseCompatibleStateImageBehavior = false;
            this.topPrioSysIconsListView.View = System.Windows.Forms.View.Details;
            this.topPrioSysIconsListView.DoubleClick += new System.EventHandler(this.topPrioSysIconsListView_DoubleClick);
            this.topPrioSysIconsListView.Resize += new System.EventHandler(this.topPrioSysIconsListView_Resize);
            this.topPrioSysIconsListView.Enter += new System.EventHandler(this.topPrioSysIconsListView_Enter);
            this.topPrioSysIconsListView.SelectedIndexChanged += new System.EventHandler(this.topPrioSysIconsListView_SelectedIndexChanged);
            // 
            // columnHeaderTopIconImage
            // 
            resources.ApplyResources(this.columnHeaderTopIconImage, "columnHeaderTopIconImage");
            // 
            // columnHeaderIconCaption
            // 
            resources.ApplyResources(this.columnHeaderIconCaption, "columnHeaderIconCaption");
            // 
            // topPrioSysIconsImgList
            // 
            this.topPrioSysIconsImgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.topPrioSysIconsImgList, "topPrioSysIconsImgList");
            this.topPrioSysIconsImgList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // menuStrip1
            // 
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.debugToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveModificationsToolStripMenuItem,
            this.reloadIconsToolStripMenuItem,
            this.toolStripMenuItem2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // saveModificationsToolStripMenuItem
            // 
            this.saveModificationsToolStripMenuItem.Name = "saveModificationsToolStripMenuItem";
            resources.ApplyResources(this.saveModificationsToolStripMenuItem, "saveModificationsToolStripMenuItem");
            this.saveModificationsToolStripMenuItem.Click += new System.EventHandler(this.saveModificationsToolStripMenuItem_Click);
            // 
            // reloadIconsToolStripMenuItem
            // 
            this.reloadIconsToolStripMenuItem.Name = "reloadIconsToolStripMenuItem";
            resources.ApplyResources(this.reloadIconsToolStripMenuItem, "reloadIconsToolStripMenuItem");
            this.reloadIconsToolStripMenuItem.Click += new System.EventHandler(this.reloadIconsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Checked = true;
            this.optionsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveModificationsInstantlyToolStripMenuItem,
            this.hideUnchangableIconsToolStripMenuItem,
            this.simpleModeToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            resources.ApplyResources(this.optionsToolStripMenuItem, "optionsToolStripMenuItem");
            // 
            // saveModificationsInstantlyToolStripMenuItem
            // 
            this.saveModificationsInstantlyToolStripMenuItem.AutoToolTip = true;
            this.saveModificationsInstantlyToolStripMenuItem.Checked = global::SysIconApp.Properties.Settings.Default.InstantSave;
            this.saveModificationsInstantlyToolStripMenuItem.CheckOnClick = true;
            this.saveModificationsInstantlyToolStripMenuItem.Name = "saveModificationsInstantlyToolStripMenuItem";
            resources.ApplyResources(this.saveModificationsInstantlyToolStripMenuItem, "saveModificationsInstantlyToolStripMenuItem");
            this.saveModificationsInstantlyToolStripMenuItem.CheckedChanged += new System.EventHandler(this.saveModificationsInstantlyToolStripMenuItem_CheckedChanged);
            // 
            // hideUnchangableIconsToolStripMenuItem
            // 
            this.hideUnchangableIconsToolStripMenuItem.Checked = global::SysIconApp.Properties.Settings.Default.HideUnchangableIcons;
            this.hideUnchangableIconsToolStripMenuItem.CheckOnClick = true;
            this.hideUnchangableIconsToolStripMenuItem.Name = "hideUnchangableIconsToolStripMenuItem";
            resources.ApplyResources(this.hideUnchangableIconsToolStripMenuItem, "hideUnchangableIconsToolStripMenuItem");
            this.hideUnchangableIconsToolStripMenuItem.CheckedChanged += new System.EventHandler(this.hideUnchangableIconsToolStripMenuItem_CheckedChanged);
            // 
            // simpleModeToolStripMenuItem
            // 
            this.simpleModeToolStripMenuItem.Checked = global::SysIconApp.Properties.Settings.Default.SimpleMode;
            this.simpleModeToolStripMenuItem.CheckOnClick = true;
            this.simpleModeToolStripMenuItem.Name = "simpleModeToolStripMenuItem";
            resources.ApplyResources(this.simpleModeToolStripMenuItem, "simpleModeToolStripMenuItem");
            this.simpleModeToolStripMenuItem.CheckedChanged += new System.EventHandler(this.simpleModeToolStripMenuItem_CheckedChanged);
            // 
            // debugToolStripMenuItem
            // 
            this.debugToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.getIconToolStripMenuItem,
            this.reloadIconSettingsListToolStripMenuItem});
            this.debugToolStripMenuItem.Name = "debugToolStripMenuItem";
            resources.ApplyResources(this.debugToolStripMenuItem, "debugToolStripMenuItem");
            // 
            // getIconToolStripMenuItem
            // 
            this.getIconToolStripMenuItem.Name = "getIconToolStripMenuItem";
            resources.ApplyResources(this.getIconToolStripMenuItem, "getIconToolStripMenuItem");
            this.getIconToolStripMenuItem.Click += new System.EventHandler(this.getIconToolStripMenuItem_Click);
            // 
            // reloadIconSettingsListToolStripMenuItem
            // 
            this.reloadIconSettingsListToolStripMenuItem.Name = "reloadIconSettingsListToolStripMenuItem";
            resources.ApplyResources(this.reloadIconSettingsListToolStripMenuItem, "reloadIconSettingsListToolStripMenuItem");
            this.reloadIconSettingsListToolStripMenuItem.Click += new System.EventHandler(this.reloadIconSettingsListToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.homePageToolStripMenuItem,
            this.visitSysIconSourceforgeProjectPageToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // homePageToolStripMenuItem
            // 
            this.homePageToolStripMenuItem.Name = "homePageToolStripMenuItem";
            resources.ApplyResources(this.homePageToolStripMenuItem, "homePageToolStripMenuItem");
            this.homePageToolStripMenuItem.Click += new System.EventHandler(this.homePageToolStripMenuItem_Click);
            // 
            // visitSysIconSourceforgeProjectPageToolStripMenuItem
            // 
            this.visitSysIconSourceforgeProjectPageToolStripMenuItem.Name = "visitSysIconSourceforgeProjectPageToolStripMenuItem";
            resources.ApplyResources(this.visitSysIconSourceforgeProjectPageToolStripMenuItem, "visitSysIconSourceforgeProjectPageToolStripMenuItem");
            this.visitSysIconSourceforgeProjectPageToolStripMenuItem.Click += new System.EventHandler(this.visitSysIconSourceforgeProjectPageToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msgStatusLabel,
            this.processStatusProgressBar});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // msgStatusLabel
            // 
            this.msgStatusLabel.Name = "msgStatusLabel";
            resources.ApplyResources(this.msgStatusLabel, "msgStatusLabel");
            this.msgStatusLabel.Spring = true;
            // 
            // processStatusProgressBar
            // 
            this.processStatusProgressBar.Name = "processStatusProgressBar";
            resources.ApplyResources(this.processStatusProgressBar, "processStatusProgressBar");
            this.processStatusProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // skinEngine1
            // 
            this.skinEngine1.SerialNumber = "YOUR-IRISSKIN-SERIAL-NUMBER";
            this.skinEngine1.SkinAllForm = false;
            this.skinEngine1.SkinDialogs = false;
            this.skinEngine1.SkinFile = "C:\\Program Files\\IrisSkin\\Skins\\One\\OneBlue.ssk";
            this.skinEngine1.SkinScrollBar = false;
            this.skinEngine1.SkinStreamMain = ((System.IO.Stream)(resources.GetObject("skinEngine1.SkinStreamMain")));
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.statusStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.currentSysIconRowGroupBox.ResumeLayout(false);
            this.currentSysIconRowGroupBox.PerformLayout();
            this.currentSysIconAddInfoStatusStrip.ResumeLayout(false);
            this.currentSysIconAddInfoStatusStrip.PerformLayout();
            this.editSysIconPanel.ResumeLayout(false);
            this.editSysIconInnerPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.editedSysIconImg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editedSysIconSmallImg)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox currentSysIconRowGroupBox;
        private System.Windows.Forms.ListView rowSysIconListView;
        private System.Windows.Forms.ImageList topPrioSysIconsImgList;
        private System.Windows.Forms.ImageList rowSysIconsImgList;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Button editSysIconBtn;
        private System.Windows.Forms.TableLayoutPanel editSysIconInnerPanel;
        private System.Windows.Forms.PictureBox editedSysIconImg;
        private System.Windows.Forms.Button relocateIconBtn;
        private System.Windows.Forms.Button useDefaultBtn;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button applyModificationBtn;
        private System.Windows.Forms.Button cancelModificationBtn;
        private System.Windows.Forms.Panel editSysIconPanel;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveModificationsInstantlyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveModificationsToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel msgStatusLabel;
        private System.Windows.Forms.ToolStripProgressBar processStatusProgressBar;
        private System.Windows.Forms.Button closeCurrentSysIconRowGroupBoxBtn;
        private System.Windows.Forms.ToolStripMenuItem hideUnchangableIconsToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader columnHeaderRowIconImage;
        private System.Windows.Forms.ColumnHeader columnHeaderIconFile;
        private System.Windows.Forms.ColumnHeader columnHeaderIconIndex;
        private System.Windows.Forms.ColumnHeader columnHeaderIconLocation;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.PictureBox editedSysIconSmallImg;
        private System.Windows.Forms.StatusStrip currentSysIconAddInfoStatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel smallIconPreviewToolStripStatusLabel1;
        private System.Windows.Forms.ToolStripMenuItem debugToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem getIconToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reloadIconSettingsListToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem simpleModeToolStripMenuItem;
        private System.Windows.Forms.ListView topPrioSysIconsListView;
        private System.Windows.Forms.ColumnHeader columnHeaderTopIconImage;
        private System.Windows.Forms.ColumnHeader columnHeaderIconCaption;
        private Sunisoft.IrisSkin.SkinEngine skinEngine1;
        private System.Windows.Forms.ToolStripMenuItem reloadIconsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem homePageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem visitSysIconSourceforgeProjectPageToolStripMenuItem;
    }
}
