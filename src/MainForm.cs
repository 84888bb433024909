/*
 * Shows a set of icon entries and lets the user point each one at another icon file and index, in
 * one of two modes. When the window is first shown, IconsXmlLoader fills SysIcons, and each entry
 * heads a chain that runs down through SubIcon. The left list gets one row per entry. In full
 * mode, selecting a row lists its chain on the right, while simple mode edits a whole chain in
 * place on the left. The edit panel keeps pending values in the editedNew fields until Apply
 * writes them into the SysIcon objects and, with instant save on, saves them. Menu toggles change
 * AppSettings, whose PropertyChanged handler rebuilds the lists, and status messages are cleared
 * later by a worker thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Media;
using System.Threading;
using SysIconApp.Properties;
using Sunisoft.IrisSkin;
using System.Diagnostics;

namespace SysIconApp
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Entries of the left list, each the start of a SubIcon chain. It stays null until
        /// MainForm_Shown creates it, so anything that reads it must run after the first show.
        /// </summary>
        private List<SysIcon> SysIcons;

        /// <summary>
        /// Pending file, index and default flag for the icon being edited. They are copied from the
        /// icon when editing begins, changed by the dialog and default buttons, and written back
        /// only by EndEditSelectedSysIcon, so Cancel just drops them.
        /// </summary>
        protected string editedNewIconFile;
        protected int editedNewIconIndex;
        protected bool editedNewUseDefault;
        /// <summary>
        /// The icon the open edit panel works on. In simple mode it stands for its whole chain.
        /// </summary>
        protected SysIcon editedSysIcon;
        /// <summary>
        /// The list item highlighted in light blue while the panel is open. Cancel recolours it.
        /// </summary>
        protected ListViewItem editedSysIconsListViewItem;
        internal Settings AppSettings;

        public MainForm()
        {
            // InitializeComponent runs while AppSettings is still null. The designer sets each
            // menu check before attaching its CheckedChanged handler, so none of the handlers that
            // write to AppSettings can run yet.
            InitializeComponent();
            AppSettings = new Settings();
            // Reads the stored values into this instance, which is the one saved again in
            // MainForm_FormClosed.
            AppSettings.Reload();
            // Setting a property through the menu handlers raises PropertyChanged, which is how
            // menu toggles reach the list rebuilds.
            AppSettings.PropertyChanged += AppSettings_PropertyChanged;
        }

        /// <summary>
        /// The walk always starts at the row's TopIcon, whichever icon of the row is passed in. It
        /// returns the first icon whose UseDefault is false, or null when every icon in the chain
        /// uses the default.
        /// </summary>
        protected SysIcon GetFirstNonStandardSysIconInRow(SysIcon anyRowIcon)
        {
            SysIcon sysIcon = anyRowIcon.TopIcon;
            while (sysIcon != null && sysIcon.UseDefault)
                sysIcon = sysIcon.SubIcon;
            return sysIcon;
        }

        private void RebuildTopPrioSysIconList()
        {
            // Any exception in the rebuild is swallowed by the outer catch, so a failure leaves
            // the list as far as it had been rebuilt.
            try
            {
                this.msgStatusLabel.Text = MessageStrings.RebuildingTopPrioList;
                this.processStatusProgressBar.Value = 0;
                this.processStatusProgressBar.Maximum = this.SysIcons.Count;
                this.processStatusProgressBar.Step = 1;

                this.topPrioSysIconsListView.BeginUpdate();

                // Kept before the clear below, which drops the selection.
                int itemIndex = this.topPrioSysIconsListView.SelectedIndices.Count > 0 ? this.topPrioSysIconsListView.SelectedIndices[0] : -1;

                this.topPrioSysIconsListView.Items.Clear();
                this.topPrioSysIconsImgList.Images.Clear();

                foreach (SysIcon sysIcon in this.SysIcons)
                {
                    // Walks the chain from this entry. The row counts as editable when any icon in
                    // it is editable, and it is shown with the first icon that does not use the
                    // default. For example, with A(default), B(custom, editable) and C(custom),
                    // the row is editable and displays B; if all three use the default, it
                    // displays A itself.
                    SysIcon currentSysIcon = sysIcon;
                    bool editable = false;
                    SysIcon displaySysIcon = null;
                    while (currentSysIcon != null)
                    {
                        if (currentSysIcon.Editable) editable = true;
                        if (displaySysIcon == null && !currentSysIcon.UseDefault) displaySysIcon = currentSysIcon;
                        currentSysIcon = currentSysIcon.SubIcon;
                    }
                    if (displaySysIcon == null)
                        displaySysIcon = sysIcon;

                    // Hidden rows still advance the progress bar, so the bar reaches Maximum after
                    // SysIcons.Count steps.
                    if (!editable && this.AppSettings.HideUnchangableIcons)
                    {
                        this.processStatusProgressBar.PerformStep();
                        continue; //don't show this SysIcon
                    }

                    try
                    {
                        // The image is stored under the entry's caption, the key that
                        // EndEditSelectedSysIcon later removes and re-adds. An entry whose image
                        // cannot be added gets no row at all.
                        topPrioSysIconsImgList.Images.Add(sysIcon.Caption, displaySysIcon.IconImage);
                    }
                    catch
                    {
                        continue;
                    }


                    // A clone is needed because a ListViewItem can belong to only one ListView,
                    // and RebuildRowSysIconsList puts the icons' own items into the row list.
                    ListViewItem itemToAdd = topPrioSysIconsListView.Items.Add((ListViewItem)displaySysIcon.ListViewItem.Clone());
                    // Removing from the highest index down keeps each index pointing at the
                    // intended subitem. The clone must carry at least four subitems, and only the
                    // item's own text remains.
                    itemToAdd.SubItems.RemoveAt(3);
                    itemToAdd.SubItems.RemoveAt(2);
                    itemToAdd.SubItems.RemoveAt(1);

                    // The text colour doubles as the editable flag.
                    // topPrioSysIconsListView_SelectedIndexChanged enables the edit button only
                    // for WindowText rows.
                    itemToAdd.ForeColor = editable ? SystemColors.WindowText : SystemColors.GrayText;
                    this.processStatusProgressBar.PerformStep();
                }

                // The index refers to the list before the rebuild, so after hiding items it can
                // point to a different row; an index past the end of the rebuilt list is not
                // reselected.
                if (itemIndex > -1 && itemIndex < this.topPrioSysIconsListView.Items.Count)
                {
                    this.topPrioSysIconsListView.Items[itemIndex].Selected = true;
                }

                //update small icon preview (sysIcon[0] may have changed)
                if (!this.AppSettings.SimpleMode
                    && rowSysIconListView.Visible
                    && rowSysIconListView.Items.Count > 0)
                {
                    // Points the first row entry back at key "0", which RebuildRowSysIconsList
                    // gives to the first icon in the chain that has an image.
                    rowSysIconListView.Items[0].ImageKey = "0";
                }

                this.topPrioSysIconsListView.EndUpdate();
            }
            catch
            {
                //do nothing
            }
        }

        private void AppSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // HideUnchangableIcons keeps the selection. The row list is rebuilt if one left row is
            // still selected in full mode, and otherwise the row box is closed. A SimpleMode
            // switch clears the selection and closes the row box first, because the edit button
            // and panel move to the other list.
            switch (e.PropertyName)
            {
                case "HideUnchangableIcons":
                    this.RebuildTopPrioSysIconList();
                    if (topPrioSysIconsListView.SelectedItems.Count == 1 && !AppSettings.SimpleMode)
                        this.RebuildRowSysIconsList();
                    else
                        currentSysIconRowGroupBox.Hide();
                    this.ResetProcessStatusProgressBar(1000);
                    break;
                case "SimpleMode":
                    topPrioSysIconsListView.SelectedItems.Clear();
                    currentSysIconRowGroupBox.Hide();
                    this.RebuildTopPrioSysIconList();
                    this.ResetProcessStatusProgressBar(2000);
                    break;
            }
        }

        public SysIcon SelectedSysIcon
        {
            get
            {
                // In simple mode the selection comes from the left list, and otherwise from the
                // row list. A missing selection or a Tag that is not a SysIcon gives null.
                if (AppSettings.SimpleMode)
                {
                    return (this.topPrioSysIconsListView.SelectedItems.Count > 0) ? this.topPrioSysIconsListView.SelectedItems[0].Tag as SysIcon : null;
                }
                else
                {
                    return (this.rowSysIconListView.SelectedItems.Count > 0) ? this.rowSysIconListView.SelectedItems[0].Tag as SysIcon : null;
                }
            }
        }


        private void topPrioSysIconsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While the selection moves, the list reports a change with nothing selected in
            // between. That case lands in the else branch and hides the button.
            if (topPrioSysIconsListView.SelectedItems.Count == 1)
            {
                //set editing button on either TopPrioSysIcons or rowSysIcons
                if (AppSettings.SimpleMode)
                {
                    // Showing the button raises editSysIconBtn_VisibleChanged, which places it on
                    // the selected row.
                    editSysIconBtn.Parent = ItemArea(topPrioSysIconsListView);
                    if (topPrioSysIconsListView.SelectedItems[0].ForeColor == SystemColors.WindowText)
                        editSysIconBtn.Enabled = true;
                    else
                        editSysIconBtn.Enabled = false;
                    editSysIconBtn.Show();
                }
                else
                {
                    // Showing the box also shows the splitter through
                    // currentSysIconRowGroupBox_VisibleChanged.
                    this.currentSysIconRowGroupBox.Show();
                    this.RebuildRowSysIconsList();
                }
            }
            else
            {
                editSysIconBtn.Hide();
            }
        }

        private void RebuildRowSysIconsList()
        {
            // Callers check SimpleMode before calling, so this throw only fires if that order is
            // broken.
            if (AppSettings.SimpleMode)
            {
                throw new InvalidOperationException("The rowSysIconsListView doesn't have to be rebuilt in simple mode!");
            }
            rowSysIconsImgList.Images.Clear();
            rowSysIconListView.Items.Clear();

            if (topPrioSysIconsListView.SelectedIndices.Count == 1)
            {
                // Lists the whole chain from the row's TopIcon, whichever icon the left row
                // displays.
                SysIcon currentSysIcon = ((SysIcon)this.topPrioSysIconsListView.SelectedItems[0].Tag).TopIcon;
                int i = 0;
                while (currentSysIcon != null)
                {
                    // Image keys count only icons that have an image. With A(image), B(no image)
                    // and C(image), A gets key "0", B gets no image and C gets key "1".
                    if (currentSysIcon.Editable || !AppSettings.HideUnchangableIcons)
                    {
                        // The icon's own ListViewItem goes in, not a clone, so its ImageKey set
                        // below stays on that object.
                        ListViewItem lvi = this.rowSysIconListView.Items.Add(currentSysIcon.ListViewItem);

                        if (currentSysIcon.IconImage != null)
                        {
                            this.rowSysIconsImgList.Images.Add(i.ToString(), currentSysIcon.IconImage);
                            lvi.ImageKey = i.ToString();

                            i++;
                        }
                        else
                        {
                            lvi.ImageIndex = -1;
                        }
                    }
                    currentSysIcon = currentSysIcon.SubIcon;
                }
            }
            else
            {
                editSysIconPanel.Hide();
            }
        }

        private void rowSysIconListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking another row abandons an open edit without applying it.
            if (this.editSysIconPanel.Visible)
                this.CancelEditSelectedSysIcon();

            if (rowSysIconListView.SelectedItems.Count == 1)
            {
                this.smallIconPreviewToolStripStatusLabel1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;

                this.UpdateSmallIconPreview();

                editSysIconBtn.Show();
            }
            else
            {
                this.smallIconPreviewToolStripStatusLabel1.DisplayStyle = ToolStripItemDisplayStyle.None;
                editSysIconBtn.Hide();
            }
        }

        /// <summary>
        /// Needs a selected icon, because SelectedSysIcon is dereferenced without a check. Only the
        /// small icon is extracted, since the large-icon array is null.
        /// </summary>
        private void UpdateSmallIconPreview()
        {
            IntPtr[] smallIconHandles = { IntPtr.Zero };
            Icons.ExtractIconEx(SelectedSysIcon.IconFile, SelectedSysIcon.IconIndex, null, smallIconHandles, 1);
            try
            {
                // With no icon extracted the handle stays zero and Icon.FromHandle throws
                // ArgumentException, which leaves the preview empty. The bitmap is made before the
                // handle is destroyed below.
                this.smallIconPreviewToolStripStatusLabel1.Image = Icon.FromHandle(smallIconHandles[0]).ToBitmap();
            }
            catch (ArgumentException)
            {
                this.smallIconPreviewToolStripStatusLabel1.Image = null;
            }
            Icons.DestroyIcon(smallIconHandles[0]);
        }

        private void editSysIconBtn_Click(object sender, EventArgs e)
        {
            this.BeginEditSelectedSysIcon();
        }

        private void BeginEditSelectedSysIcon()
        {
            if (AppSettings.SimpleMode)
            {
                // The edit button is hidden while the panel is open, and CancelEditSelectedSysIcon
                // shows it again.
                this.editSysIconBtn.Hide();

                this.editedSysIconsListViewItem = this.topPrioSysIconsListView.SelectedItems[0];
                this.editedSysIconsListViewItem.BackColor = Color.LightBlue;

                this.editSysIconPanel.Parent = ItemArea(this.topPrioSysIconsListView);
                // Aligns the panel with the edited row, then clamps it so its bottom stays inside
                // the list. For example, a row top of 300, a panel height of 80 and a client
                // bottom of 340 give a top of 260.
                this.editSysIconPanel.Top = this.editedSysIconsListViewItem.Bounds.Top;
                if (this.editSysIconPanel.Top + this.editSysIconPanel.Height > this.editSysIconPanel.Parent.ClientRectangle.Bottom)
                {
                    this.editSysIconPanel.Top = this.editSysIconPanel.Parent.ClientRectangle.Bottom - this.editSysIconPanel.Height;
                }

                // A chain that uses the default throughout is edited through its TopIcon.
                this.editedSysIcon = this.GetFirstNonStandardSysIconInRow(this.SelectedSysIcon);
                if (this.editedSysIcon == null)
                    this.editedSysIcon = this.SelectedSysIcon.TopIcon;

                IntPtr[] smallIconHandles = { IntPtr.Zero };
                // Unlike UpdateSmallIconPreview, there is no guard here, so a file or index that
                // yields no icon makes Icon.FromHandle throw.
                Icons.ExtractIconEx(editedSysIcon.IconFile, editedSysIcon.IconIndex, null, smallIconHandles, 1);
                this.editedSysIconSmallImg.Image = Icon.FromHandle(smallIconHandles[0]).ToBitmap();
                Icons.DestroyIcon(smallIconHandles[0]);
            }
            else
            {
                this.editSysIconBtn.Hide();

                this.editedSysIconsListViewItem = this.rowSysIconListView.SelectedItems[0];
                this.editedSysIconsListViewItem.BackColor = Color.LightBlue;

                // In full mode the panel sits at the top of the row list and covers its header,
                // instead of following the selected row.
                this.editSysIconPanel.Parent = this.rowSysIconListView;

                this.editSysIconPanel.Top = editSysIconPanel.Margin.Top + editSysIconPanel.Parent.Padding.Top;

                // The left list is locked while a row icon is edited so the row box cannot be
                // rebuilt under the panel. EndEditSelectedSysIcon and CancelEditSelectedSysIcon
                // unlock it.
                topPrioSysIconsListView.Enabled = false;

                this.editedSysIcon = this.SelectedSysIcon;
                // Reuses the preview that rowSysIconListView_SelectedIndexChanged already
                // extracted for this icon.
                this.editedSysIconSmallImg.Image = this.smallIconPreviewToolStripStatusLabel1.Image;
            }

            this.editSysIconPanel.BackColor = SystemColors.Control;
            // Right-aligns the panel in its parent. For example, a client right edge of 500, a
            // width of 300, a right margin of 3 and a right padding of 0 give a left of 197.
            this.editSysIconPanel.Left = this.editSysIconPanel.Parent.ClientRectangle.Right
                                                    - this.editSysIconPanel.Width
                                                    - this.editSysIconPanel.Margin.Right
                                                    - this.editSysIconPanel.Padding.Right;

            this.editedSysIconImg.Image = this.editedSysIcon.IconImage.ToBitmap();

            // Resetting to the default is offered only when the icon does not use it already.
            this.useDefaultBtn.Enabled = !this.editedSysIcon.UseDefault;

            this.editedNewIconFile = this.editedSysIcon.IconFile;
            this.editedNewIconIndex = this.editedSysIcon.IconIndex;
            this.editedNewUseDefault = this.editedSysIcon.UseDefault;

            this.editSysIconPanel.Show();
            RaiseAboveListItems(this.editSysIconPanel);
        }

        /// <summary>
        /// Puts a control that sits on a list view above the list's items. Mono keeps a list view's
        /// own item area above every control added to it, so there the control's window is raised
        /// through Mono's windowing layer; elsewhere nothing needs doing.
        /// </summary>
        private static void RaiseAboveListItems(Control control)
        {
            Type xplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
            if (xplatUI != null)
            {
                // The method is internal, so it is reached by name through reflection.
                xplatUI.GetMethod("SetZOrder", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                    .Invoke(null, new object[] { control.Handle, IntPtr.Zero, true, false });
                // Repaints the control and its children after the raise.
                control.Invalidate(true);
            }
        }

        /// <summary>
        /// The control that the edit button and panel of the left list go on. Mono draws a list
        /// view's items on an inner control that it stacks above the controls added to the list,
        /// where a raise does not always hold; the inner control's own children always lie above
        /// the items. Elsewhere it is the list itself. The row view's panel also covers the column
        /// header, so it stays on its list and is raised.
        /// </summary>
        private static Control ItemArea(ListView listView)
        {
            // GetField returns null when the ListView type has no field of this name, and the list
            // itself is then used.
            System.Reflection.FieldInfo itemControl = typeof(ListView).GetField("item_control", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            return itemControl != null ? (Control)itemControl.GetValue(listView) : listView;
        }

        private void applyModificationBtn_Click(object sender, EventArgs e)
        {
            this.EndEditSelectedSysIcon();
        }

        private void EndEditSelectedSysIcon()
        {
            SysIcon firstNonStandardSysIcon = null;
            if (this.AppSettings.SimpleMode)
            {
                // Simple mode writes the pending values to every editable icon in the chain,
                // starting at TopIcon, and leaves the icons that cannot be edited as they were.
                SysIcon sysIconToChange = editedSysIcon.TopIcon;
                while (sysIconToChange != null)
                {
                    if (sysIconToChange.Editable)
                    {
                        sysIconToChange.IconFile = editedNewIconFile;
                        sysIconToChange.IconIndex = editedNewIconIndex;
                        sysIconToChange.UseDefault = editedNewUseDefault;
                    }
                    sysIconToChange = sysIconToChange.SubIcon;
                }
                firstNonStandardSysIcon = this.GetFirstNonStandardSysIconInRow(this.editedSysIcon) ?? this.editedSysIcon.TopIcon;
            }
            else
            {
                // Full mode changes only the one row icon that was opened.
                editedSysIcon.IconFile = editedNewIconFile;
                editedSysIcon.IconIndex = editedNewIconIndex;
                editedSysIcon.UseDefault = editedNewUseDefault;

                rowSysIconListView.Enabled = true;
                topPrioSysIconsListView.Enabled = true;

                firstNonStandardSysIcon = this.GetFirstNonStandardSysIconInRow(editedSysIcon);
                if (firstNonStandardSysIcon == null) firstNonStandardSysIcon = editedSysIcon.TopIcon;
            }
            editSysIconPanel.Hide();

            //update topPrioSysIconsListView
            ListViewItem itemToRebuild = topPrioSysIconsListView.SelectedItems[0];
            int itemIndex = topPrioSysIconsListView.SelectedIndices[0];

            this.topPrioSysIconsListView.Items.Remove(itemToRebuild);
            // The replacement item is inserted at the same index, because the displayed icon may
            // now be a different member of the chain.
            this.topPrioSysIconsListView.Items.Insert(itemIndex, (ListViewItem)firstNonStandardSysIcon.ListViewItem.Clone());

            itemToRebuild = topPrioSysIconsListView.Items[itemIndex];
            itemToRebuild.SubItems.RemoveAt(3);
            itemToRebuild.SubItems.RemoveAt(2);
            itemToRebuild.SubItems.RemoveAt(1);

            // Drops the old image under this caption before adding the new one, so the key maps to
            // the current image.
            this.topPrioSysIconsImgList.Images.RemoveByKey(firstNonStandardSysIcon.Caption);
            this.topPrioSysIconsImgList.Images.Add(firstNonStandardSysIcon.Caption, firstNonStandardSysIcon.IconImage);

            itemToRebuild.Selected = true;

            // Re-sets every item's key after the image list changed, so each row finds the image
            // stored under its own icon's caption.
            foreach (ListViewItem lvi in this.topPrioSysIconsListView.Items)
            {
                lvi.ImageKey = ((SysIcon)lvi.Tag).Caption;
            }

            if (AppSettings.InstantSave)
            {
                this.processStatusProgressBar.Value = 0;

                if (this.AppSettings.SimpleMode)
                {
                    // Saves each editable icon in the chain and counts the results. One failure
                    // makes the overall result fail through &=. For example, with three savable
                    // icons, two saved and one failed, the message reports 1 failed out of 3 and
                    // stays for 5 seconds.
                    SysIcon.SaveResult overallSaveResult = new SysIcon.SaveResult();
                    overallSaveResult.Succesful = true;
                    SysIcon sysIconIterator = this.editedSysIcon.TopIcon;
                    int savedIcons = 0;
                    int savableIcons = 0;
                    int mySaveFails = 0;
                    while (sysIconIterator != null)
                    {
                        if (sysIconIterator.Editable)
                        {
                            savableIcons++;
                            SysIcon.SaveResult result = sysIconIterator.Save();
                            overallSaveResult.Succesful &= result.Succesful;
                            // Saved counts icons that were actually written. A successful call
                            // with Saved false leaves savedIcons unchanged, and with no icons
                            // written the unmodified message is shown.
                            if (result.Saved)
                                savedIcons++;
                            if (!result.Succesful)
                                mySaveFails++;
                        }
                        sysIconIterator = sysIconIterator.SubIcon;
                    }

                    // Fills the bar to show that the save finished before the delayed reset clears
                    // it.
                    this.processStatusProgressBar.Value = this.processStatusProgressBar.Maximum;

                    if (overallSaveResult.Succesful)
                    {
                        if (savedIcons > 0)
                            this.msgStatusLabel.Text = string.Format(MessageStrings.SuccessfullySavedXIcons, savedIcons);
                        else
                            this.msgStatusLabel.Text = MessageStrings.LeftIconUnmodified;
                        this.ResetProcessStatusProgressBar(2000);
                    }
                    else
                    {
                        SystemSounds.Hand.Play();
                        this.msgStatusLabel.Text = string.Format(MessageStrings.FailedToSaveXOutOfXIcons, mySaveFails, savableIcons);
                        this.ResetProcessStatusProgressBar(5000);
                    }
                }
                else
                {
                    // Full mode saves only the edited icon.
                    SysIcon.SaveResult result = this.editedSysIcon.Save();

                    this.processStatusProgressBar.Value = this.processStatusProgressBar.Maximum;

                    if (result.Succesful)
                    {
                        if (result.Saved)
                            this.msgStatusLabel.Text = MessageStrings.SuccessfullySavedIcon;
                        else
                            this.msgStatusLabel.Text = MessageStrings.LeftIconUnmodified;
                        this.ResetProcessStatusProgressBar(2000);
                    }
                    else
                    {
                        SystemSounds.Hand.Play();
                        this.msgStatusLabel.Text = MessageStrings.FailedToSaveIcon;
                        this.ResetProcessStatusProgressBar(5000);
                    }
                }
            }


            // Rebuilds the row list and its preview so they show the applied values.
            if (!AppSettings.SimpleMode)
            {
                this.RebuildRowSysIconsList();
                this.UpdateSmallIconPreview();
            }
        }

        protected delegate void ResetProcessStatusProgressBarCallBack();

        /// <summary>
        /// Runs on a worker thread: waits the given milliseconds, then resets the progress bar and
        /// status text on the UI thread. The argument must be a boxed int. A window closed during
        /// the delay has nothing left to reset.
        /// </summary>
        protected void ResetProcessStatusProgressBarDelayed(object delay)
        {
            System.Threading.Thread.Sleep((int)delay);
            MainForm.ResetProcessStatusProgressBarCallBack d = new ResetProcessStatusProgressBarCallBack(this.ResetProcessStatusProgressBar);
            try
            {
                // Invoke blocks this worker until the reset has run on the UI thread, which owns
                // the status controls.
                this.Invoke(d);
            }
            catch (InvalidOperationException)
            {
            }
        }

        protected void ResetProcessStatusProgressBar()
        {
            this.processStatusProgressBar.Value = 0;
            // Restores the status text to the idle value that the form's resources define for
            // msgStatusLabel.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            this.msgStatusLabel.Text = resources.GetString("msgStatusLabel.Text");
        }

        private void cancelModificationBtn_Click(object sender, EventArgs e)
        {
            this.CancelEditSelectedSysIcon();
        }

        private void CancelEditSelectedSysIcon()
        {
            this.editSysIconPanel.Hide();
            topPrioSysIconsListView.Enabled = true;
            // The pending values are dropped and the icon is unchanged. The row gets the window
            // colour when it uses the default and light yellow otherwise.
            this.editedSysIconsListViewItem.BackColor = editedSysIcon.UseDefault ? SystemColors.Window : Color.LightYellow;
            editSysIconBtn.Show();
        }

        private void useDefaultBtn_Click(object sender, EventArgs e)
        {
            this.editedNewUseDefault = true;
            // The default's file and index become the pending values, and useDefault stays
            // disabled until a relocation picks another icon.
            this.editedNewIconFile = this.SelectedSysIcon.WindowsDefault.IconFile;
            this.editedNewIconIndex = this.SelectedSysIcon.WindowsDefault.IconIndex;
            this.InvalidateEditedSysIconImg();

            this.useDefaultBtn.Enabled = false;
        }

        protected void InvalidateEditedSysIconImg()
        {
            // The call's result is used as the icon count of the pending file. An index at or past
            // it clears only the large preview and leaves the small one as it was.
            if (this.editedNewIconIndex < Icons.ExtractIconEx(this.editedNewIconFile, int.MaxValue, null, null, 0))
            {
                IntPtr[] largeIconHandles = { IntPtr.Zero };
                IntPtr[] smallIconHandles = { IntPtr.Zero };
                // Extracts both sizes in one call. Each bitmap is made before its handle is
                // destroyed.
                Icons.ExtractIconEx(this.editedNewIconFile, this.editedNewIconIndex, largeIconHandles, smallIconHandles, 1);
                this.editedSysIconImg.Image = Icon.FromHandle(largeIconHandles[0]).ToBitmap();
                this.editedSysIconSmallImg.Image = Icon.FromHandle(smallIconHandles[0]).ToBitmap();
                Icons.DestroyIcon(largeIconHandles[0]);
                Icons.DestroyIcon(smallIconHandles[0]);
            }
            else
            {
                this.editedSysIconImg.Image = null;
            }
        }

        private void relocateIconBtn_Click(object sender, EventArgs e)
        {
            LocateIconDialog locateIconDialog = new LocateIconDialog();
            // The dialog opens on windows.icl in the program's folder, but with the pending index.
            locateIconDialog.IconFile = Application.StartupPath + "\\windows.icl";
            locateIconDialog.IconIndex = this.editedNewIconIndex;

            if (locateIconDialog.ShowDialog() == DialogResult.OK)
            {
                // Choosing OK means the icon no longer uses the default, so useDefault is enabled
                // again.
                editedNewIconFile = locateIconDialog.IconFile;
                editedNewIconIndex = locateIconDialog.IconIndex;
                editedNewUseDefault = false;
                this.useDefaultBtn.Enabled = true;
                InvalidateEditedSysIconImg();
            }
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The designer reads the menu checks from the stored settings, so the states saved
            // here come back on the next start.
            this.AppSettings.Save();
        }

        private void saveModificationsInstantlyToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            this.AppSettings.InstantSave = this.saveModificationsInstantlyToolStripMenuItem.Checked;
        }

        private void saveModificationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Save();
        }

        private void Save()
        {
            this.msgStatusLabel.Text = MessageStrings.SavingIcons;
            this.processStatusProgressBar.Value = 0;
            this.processStatusProgressBar.Maximum = this.SysIcons.Count;
            this.processStatusProgressBar.Step = 1;
            int savedIcons = 0;
            foreach (SysIcon sysIcon in this.SysIcons)
            {
                // Saves every icon of every chain from TopIcon, whether or not it can be edited.
                // The bar steps once per entry.
                SysIcon sysIconIterator = sysIcon.TopIcon;
                while (sysIconIterator != null)
                {
                    SysIcon.SaveResult result = sysIconIterator.Save();
                    // Only successful saves that wrote something are counted. Failures are not
                    // reported, and the message shows only this count.
                    if (result.Succesful && result.Saved)
                        savedIcons++;
                    sysIconIterator = sysIconIterator.SubIcon;
                }
                this.processStatusProgressBar.PerformStep();
            }

            this.msgStatusLabel.Text = String.Format(MessageStrings.SuccessfullySavedXIcons, savedIcons);
            this.ResetProcessStatusProgressBar(1000);
        }

        protected void ResetProcessStatusProgressBar(int delay)
        {
            // The delay is passed boxed as the thread's start object, as
            // ResetProcessStatusProgressBarDelayed expects.
            Thread tResetProcessStatusProgressBar = new Thread(new ParameterizedThreadStart(this.ResetProcessStatusProgressBarDelayed));
            // A background thread, so closing the window ends the program without waiting for the
            // delay.
            tResetProcessStatusProgressBar.IsBackground = true;
            tResetProcessStatusProgressBar.Start(delay);
        }

        private void rowSysIconListView_DoubleClick(object sender, EventArgs e)
        {
            // A double-click opens the editor only for a selected icon that can be edited.
            if (this.SelectedSysIcon != null && this.SelectedSysIcon.Editable)
                this.BeginEditSelectedSysIcon();
        }

        private void topPrioSysIconsListView_Enter(object sender, EventArgs e)
        {
            // Focusing the left list clears the row selection and hides the edit button. The
            // selected left row is repainted so its highlight shows the focus change.
            this.rowSysIconListView.SelectedItems.Clear();
            this.editSysIconBtn.Hide();
            if (this.topPrioSysIconsListView.SelectedItems.Count > 0)
                this.topPrioSysIconsListView.Invalidate(this.topPrioSysIconsListView.SelectedItems[0].Bounds);
        }

        private void closeCurrentSysIconRowGroupBoxBtn_Click(object sender, EventArgs e)
        {
            this.currentSysIconRowGroupBox.Hide();
        }

        private void hideUnchangableIconsToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            this.AppSettings.HideUnchangableIcons = this.hideUnchangableIconsToolStripMenuItem.Checked;
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(Application.ProductName + " " + Application.ProductVersion, Application.ProductName);
        }

        private void topPrioSysIconsListView_Resize(object sender, EventArgs e)
        {
            this.SpanLastColumn(this.topPrioSysIconsListView);
        }

        private void SpanLastColumn(ListView listView)
        {
            // Gives the last column whatever width the other columns leave free. For example,
            // widths of 40, 150 and 60 in a 400-pixel client area give the last column 150.
            int widthBeforeLastColumn = 0;
            foreach (ColumnHeader column in listView.Columns)
            {
                if (column.Index < listView.Columns.Count - 1)
                    widthBeforeLastColumn += column.Width;
            }
            listView.Columns[listView.Columns.Count - 1].Width = listView.ClientRectangle.Width - widthBeforeLastColumn;
        }

        private void reloadIconsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool askedToDiscard = false;
            bool discardChanges = false;
            // Icons that are not modified are always reloaded from their location. Modified ones
            // trigger one yes-or-no question for the whole run: yes reloads every modified icon,
            // and no keeps every one.
            for (int i = 0; i < this.SysIcons.Count; i++)
            {
                if (this.SysIcons[i].Modified)
                {
                    if (!askedToDiscard)
                    {
                        discardChanges = System.Windows.Forms.MessageBox.Show(MessageStrings.DiscardChangesQuestion, MessageStrings.DiscardChangesQuestionCaption, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Yes;
                        askedToDiscard = true;
                    }

                    if (discardChanges)
                        this.SysIcons[i].LoadFromLocation();
                }
                else
                {
                    this.SysIcons[i].LoadFromLocation();
                }

                // Walks the chain from the entry itself, so every icon below it gets the same
                // treatment.
                SysIcon subSysIcon = this.SysIcons[i].SubIcon;
                while (subSysIcon != null)
                {
                    if (subSysIcon.Modified)
                    {
                        if (!askedToDiscard)
                        {
                            discardChanges = System.Windows.Forms.MessageBox.Show(MessageStrings.DiscardChangesQuestion, MessageStrings.DiscardChangesQuestionCaption, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Yes;
                            askedToDiscard = true;
                        }

                        if (discardChanges)
                        {
                            subSysIcon.LoadFromLocation();
                        }
                    }
                    else
                    {
                        subSysIcon.LoadFromLocation();
                    }

                    subSysIcon = subSysIcon.SubIcon;
                }
            }

            // The lists are rebuilt because reloading can change what each row displays.
            this.RebuildTopPrioSysIconList();
            if (!AppSettings.SimpleMode)
                this.RebuildRowSysIconsList();
            this.ResetProcessStatusProgressBar(1000);
        }

        private void rowSysIconListView_Resize(object sender, EventArgs e)
        {
            SpanLastColumn(this.rowSysIconListView);
        }

        private void editSysIconBtn_VisibleChanged(object sender, EventArgs e)
        {
            if (editSysIconBtn.Visible)
            {
                // Simple mode places the button over the right end of the selected left row, at
                // that row's height.
                if (AppSettings.SimpleMode)
                {
                    editSysIconBtn.Top = topPrioSysIconsListView.SelectedItems[0].Bounds.Top;
                    editSysIconBtn.Left = topPrioSysIconsListView.ClientRectangle.Right - editSysIconBtn.Width;
                    editSysIconBtn.Height = topPrioSysIconsListView.SelectedItems[0].Bounds.Height;
                }
                else
                {
                    // The button refuses to stay visible without an editable selected row. Hide
                    // raises this handler again with Visible false, which does nothing.
                    if (rowSysIconListView.SelectedItems.Count < 1
                        || !((SysIcon)rowSysIconListView.SelectedItems[0].Tag).Editable)
                    {
                        this.editSysIconBtn.Hide();
                        return;
                    }

                    this.editSysIconBtn.Parent = rowSysIconListView;
                    ListViewItem itemToEdit = rowSysIconListView.SelectedItems[0];

                    editSysIconBtn.Left = rowSysIconListView.ClientRectangle.Right - editSysIconBtn.Width;
                    editSysIconBtn.Top = itemToEdit.Bounds.Top;
                    editSysIconBtn.Height = itemToEdit.Bounds.Height;
                    editSysIconBtn.Enabled = this.SelectedSysIcon.Editable;
                }
                // On the row list the button needs the same raise as the edit panel to stay above
                // the items.
                RaiseAboveListItems(editSysIconBtn);
            }
        }

        private void getIconToolStripMenuItem_Click(object sender, EventArgs e)
        {
            (new GetIconForm()).Show();
        }

        private void reloadIconSettingsListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.msgStatusLabel.Text = MessageStrings.LoadingIconsXml;

            // The existing list object is cleared and refilled, so the list instance stays the
            // same.
            this.SysIcons.Clear();

            // The loader reports the icon count first, which sets the bar's maximum, and then one
            // step per loaded icon.
            IconsXmlLoader.FinishedOneIconEventHandler finishedOneIconHandler = delegate()
            {
                this.processStatusProgressBar.PerformStep();
            };

            IconsXmlLoader.RetrievedIconsCountEventHandler retrievedIconsCountHandler = delegate(int iconsCount)
            {
                this.processStatusProgressBar.Maximum = iconsCount;
                this.processStatusProgressBar.Step = 1;
            };

            IconsXmlLoader.Load(this.SysIcons, finishedOneIconHandler, retrievedIconsCountHandler);

            // Full mode also rebuilds the row box for the left row that is still selected.
            this.RebuildTopPrioSysIconList();
            if (!AppSettings.SimpleMode)
                this.RebuildRowSysIconsList();
            this.ResetProcessStatusProgressBar(1000);
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            this.msgStatusLabel.Text = MessageStrings.LoadingIconsXml;
            // Paints the status text now, because the load below runs on the UI thread and blocks
            // painting until it returns.
            this.Update();

            IconsXmlLoader.FinishedOneIconEventHandler finishedOneIconHandler = delegate()
            {
                this.processStatusProgressBar.PerformStep();
            };

            IconsXmlLoader.RetrievedIconsCountEventHandler retrievedIconsCountHandler = delegate(int iconsCount)
            {
                this.processStatusProgressBar.Maximum = iconsCount;
                this.processStatusProgressBar.Step = 1;
            };

            // Created here and not in the constructor, so every handler that reads SysIcons relies
            // on the form having been shown.
            this.SysIcons = new List<SysIcon>();

            IconsXmlLoader.Load(this.SysIcons, finishedOneIconHandler, retrievedIconsCountHandler);

            this.msgStatusLabel.Text = MessageStrings.RebuildingTopPrioList;
            this.RebuildTopPrioSysIconList();

            this.ResetProcessStatusProgressBar(1000);
        }

        private void SetProcessStatusProgressBarMaximum(int value)
        {
            this.processStatusProgressBar.Maximum = value;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void simpleModeToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            this.AppSettings.SimpleMode = this.simpleModeToolStripMenuItem.Checked;
        }

        private void topPrioSysIconsListView_DoubleClick(object sender, EventArgs e)
        {
            // In full mode a double-click does nothing here, since selecting the row already opens
            // the row box.
            if (AppSettings.SimpleMode)
                this.BeginEditSelectedSysIcon();
        }

        private void currentSysIconRowGroupBox_VisibleChanged(object sender, EventArgs e)
        {
            // The splitter is shown and hidden together with the row box.
            this.splitter1.Visible = currentSysIconRowGroupBox.Visible;
        }

        private void homePageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenInBrowser("http://homepage.example");
        }

        private void visitSysIconSourceforgeProjectPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenInBrowser("http://projectpage.example");
        }

        /// <summary>
        /// Opens the page in the system's browser. Mono 6 finds xdg-open for an address but throws
        /// instead of running it, so the address then goes to xdg-open directly.
        /// </summary>
        private static void OpenInBrowser(string url)
        {
            // Process.Start opens the page in the default browser. On failure it falls back to
            // xdg-open, as described above.
            try
            {
                System.Diagnostics.Process.Start(url);
            }
            catch (Win32Exception)
            {
                System.Diagnostics.Process.Start("xdg-open", url);
            }
        }
    }
}
