namespace Calendar
{
    partial class TimeSelectionForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeSelectionForm));
            this.dateTimePeriodGroupBox = new System.Windows.Forms.GroupBox();
            this.endTimePicker = new System.Windows.Forms.DateTimePicker();
            this.endDatePicker = new System.Windows.Forms.DateTimePicker();
            this.startTimePicker = new System.Windows.Forms.DateTimePicker();
            this.startDatePicker = new System.Windows.Forms.DateTimePicker();
            this.endTimeLabel = new System.Windows.Forms.Label();
            this.startTimeLabel = new System.Windows.Forms.Label();
            this.enablePreviewCheckBox = new System.Windows.Forms.CheckBox();
            this.previewLabel = new System.Windows.Forms.Label();
            this.saveviewButton = new System.Windows.Forms.Button();
            this.deleteviewButton = new System.Windows.Forms.Button();
            this.timeTrackPanel = new System.Windows.Forms.Panel();
            this.timeTrack = new TimeTrack.TimeTrack();
            this.okButton = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabDevicePage = new System.Windows.Forms.TabPage();
            this.deviceTree = new DeviceTree.DeviceTree();
            this.tabviewPage = new System.Windows.Forms.TabPage();
            this.deviceTreeView = new DeviceTree.DeviceTree();
            this.monthCalendar = new MonthCalendar.MonthCalendar();
            this.viewLabel = new System.Windows.Forms.Label();
            this.viewNameLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.normalLabel = new System.Windows.Forms.Label();
            this.eventLabel = new System.Windows.Forms.Label();
            this.motionLabel = new System.Windows.Forms.Label();
            this.dateTimePeriodGroupBox.SuspendLayout();
            this.timeTrackPanel.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabDevicePage.SuspendLayout();
            this.tabviewPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // dateTimePeriodGroupBox
            // 
            this.dateTimePeriodGroupBox.Controls.Add(this.endTimePicker);
            this.dateTimePeriodGroupBox.Controls.Add(this.endDatePicker);
            this.dateTimePeriodGroupBox.Controls.Add(this.startTimePicker);
            this.dateTimePeriodGroupBox.Controls.Add(this.startDatePicker);
            this.dateTimePeriodGroupBox.Controls.Add(this.endTimeLabel);
            this.dateTimePeriodGroupBox.Controls.Add(this.startTimeLabel);
            this.dateTimePeriodGroupBox.Location = new System.Drawing.Point(501, 12);
            this.dateTimePeriodGroupBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dateTimePeriodGroupBox.Name = "dateTimePeriodGroupBox";
            this.dateTimePeriodGroupBox.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dateTimePeriodGroupBox.Size = new System.Drawing.Size(285, 103);
            this.dateTimePeriodGroupBox.TabIndex = 1;
            this.dateTimePeriodGroupBox.TabStop = false;
            this.dateTimePeriodGroupBox.Text = "Date Time Period";
            // 
            // endTimePicker
            // 
            this.endTimePicker.CustomFormat = "HH:mm:ss";
            this.endTimePicker.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.endTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endTimePicker.Location = new System.Drawing.Point(190, 60);
            this.endTimePicker.Margin = new System.Windows.Forms.Padding(0);
            this.endTimePicker.Name = "endTimePicker";
            this.endTimePicker.ShowUpDown = true;
            this.endTimePicker.Size = new System.Drawing.Size(75, 21);
            this.endTimePicker.TabIndex = 17;
            this.endTimePicker.TabStop = false;
            // 
            // endDatePicker
            // 
            this.endDatePicker.CustomFormat = "yyyy-MM-dd";
            this.endDatePicker.Enabled = false;
            this.endDatePicker.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.endDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endDatePicker.Location = new System.Drawing.Point(82, 60);
            this.endDatePicker.Margin = new System.Windows.Forms.Padding(0);
            this.endDatePicker.Name = "endDatePicker";
            this.endDatePicker.Size = new System.Drawing.Size(103, 21);
            this.endDatePicker.TabIndex = 16;
            this.endDatePicker.TabStop = false;
            // 
            // startTimePicker
            // 
            this.startTimePicker.CustomFormat = "HH:mm:ss";
            this.startTimePicker.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.startTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startTimePicker.Location = new System.Drawing.Point(190, 24);
            this.startTimePicker.Margin = new System.Windows.Forms.Padding(0);
            this.startTimePicker.Name = "startTimePicker";
            this.startTimePicker.ShowUpDown = true;
            this.startTimePicker.Size = new System.Drawing.Size(75, 21);
            this.startTimePicker.TabIndex = 15;
            this.startTimePicker.TabStop = false;
            // 
            // startDatePicker
            // 
            this.startDatePicker.CustomFormat = "yyyy-MM-dd";
            this.startDatePicker.Enabled = false;
            this.startDatePicker.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.startDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startDatePicker.Location = new System.Drawing.Point(82, 24);
            this.startDatePicker.Margin = new System.Windows.Forms.Padding(0);
            this.startDatePicker.Name = "startDatePicker";
            this.startDatePicker.Size = new System.Drawing.Size(103, 21);
            this.startDatePicker.TabIndex = 14;
            this.startDatePicker.TabStop = false;
            // 
            // endTimeLabel
            // 
            this.endTimeLabel.Location = new System.Drawing.Point(6, 58);
            this.endTimeLabel.Name = "endTimeLabel";
            this.endTimeLabel.Size = new System.Drawing.Size(73, 24);
            this.endTimeLabel.TabIndex = 1;
            this.endTimeLabel.Text = "End time:";
            this.endTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // startTimeLabel
            // 
            this.startTimeLabel.Location = new System.Drawing.Point(6, 22);
            this.startTimeLabel.Name = "startTimeLabel";
            this.startTimeLabel.Size = new System.Drawing.Size(73, 24);
            this.startTimeLabel.TabIndex = 0;
            this.startTimeLabel.Text = "Start time:";
            this.startTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // enablePreviewCheckBox
            // 
            this.enablePreviewCheckBox.AutoSize = true;
            this.enablePreviewCheckBox.Location = new System.Drawing.Point(983, 12);
            this.enablePreviewCheckBox.Name = "enablePreviewCheckBox";
            this.enablePreviewCheckBox.Size = new System.Drawing.Size(111, 19);
            this.enablePreviewCheckBox.TabIndex = 2;
            this.enablePreviewCheckBox.Text = "Enable Preview";
            this.enablePreviewCheckBox.UseVisualStyleBackColor = true;
            // 
            // previewLabel
            // 
            this.previewLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.previewLabel.Location = new System.Drawing.Point(983, 34);
            this.previewLabel.Name = "previewLabel";
            this.previewLabel.Size = new System.Drawing.Size(235, 188);
            this.previewLabel.TabIndex = 3;
            // 
            // saveviewButton
            // 
            this.saveviewButton.Location = new System.Drawing.Point(983, 729);
            this.saveviewButton.Name = "saveviewButton";
            this.saveviewButton.Size = new System.Drawing.Size(55, 27);
            this.saveviewButton.TabIndex = 6;
            this.saveviewButton.Text = "Save";
            this.saveviewButton.UseVisualStyleBackColor = true;
            this.saveviewButton.Click += new System.EventHandler(this.saveviewButton_Click);
            // 
            // deleteviewButton
            // 
            this.deleteviewButton.Location = new System.Drawing.Point(1044, 729);
            this.deleteviewButton.Name = "deleteviewButton";
            this.deleteviewButton.Size = new System.Drawing.Size(55, 27);
            this.deleteviewButton.TabIndex = 7;
            this.deleteviewButton.Text = "Delete";
            this.deleteviewButton.UseVisualStyleBackColor = true;
            this.deleteviewButton.Click += new System.EventHandler(this.deleteviewButton_Click);
            // 
            // timeTrackPanel
            // 
            this.timeTrackPanel.Controls.Add(this.timeTrack);
            this.timeTrackPanel.Location = new System.Drawing.Point(254, 228);
            this.timeTrackPanel.Name = "timeTrackPanel";
            this.timeTrackPanel.Size = new System.Drawing.Size(964, 495);
            this.timeTrackPanel.TabIndex = 10;
            // 
            // timeTrack
            // 
            this.timeTrack.App = null;
            this.timeTrack.BackColor = System.Drawing.Color.White;
            this.timeTrack.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("timeTrack.BackgroundImage")));
            this.timeTrack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.timeTrack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.timeTrack.Location = new System.Drawing.Point(0, 0);
            this.timeTrack.Margin = new System.Windows.Forms.Padding(0);
            this.timeTrack.Name = "timeTrack";
            this.timeTrack.Padding = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.timeTrack.Rate = 0F;
            this.timeTrack.Server = null;
            this.timeTrack.Size = new System.Drawing.Size(964, 495);
            this.timeTrack.TabIndex = 1;
            this.timeTrack.TitleName = null;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(1105, 729);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(55, 27);
            this.okButton.TabIndex = 11;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabDevicePage);
            this.tabControl.Controls.Add(this.tabviewPage);
            this.tabControl.Location = new System.Drawing.Point(12, 13);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(236, 710);
            this.tabControl.TabIndex = 13;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabDevicePage
            // 
            this.tabDevicePage.Controls.Add(this.deviceTree);
            this.tabDevicePage.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabDevicePage.Location = new System.Drawing.Point(4, 24);
            this.tabDevicePage.Margin = new System.Windows.Forms.Padding(0);
            this.tabDevicePage.Name = "tabDevicePage";
            this.tabDevicePage.Size = new System.Drawing.Size(228, 682);
            this.tabDevicePage.TabIndex = 0;
            this.tabDevicePage.Text = "Device";
            this.tabDevicePage.UseVisualStyleBackColor = true;
            // 
            // deviceTree
            // 
            this.deviceTree.App = null;
            this.deviceTree.BackColor = System.Drawing.Color.Transparent;
            this.deviceTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deviceTree.Icon = ((System.Drawing.Image)(resources.GetObject("deviceTree.Icon")));
            this.deviceTree.Location = new System.Drawing.Point(0, 0);
            this.deviceTree.Margin = new System.Windows.Forms.Padding(0);
            this.deviceTree.Name = "deviceTree";
            this.deviceTree.Server = null;
            this.deviceTree.Size = new System.Drawing.Size(228, 682);
            this.deviceTree.SortMode = "GROUP";
            this.deviceTree.SortOrder = System.Windows.Forms.SortOrder.Descending;
            this.deviceTree.TabIndex = 0;
            this.deviceTree.TitleName = null;
            this.deviceTree.View = null;
            // 
            // tabviewPage
            // 
            this.tabviewPage.Controls.Add(this.deviceTreeView);
            this.tabviewPage.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabviewPage.Location = new System.Drawing.Point(4, 24);
            this.tabviewPage.Margin = new System.Windows.Forms.Padding(0);
            this.tabviewPage.Name = "tabviewPage";
            this.tabviewPage.Size = new System.Drawing.Size(228, 682);
            this.tabviewPage.TabIndex = 1;
            this.tabviewPage.Text = "View";
            this.tabviewPage.UseVisualStyleBackColor = true;
            // 
            // deviceTreeView
            // 
            this.deviceTreeView.App = null;
            this.deviceTreeView.BackColor = System.Drawing.Color.Transparent;
            this.deviceTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deviceTreeView.Icon = ((System.Drawing.Image)(resources.GetObject("deviceTreeView.Icon")));
            this.deviceTreeView.Location = new System.Drawing.Point(0, 0);
            this.deviceTreeView.Margin = new System.Windows.Forms.Padding(0);
            this.deviceTreeView.Name = "deviceTreeView";
            this.deviceTreeView.Server = null;
            this.deviceTreeView.Size = new System.Drawing.Size(228, 682);
            this.deviceTreeView.SortMode = "GROUP";
            this.deviceTreeView.SortOrder = System.Windows.Forms.SortOrder.Descending;
            this.deviceTreeView.TabIndex = 1;
            this.deviceTreeView.TitleName = null;
            this.deviceTreeView.View = null;
            // 
            // monthCalendar
            // 
            this.monthCalendar.ActiveMonth.Month = 7;
            this.monthCalendar.ActiveMonth.Year = 2015;
            this.monthCalendar.Culture = new System.Globalization.CultureInfo("en-US");
            this.monthCalendar.Footer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.monthCalendar.Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.monthCalendar.Header.TextColor = System.Drawing.Color.White;
            this.monthCalendar.ImageList = null;
            this.monthCalendar.Location = new System.Drawing.Point(254, 12);
            this.monthCalendar.MaxDate = new System.DateTime(2025, 7, 16, 10, 37, 5, 719);
            this.monthCalendar.MinDate = new System.DateTime(2005, 7, 16, 10, 37, 5, 719);
            this.monthCalendar.Month.BackgroundImage = null;
            this.monthCalendar.Month.DateFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.monthCalendar.Month.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.monthCalendar.Name = "monthCalendar";
            this.monthCalendar.SelectionMode = MonthCalendar.mcSelectionMode.One;
            this.monthCalendar.ShowFooter = false;
            this.monthCalendar.ShowToday = false;
            this.monthCalendar.Size = new System.Drawing.Size(241, 210);
            this.monthCalendar.TabIndex = 14;
            this.monthCalendar.Weekdays.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.monthCalendar.Weeknumbers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.monthCalendar.DayClick += new MonthCalendar.DayClickEventHandler(this.monthCalendar_DayClick);
            // 
            // viewLabel
            // 
            this.viewLabel.Location = new System.Drawing.Point(691, 732);
            this.viewLabel.Name = "viewLabel";
            this.viewLabel.Size = new System.Drawing.Size(117, 24);
            this.viewLabel.TabIndex = 15;
            this.viewLabel.Text = "Current View:";
            this.viewLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // viewNameLabel
            // 
            this.viewNameLabel.Location = new System.Drawing.Point(814, 732);
            this.viewNameLabel.Name = "viewNameLabel";
            this.viewNameLabel.Size = new System.Drawing.Size(117, 24);
            this.viewNameLabel.TabIndex = 16;
            this.viewNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(1163, 729);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(55, 27);
            this.cancelButton.TabIndex = 17;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorkerRunWorkerCompleted);
            // 
            // normalLabel
            // 
            this.normalLabel.AutoSize = true;
            this.normalLabel.BackColor = System.Drawing.Color.Red;
            this.normalLabel.ForeColor = System.Drawing.Color.White;
            this.normalLabel.Location = new System.Drawing.Point(251, 732);
            this.normalLabel.Name = "normalLabel";
            this.normalLabel.Size = new System.Drawing.Size(48, 15);
            this.normalLabel.TabIndex = 18;
            this.normalLabel.Text = "Normal";
            // 
            // eventLabel
            // 
            this.eventLabel.AutoSize = true;
            this.eventLabel.BackColor = System.Drawing.Color.Green;
            this.eventLabel.ForeColor = System.Drawing.Color.White;
            this.eventLabel.Location = new System.Drawing.Point(305, 732);
            this.eventLabel.Name = "eventLabel";
            this.eventLabel.Size = new System.Drawing.Size(37, 15);
            this.eventLabel.TabIndex = 19;
            this.eventLabel.Text = "Event";
            // 
            // motionLabel
            // 
            this.motionLabel.AutoSize = true;
            this.motionLabel.BackColor = System.Drawing.Color.Blue;
            this.motionLabel.ForeColor = System.Drawing.Color.White;
            this.motionLabel.Location = new System.Drawing.Point(348, 732);
            this.motionLabel.Name = "motionLabel";
            this.motionLabel.Size = new System.Drawing.Size(43, 15);
            this.motionLabel.TabIndex = 20;
            this.motionLabel.Text = "Motion";
            // 
            // TimeSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1230, 762);
            this.Controls.Add(this.motionLabel);
            this.Controls.Add(this.eventLabel);
            this.Controls.Add(this.normalLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.viewNameLabel);
            this.Controls.Add(this.viewLabel);
            this.Controls.Add(this.monthCalendar);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.timeTrackPanel);
            this.Controls.Add(this.deleteviewButton);
            this.Controls.Add(this.saveviewButton);
            this.Controls.Add(this.previewLabel);
            this.Controls.Add(this.enablePreviewCheckBox);
            this.Controls.Add(this.dateTimePeriodGroupBox);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TimeSelectionForm";
            this.Text = "TimeSelectionForm";
            this.Load += new System.EventHandler(this.TimeSelectionForm_Load);
            this.dateTimePeriodGroupBox.ResumeLayout(false);
            this.timeTrackPanel.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabDevicePage.ResumeLayout(false);
            this.tabviewPage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox dateTimePeriodGroupBox;
        private System.Windows.Forms.Label startTimeLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Label endTimeLabel;
        protected System.Windows.Forms.DateTimePicker endTimePicker;
        protected System.Windows.Forms.DateTimePicker endDatePicker;
        protected System.Windows.Forms.DateTimePicker startTimePicker;
        protected System.Windows.Forms.DateTimePicker startDatePicker;
        private System.Windows.Forms.CheckBox enablePreviewCheckBox;
        private System.Windows.Forms.Label previewLabel;
        private System.Windows.Forms.Button saveviewButton;
        private System.Windows.Forms.Button deleteviewButton;
        private DeviceTree.DeviceTree deviceTree;
        private TimeTrack.TimeTrack timeTrack;
        private System.Windows.Forms.Panel timeTrackPanel;
        private DeviceTree.DeviceTree deviceTreeView;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabDevicePage;
        private System.Windows.Forms.TabPage tabviewPage;
        private MonthCalendar.MonthCalendar monthCalendar;
        private System.Windows.Forms.Label viewLabel;
        private System.Windows.Forms.Label viewNameLabel;
        private System.Windows.Forms.Button cancelButton;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private System.Windows.Forms.Label normalLabel;
        private System.Windows.Forms.Label eventLabel;
        private System.Windows.Forms.Label motionLabel;
    }
}
