/*
 * A dialog for choosing an export time range and a set of devices for playback. Two device trees,
 * one showing devices and one showing saved views, feed the timeline control by double click or by
 * drag-and-drop onto the form. The timeline reports range and timecode changes as XML, which the
 * handlers parse into ExportStartTimeCode and ExportEndTimeCode and mirror in the pickers. The
 * first dropped device starts a background worker that marks the active month's record days on the
 * calendar, and its completion handler then drops that device on the timeline. Save and Delete
 * keep the current view as a device group of the server user, and OK, Cancel and each added device
 * raise events carrying the range and devices; App and Server must be set before Load, which hands
 * them on and reads the server time zone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Constant;
using DeviceTree;
using Interface;
using Device;
using MonthCalendar;
using Timer = System.Timers.Timer;

namespace Calendar
{
    public partial class TimeSelectionForm : Form
    {
        /// <summary>
        /// Timeline position as a timecode, set by SelectedDate and by timeline timecode events;
        /// Load starts the timeline here and previews are taken at it.
        /// </summary>
        private ulong currentTimeCode = 0;
        /// <summary>
        /// Both proxies are replaced in Load by each tree's own DragDropProxy, so these initial
        /// panels are never shown.
        /// </summary>
        private Panel deviceDragDropProxy = new Panel();
        private Panel viewDragDropProxy = new Panel();


        //DateTimePickerValue
        public ulong ExportEndTimeCode = 0;
        /// <summary>
        /// UTC timecodes in the server's time zone; they form the first two values of every
        /// OnClose, OnCancel and OnAppendDevice payload.
        /// </summary>
        public ulong ExportStartTimeCode = 0;

        //DragDrop
        protected readonly List<IDrop> DragDropControls = new List<IDrop>();
        /// <summary>
        /// Stays null until a device is dropped; while null, a drop goes through the background
        /// worker path, and after it is set drops go straight to the timeline.
        /// </summary>
        private IDevice firstDevice = null;
        /// <summary>
        /// The view being edited; null makes the next Save create a new group instead of updating
        /// one.
        /// </summary>
        private IDeviceGroup _currentDeviceGroup = null;

        private IServer _server;
        /// <summary>
        /// Set only by the OK button, before OnClose is raised, so handlers can tell an OK close
        /// from others.
        /// </summary>
        public bool FromOKButton;

        public TimeSelectionForm()
        {
            InitializeComponent();
            // Form-level mouse handlers end and track drags, receiving them while DragStart holds
            // mouse capture.
            this.MouseUp += WorkPanelMouseUp;
            this.MouseMove += WorkPanelMouseMove;
            // Save and Delete start disabled; the View tab enables Save and choosing or saving a
            // view enables Delete.
            saveviewButton.Enabled = false;
            deleteviewButton.Enabled = false;
        }

        private void TimeSelectionForm_Load(object sender, EventArgs e)
        {
            deviceTree.App = App;
            deviceTree.Server = Server;
            // The device tree hides groups and the view tree below hides devices, so each tab
            // lists one kind of item.
            deviceTree.showGroup = false;
            deviceTree.Initialize();
            deviceTree.AutoScroll = true;
            // The tree's title panel is collapsed to zero size, as the tab header already names
            // the page.
            deviceTree.titlePanel.Size = new Size(0, 0);
            deviceTree.Activate();
            deviceTree.OnDragStart += DragStart;
            deviceTree.OnNVRDoubleClick += deviceTree_OnNVRDoubleClick;
            deviceTree.OnDeviceDoubleClick += deviceTree_OnDeviceDoubleClick;
            deviceDragDropProxy = deviceTree.DragDropProxy;
            deviceTree.Controls.Add(deviceDragDropProxy);
            // A control has one parent, so this second Add moves the proxy from the tree onto the
            // form, its final parent.
            Controls.Add(deviceDragDropProxy);

            deviceTreeView.App = App;
            deviceTreeView.Server = Server;
            deviceTreeView.showDevice = false;
            deviceTreeView.Initialize();
            deviceTreeView.AutoScroll = true;
            deviceTreeView.titlePanel.Size = new Size(0, 0);
            deviceTreeView.Activate();
            deviceTreeView.OnDragStart += DragStart;
            deviceTreeView.OnGroupDoubleClick += deviceTreeView_OnGroupDoubleClick;
            deviceTreeView.OnDeviceDoubleClick += deviceTree_OnDeviceDoubleClick;
            viewDragDropProxy = deviceTreeView.DragDropProxy;
            deviceTreeView.Controls.Add(viewDragDropProxy);
            Controls.Add(viewDragDropProxy);

            timeTrack.App = App;
            timeTrack.Server = Server;
            timeTrack.Initialize();
            // The timeline is positioned at currentTimeCode using the same XML shape the timecode
            // events carry; it is 0 unless SelectedDate was set before Load.
            timeTrack.TimecodeChange(this,
                new EventArgs<string>("<XML><Timestamp>" + currentTimeCode + "</Timestamp></XML>"));
            timeTrack.OnExportStartDateTimeChange += timeTrack_OnExportStartDateTimeChange;
            timeTrack.OnExportEndDateTimeChange += timeTrack_OnExportEndDateTimeChange;
            timeTrack.OnTimecodeChange += timeTrack_OnTimecodeChange;
            timeTrack.OnGetPartCompleted += timeTrack_OnGetPartCompleted;
            timeTrack.Activate();


            // Until the timeline reports a range, the export range comes from the date pickers
            // converted to UTC in the server's time zone.
            ExportStartTimeCode = DateTimes.ToUtc(startDatePicker.Value, Server.Server.TimeZone);
            ExportEndTimeCode = DateTimes.ToUtc(endDatePicker.Value, Server.Server.TimeZone);
        }

        private void timeTrack_OnGetPartCompleted(object sender, EventArgs e)
        {
            // A preview is taken only when the box is checked and a first device exists. The
            // snapshot is for currentTimeCode, and the one it replaces is released.
            if (!enablePreviewCheckBox.Checked) return;
            if (firstDevice == null) return;
            var image = ((ICamera) firstDevice).GetSnapshot(currentTimeCode);
            var previous = previewLabel.BackgroundImage;
            previewLabel.BackgroundImage = image;
            if (previous != null && previous != image) previous.Dispose();
            previewLabel.BackgroundImageLayout = ImageLayout.Stretch;
        }

        private void timeTrack_OnTimecodeChange(object sender, EventArgs<string> e)
        {
            // The payload is parsed once per element read; Timestamp sets the position and the
            // range fields follow.
            var content = Constant.Xml.GetFirstElementValueByTagName(Constant.Xml.LoadXml(e.Value), "Timestamp");
            currentTimeCode = Convert.ToUInt64(content);
            content = Constant.Xml.GetFirstElementValueByTagName(Constant.Xml.LoadXml(e.Value), "RangeStartTime");
            // A range element is preferred; when RangeStartTime reads as an empty string,
            // StartTime is used, and if both are empty Convert.ToUInt64 throws a FormatException.
            if (content == "") content = Constant.Xml.GetFirstElementValueByTagName(Constant.Xml.LoadXml(e.Value), "StartTime");
            ExportStartTimeCode = Convert.ToUInt64(content);
            var date = DateTimes.ToDateTime(ExportStartTimeCode, Server.Server.TimeZone);
            // Both pickers get the same DateTime; the date picker shows yyyy-MM-dd and the time
            // picker HH:mm:ss of it.
            startDatePicker.Value = date;
            startTimePicker.Value = date;
            content = Constant.Xml.GetFirstElementValueByTagName(Constant.Xml.LoadXml(e.Value), "RangeEndTime");
            if (content == "") content = Constant.Xml.GetFirstElementValueByTagName(Constant.Xml.LoadXml(e.Value), "EndTime");
            ExportEndTimeCode = Convert.ToUInt64(content);
            date = DateTimes.ToDateTime(ExportEndTimeCode, Server.Server.TimeZone);
            endDatePicker.Value = date;
            endTimePicker.Value = date;
        }

        private void timeTrack_OnExportEndDateTimeChange(object sender, EventArgs<string> e)
        {
            // Only the end of the range changes here; the start and the current position are left
            // as they were.
            var content = Constant.Xml.GetFirstElementValueByTagName(Constant.Xml.LoadXml(e.Value), "EndTime");
            ExportEndTimeCode = Convert.ToUInt64(content);
            var date = DateTimes.ToDateTime(ExportEndTimeCode, Server.Server.TimeZone);
            endDatePicker.Value = date;
            endTimePicker.Value = date;
        }

        private void timeTrack_OnExportStartDateTimeChange(object sender, EventArgs<string> e)
        {
            // Only the start of the range changes here, mirroring the end handler above.
            var content = Constant.Xml.GetFirstElementValueByTagName(Constant.Xml.LoadXml(e.Value), "StartTime");
            ExportStartTimeCode = Convert.ToUInt64(content);
            var date = DateTimes.ToDateTime(ExportStartTimeCode, Server.Server.TimeZone);
            startDatePicker.Value = date;
            startTimePicker.Value = date;
        }

        #region Properties

        public IApp App { get; set; }
        protected ICMS CMS { get; set; }

        public IServer Server
        {
            get { return _server; }
            set
            {
                _server = value;
                // A server that is not an ICMS leaves CMS at its previous value.
                if (value is ICMS) CMS = value as ICMS;
            }
        }

        /// <summary>
        /// Write-only; keeps the chosen day but takes the current wall-clock time of day. With
        /// value 2015-07-03 at 14:05:09 now, the timeline moves to 2015-07-03 14:05:09 as a UTC
        /// timecode, and the calendar's marks are cleared.
        /// </summary>
        public DateTime SelectedDate
        {
            set
            {
                var d = DateTime.Now;
                monthCalendar.ActiveMonth.Year = value.Year;
                monthCalendar.ActiveMonth.Month = value.Month;
                monthCalendar.Dates.Clear();
                var time = new TimeSpan(d.Hour, d.Minute, d.Second);
                var dt = value.Date + time;
                currentTimeCode = DateTimes.ToUtc(dt, Server.Server.TimeZone);
                // The timeline is updated only once it has a server, which Load assigns; before
                // Load only currentTimeCode changes.
                if (timeTrack.Server != null)
                    timeTrack.TimecodeChange(this, new EventArgs<string> ("<XML><Timestamp>" + currentTimeCode + "</Timestamp></XML>"));
            }
        }

        #endregion

        /// <summary>
        /// Starts a drag from a tree: a second start is ignored while one is active, and the sender
        /// must be an IDrop or the cast throws. The sender's proxy is shown on top and the form
        /// captures the mouse so it receives the ending mouse-up.
        /// </summary>
        public void DragStart(object sender, EventArgs<object> e)
        {
            Console.WriteLine("DragStart");
            if (IsDragStart) return;
            DragDropControls.Clear();
            DragDropControls.Add((IDrop) sender);
            if (DragDropControls.Count <= 0) return;
            DragObj = e.Value;
            DragFrom = sender as Control;
            IsDragStart = true;

            if ((sender is IDrag) && ((sender as IDrag).DragDropProxy != null))
            {
                ((sender as IDrag).DragDropProxy).Visible = true;
                (sender as IDrag).DragDropProxy.BringToFront();
                (sender as IDrag).DragDropProxy.Invalidate();
            }

            if (!Capture) Capture = true;
        }

        /// <summary>
        /// A double-clicked device goes straight to the timeline, and OnAppendDevice carries only
        /// that device, unlike drops, which send the timeline's whole list.
        /// </summary>
        private void deviceTree_OnDeviceDoubleClick(object sender, EventArgs<IDevice> e)
        {
            timeTrack.AppendDevice(e.Value);
            if (OnAppendDevice != null)
                OnAppendDevice(this,
                    new EventArgs<ulong, ulong, List<IDevice>>(ExportStartTimeCode, ExportEndTimeCode,
                        new List<IDevice> { e.Value }));
        }

        /// <summary>
        /// Double-clicking a view makes it current for Save and Delete and shows its devices on the
        /// timeline.
        /// </summary>
        private void deviceTreeView_OnGroupDoubleClick(object sender, EventArgs<IDeviceGroup> e)
        {
            _currentDeviceGroup = e.Value;
            deleteviewButton.Enabled = true;
            viewNameLabel.Text = _currentDeviceGroup.Name;
            timeTrack.ShowGroup(e.Value);
        }

        private void deviceTree_OnNVRDoubleClick(object sender, EventArgs<INVR> e)
        {
            timeTrack.DropNVR(e.Value);
        }

        /// <summary>
        /// Ends a drag at the cursor's screen position: a dropped group becomes the current view,
        /// both trees are told to stop, and the dragged object goes either through the worker path
        /// or straight to the timeline.
        /// </summary>
        protected void WorkPanelMouseUp(object sender, MouseEventArgs e)
        {
            if (!IsDragStart) return;
            var mp = Cursor.Position;
            if (DragObj is IDeviceGroup)
            {
                _currentDeviceGroup = DragObj as IDeviceGroup;
                deleteviewButton.Enabled = true;
                viewNameLabel.Text = _currentDeviceGroup.Name;
            }

            deviceTree.DragStop(mp, new EventArgs<object>(DragObj));
            deviceTreeView.DragStop(mp, new EventArgs<object>(DragObj));
            if (firstDevice == null)
            {
                if (DragObj is IDevice) firstDevice = DragObj as IDevice;
                // RunWorkerAsync throws while the worker is busy, so a running job is cancelled
                // and waited for, pumping messages with DoEvents, for up to 100 one-second steps.
                if (backgroundWorker.IsBusy) backgroundWorker.CancelAsync();
                for (var i = 0; i < 100; i++)
                {
                    if (!backgroundWorker.IsBusy) break;
                    Application.DoEvents();
                    Thread.Sleep(1000);
                }
                // The drop position is stored so the completion handler drops the first device onto
                // the timeline at the same point, even if another drag has started since. Later drops
                // use their own position.
                _point = mp;
                backgroundWorker.RunWorkerAsync(firstDevice);
            }
            else 
            {
                if (DragObj is ICamera)
                {
                    var camdev = DragObj as ICamera;
                    // Removing before adding keeps a camera dropped more than once subscribed only
                    // once.
                    camdev.OnConnectOnControl -= CameraOnConnectOnControl;
                    camdev.OnConnectOnControl += CameraOnConnectOnControl;
                    timeTrack.DragStop(mp, new EventArgs<object>(DragObj));
                    // The payload is the timeline's own Devices list, not a copy.
                    if (OnAppendDevice != null)
                        OnAppendDevice(this, new EventArgs<ulong, ulong, List<IDevice>>(ExportStartTimeCode, ExportEndTimeCode, timeTrack.Devices));
                }
            }

            // Drag state is reset after either path, so the next DragStart is accepted.
            IsDragStart = false;
            DragDropControls.Clear();
        }

        /// <summary>
        /// Screen position of the drop that started the worker, read by its completion handler.
        /// </summary>
        private Point _point;
        protected void WorkPanelMouseMove(object sender, MouseEventArgs e)
        {
            // Moves are forwarded only to the tree the drag started from.
            if (!IsDragStart) return;
            if (DragFrom == deviceTreeView) deviceTreeView.DragMove(e);
            else if (DragFrom == deviceTree) deviceTree.DragMove(e);
        }

        protected object DragObj;
        protected Control DragFrom;
        protected bool IsDragStart;

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Save and the view name labels are active only on the View tab; Delete keeps its
            // state across tab changes.
            if (tabControl.SelectedTab == tabviewPage)
            {
                saveviewButton.Enabled = true;
                viewLabel.Visible = true;
                viewNameLabel.Visible = true;
            }
            else
            {
                saveviewButton.Enabled = false;
                viewLabel.Visible = false;
                viewNameLabel.Visible = false;
            }
        }

        private void monthCalendar_DayClick(object sender, DayClickEventArgs e)
        {
            DateTime dt;
            // DayClick gives the date as text; "7/3/2015" parses to July 3, 2015, and text in
            // other formats is ignored.
            if (DateTime.TryParseExact(e.Date, "M/d/yyyy", CultureInfo.InvariantCulture,
                DateTimeStyles.None, out dt))
            {
                SelectedDate = dt;
            }
        }

        private void saveviewButton_Click(object sender, EventArgs e)
        {
            if (_currentDeviceGroup == null)
            {
                _currentDeviceGroup = new DeviceGroup();
                // The Id is one more than the highest Id in use, so a new view never overwrites
                // another after a delete. With views 1 and 3 the new view gets Id 4 and the default
                // name "View 4".
                _currentDeviceGroup.Id = (ushort)(Server.User.Current.DeviceGroups.Keys.DefaultIfEmpty().Max() + 1);
                var groupName = _currentDeviceGroup.Name = "View " + _currentDeviceGroup.Id;
                // TopMost is lowered so the name prompt can appear above this form, and restored
                // on both outcomes.
                TopMost = false;
                if (InputBox.Input("Save View", "Save Playback list", ref groupName) == DialogResult.OK)
                {
                    _currentDeviceGroup.Name = groupName;
                }
                else
                {
                    TopMost = true;
                    // Cancelling the prompt returns before the group gets devices or is stored.
                    return;
                }
                TopMost = true;
                // Items and View both take a copy of the timeline's device list, so emptying the
                // timeline later leaves the view as saved. This holds for updates to the current one too.
                _currentDeviceGroup.Items = new List<IDevice>(timeTrack.Devices);
                _currentDeviceGroup.View = new List<IDevice>(timeTrack.Devices);
                _currentDeviceGroup.Server = Server;
                // The indexer stores the group under its Id, adding it to the user's groups.
                Server.User.Current.DeviceGroups[_currentDeviceGroup.Id] = _currentDeviceGroup;
            }
            else
            {
                // An existing view keeps its Id and name; only its device lists and server are
                // replaced.
                _currentDeviceGroup.Items = new List<IDevice>(timeTrack.Devices);
                _currentDeviceGroup.View = new List<IDevice>(timeTrack.Devices);
                _currentDeviceGroup.Server = Server;
            }

            // Both branches persist the groups, reload the view tree and show the saved name.
            Server.User.SaveUserGroupToXml();
            deviceTreeView.ReloadTreePanel(this, EventArgs.Empty);
            viewNameLabel.Text = _currentDeviceGroup.Name;
            deleteviewButton.Enabled = true;
        }

        private void deleteviewButton_Click(object sender, EventArgs e)
        {
            if (_currentDeviceGroup == null) return;
            var r = MessageBox.Show("Please confirm again to delete \"" + _currentDeviceGroup.Name + "\"",
                "Confirmation", MessageBoxButtons.YesNo);
            // Declining leaves the group, the tree and the current view unchanged.
            if (r == DialogResult.Yes)
            {
                // The group is removed by Id, then the change is persisted and the tree reloaded.
                // The next Save then makes a new view.
                Server.User.Current.DeviceGroups.Remove(_currentDeviceGroup.Id);
                Server.User.SaveUserGroupToXml();
                deviceTreeView.ReloadTreePanel(this, EventArgs.Empty);
                viewNameLabel.Text = "";
                deleteviewButton.Enabled = false;
                _currentDeviceGroup = null;
            }
        }

        /// <summary>
        /// The OK button's DialogResult is OK; OnClose is raised with the timeline's list before
        /// the form closes.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            FromOKButton = true;
            if (OnClose != null) OnClose(this,
                new EventArgs<ulong, ulong, List<IDevice>>(ExportStartTimeCode, ExportEndTimeCode, timeTrack.Devices));
            Close();
        }

        /// <summary>
        /// Empties the current view and the timeline, then raises OnCancel with that same, now
        /// empty, list; the form itself is not closed here.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            _currentDeviceGroup = null;
            timeTrack.Devices.Clear();
            timeTrack.ContentChange(this, new EventArgs<object>(null));
            if (OnCancel != null) OnCancel(this,
                new EventArgs<ulong, ulong, List<IDevice>>(ExportStartTimeCode, ExportEndTimeCode, timeTrack.Devices));
        }

        /// <summary>
        /// Runs on a worker thread with the first device as argument, reading the calendar's active
        /// month and asking the camera for that month's records.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Console.WriteLine(" in");
            // The marks are gathered here and set by the completion handler on the UI thread, which
            // clears the old ones first, so only days of the active month's records remain.
            var dates = new List<DateItem>();
            var camera = e.Argument as ICamera;
            var y = monthCalendar.ActiveMonth.Year;
            var m = monthCalendar.ActiveMonth.Month;
            var recordsList = camera.GetMonthParts(y, m);
            foreach (var record in recordsList)
            {
                var timeString = record.Split(',');
                // Each record is comma-separated with year, month and day first; "2015,7,3,..."
                // marks July 3, 2015 red and bold, and records with fewer than three fields are
                // skipped.
                if (timeString.Length <= 2) continue;
                var y1 = Convert.ToInt16(timeString[0]);
                var m1 = Convert.ToInt16(timeString[1]);
                var d1 = Convert.ToInt16(timeString[2]);
                var dateItem = new DateItem();
                dateItem.Date = new DateTime(y1, m1, d1, 0, 0, 0, 0);
                dateItem.DateColor = Color.Red;
                dateItem.BoldedDate = true;
                dates.Add(dateItem);
            }
            e.Result = dates;
            Console.WriteLine("out");
        }

        /// <summary>
        /// An exception in DoWork arrives as e.Error; the marks are then left cleared and only the
        /// refresh and the device drop follow.
        /// </summary>
        private void BackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            monthCalendar.Dates.Clear();
            if (e.Error == null)
                foreach (var dateItem in (List<DateItem>) e.Result) monthCalendar.Dates.Add(dateItem);
            MonthCalendarRefresh();
            if (firstDevice is ICamera)
            {
                // The first device is dropped where the drag that started the worker ended, and
                // OnAppendDevice reports the timeline's full list.
                timeTrack.DragStop(_point, new EventArgs<object>(firstDevice));
                if (OnAppendDevice != null)
                    OnAppendDevice(this,
                        new EventArgs<ulong, ulong, List<IDevice>>(ExportStartTimeCode, ExportEndTimeCode, timeTrack.Devices));
            }
        }

        /// <summary>
        /// Has no body; later camera drops subscribe it to each camera's OnConnectOnControl.
        /// </summary>
        private void CameraOnConnectOnControl(object sender, System.EventArgs e)
        {
        }

        #region MonthCalendarRefreshDelegate

        public delegate void MonthCalendarRefreshDelegate();

        /// <summary>
        /// Refreshes the calendar on its own thread: from another thread it re-invokes itself
        /// through Invoke, which waits for the UI thread to run it.
        /// </summary>
        private void MonthCalendarRefresh()
        {
            if (monthCalendar.InvokeRequired)
            {
                monthCalendar.Invoke(new MonthCalendarRefreshDelegate(MonthCalendarRefresh));
            }
            else monthCalendar.Refresh();
        }

        #endregion

        /// <summary>
        /// Each payload is start timecode, end timecode and a device list; OnClose is raised by OK,
        /// OnCancel by Cancel, and OnAppendDevice on each device added.
        /// </summary>
        public event EventHandler<EventArgs<ulong, ulong, List<IDevice>>> OnClose;
        public event EventHandler<EventArgs<ulong, ulong, List<IDevice>>> OnCancel;
        public event EventHandler<EventArgs<ulong, ulong, List<IDevice>>> OnAppendDevice;

    }
}
