/*
 * Draws one server-local day of recordings for each camera in Devices and lets the user move a
 * cursor or select a range. It talks to other controls through small XML strings. TimecodeChange
 * reads a Timestamp and calls SetCursor, which recomputes the day and its start timecode when the
 * day changes (dropping any range) and then reloads. Reload asks each camera for that day's parts,
 * repaints, raises OnTimecodeChange when asked to, and then raises OnGetPartCompleted. X and
 * TimeAt convert between timecodes and pixels. Server must be set before the cursor moves, because
 * SetCursor reads its time zone.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Constant;
using Interface;

namespace TimeTrack
{
    /// <summary>
    /// One server-local day: an hour ruler, a row of recorded parts for each camera, the cursor at the
    /// current timecode and the selected range. Click to move the cursor; drag to select a range.
    /// </summary>
    public class TimeTrack : UserControl
    {
        /// <summary>
        /// Pixel layout for the name column, ruler and rows; times are in milliseconds, so DayMs is
        /// 86,400,000.
        /// </summary>
        private const int NameWidth = 120;
        private const int RulerHeight = 24;
        private const int RowHeight = 24;
        private const ulong HourMs = 3600000;
        private const ulong DayMs = 24 * HourMs;
        private static readonly Pen CursorPen = new Pen(Color.DarkOrange, 2);
        private static readonly Brush RangeBrush = new SolidBrush(Color.FromArgb(70, Color.Gray));

        /// <summary>
        /// Filled only for devices that are ICamera; other devices still get a row, but no bars.
        /// </summary>
        private readonly Dictionary<IDevice, List<string>> _parts = new Dictionary<IDevice, List<string>>();
        private DateTime _day;
        /// <summary>
        /// The timecode of server-local midnight of _day. For example, with TimeZone 7200,
        /// 2015-07-03 starts at 2015-07-02 22:00 UTC. It stays 0 until the first SetCursor.
        /// </summary>
        private ulong _dayStart;
        private ulong _cursor;
        /// <summary>
        /// SelectRange keeps _rangeStart at or below _rangeEnd; _hasRange is cleared whenever the
        /// day changes.
        /// </summary>
        private bool _hasRange;
        private ulong _rangeStart;
        private ulong _rangeEnd;
        /// <summary>
        /// _pressed marks a left press inside the track area; _dragging becomes true once the
        /// pointer has moved more than 3 px from _mouseDownX.
        /// </summary>
        private bool _pressed;
        private bool _dragging;
        private int _mouseDownX;

        public IApp App { get; set; }
        public IServer Server { get; set; }
        public float Rate { get; set; }
        public string TitleName { get; set; }
        public List<IDevice> Devices { get; } = new List<IDevice>();

        public event EventHandler<EventArgs<string>> OnTimecodeChange;
        public event EventHandler<EventArgs<string>> OnExportStartDateTimeChange;
        public event EventHandler<EventArgs<string>> OnExportEndDateTimeChange;
        public event EventHandler OnGetPartCompleted;

        public void Initialize()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public void Activate()
        {
            // Before any SetCursor, this loads and reports the day starting at timecode 0.
            Reload(true);
        }

        public void TimecodeChange(object sender, EventArgs<string> e)
        {
            // A message without a Timestamp element yields "", and Convert.ToUInt64 then throws a
            // FormatException.
            SetCursor(Convert.ToUInt64(Xml.GetFirstElementValueByTagName(Xml.LoadXml(e.Value), "Timestamp")));
        }

        public void AppendDevice(IDevice device)
        {
            // Devices already in the list are skipped, but the parts are reloaded anyway.
            if (!Devices.Contains(device)) Devices.Add(device);
            Reload(false);
        }

        public void DropNVR(INVR nvr)
        {
            foreach (var device in nvr.Devices)
            {
                if (!Devices.Contains(device)) Devices.Add(device);
            }
            Reload(false);
        }

        public void ShowGroup(IDeviceGroup group)
        {
            // group.Items may be Devices itself (the list the dialog hands its host): copy it first.
            var items = new List<IDevice>(group.Items);
            Devices.Clear();
            Devices.AddRange(items);
            Reload(false);
        }

        public void DragStop(Point point, EventArgs<object> e)
        {
            // The point is in screen coordinates and is checked against this control's screen
            // rectangle. Only a single device is added; dropped views are ignored here.
            if (e.Value is IDevice && RectangleToScreen(ClientRectangle).Contains(point))
                AppendDevice((IDevice) e.Value);
        }

        /// <summary>
        /// Re-reads the parts without raising OnTimecodeChange.
        /// </summary>
        public void ContentChange(object sender, EventArgs<object> e)
        {
            Reload(false);
        }

        private void SetCursor(ulong timecode)
        {
            _cursor = timecode;
            var day = DateTimes.ToDateTime(timecode, Server.Server.TimeZone).Date;
            // Moving the cursor within the same day keeps the selected range; only a new day
            // resets it.
            if (day != _day)
            {
                _day = day;
                _dayStart = DateTimes.ToUtc(day, Server.Server.TimeZone);
                _hasRange = false;
            }
            Reload(true);
        }

        private void Reload(bool timecodeChanged)
        {
            _parts.Clear();
            foreach (var device in Devices)
            {
                var camera = device as ICamera;
                // The span ends at DayMs - 1, so the query covers exactly one day, from midnight
                // to the last millisecond before the next midnight.
                if (camera != null) _parts[camera] = camera.GetParts(_dayStart, _dayStart + DayMs - 1);
            }
            Invalidate();
            // The range fields are empty when there is no range. Before the first cursor move, the
            // message carries StartTime 0 and EndTime 86399999.
            if (timecodeChanged && OnTimecodeChange != null)
                OnTimecodeChange(this, new EventArgs<string>("<XML><Timestamp>" + _cursor + "</Timestamp><StartTime>"
                    + _dayStart + "</StartTime><EndTime>" + (_dayStart + DayMs - 1) + "</EndTime><RangeStartTime>"
                    + (_hasRange ? _rangeStart.ToString() : "") + "</RangeStartTime><RangeEndTime>"
                    + (_hasRange ? _rangeEnd.ToString() : "") + "</RangeEndTime></XML>"));
            if (OnGetPartCompleted != null) OnGetPartCompleted(this, EventArgs.Empty);
        }

        private float X(ulong timecode)
        {
            // Signed subtraction lets timecodes before the day map to the left of the track
            // instead of wrapping. For example, at width 1080 the track is 960 px, or 40 px per
            // hour, so 06:00 lands at 120 + 240 = 360.
            return NameWidth + (float) (((long) timecode - (long) _dayStart) * (double) (ClientSize.Width - NameWidth) / DayMs);
        }

        private ulong TimeAt(int x)
        {
            // The inverse of X, clamped to the day, so presses past either edge give midnight or
            // the day's last millisecond. At width 1080, x = 360 gives 240 × 90,000 = 21,600,000
            // ms, which is 06:00.
            var offset = (long) ((x - NameWidth) * (double) DayMs / (ClientSize.Width - NameWidth));
            return _dayStart + (ulong) Math.Max(0, Math.Min((long) DayMs - 1, offset));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Presses in the name column are ignored, so they neither move the cursor nor start a
            // range.
            if (e.Button != MouseButtons.Left || e.X < NameWidth) return;
            _pressed = true;
            _dragging = false;
            _mouseDownX = e.X;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Once dragging has started, every move updates the range, even back within 3 px of
            // the press.
            if (_pressed && (_dragging || Math.Abs(e.X - _mouseDownX) > 3)) SelectRange(e.X);
        }

        private void SelectRange(int x)
        {
            _dragging = true;
            _hasRange = true;
            // Both ends come from the press point and the current point, so dragging leftward
            // still gives start before end.
            _rangeStart = Math.Min(TimeAt(_mouseDownX), TimeAt(x));
            _rangeEnd = Math.Max(TimeAt(_mouseDownX), TimeAt(x));
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!_pressed) return;
            _pressed = false;
            // A short click moves the cursor, which reports through OnTimecodeChange; it raises no
            // export events.
            if (!_dragging && Math.Abs(e.X - _mouseDownX) <= 3)
            {
                SetCursor(TimeAt(e.X));
                return;
            }
            // After a drag, the range is set from the release point, and start and end are
            // reported as two separate messages, start first.
            SelectRange(e.X);
            if (OnExportStartDateTimeChange != null)
                OnExportStartDateTimeChange(this, new EventArgs<string>("<XML><StartTime>" + _rangeStart + "</StartTime></XML>"));
            if (OnExportEndDateTimeChange != null)
                OnExportEndDateTimeChange(this, new EventArgs<string>("<XML><EndTime>" + _rangeEnd + "</EndTime></XML>"));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var graphics = e.Graphics;
            var width = ClientSize.Width;
            var height = ClientSize.Height;
            var noWrap = new StringFormat { FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center };
            // Before the first SetCursor, _day is DateTime's default, so the label reads
            // 0001-01-01.
            graphics.DrawString(_day.ToString("yyyy-MM-dd"), Font, Brushes.Black, new RectangleF(2, 0, NameWidth - 4, RulerHeight), noWrap);
            // Hours 0 to 24 inclusive draw 25 grid lines so that both edges of the day get one;
            // only 0 to 23 are labelled.
            for (ulong hour = 0; hour <= 24; hour++)
            {
                var x = X(_dayStart + hour * HourMs);
                graphics.DrawLine(Pens.LightGray, x, RulerHeight, x, height);
                graphics.DrawLine(Pens.Black, x, RulerHeight - 6, x, RulerHeight);
                if (hour < 24) graphics.DrawString(hour.ToString(), Font, Brushes.Black, x, 2);
            }
            graphics.DrawLine(Pens.Black, 0, RulerHeight, width, RulerHeight);
            graphics.DrawLine(Pens.Gray, NameWidth, 0, NameWidth, height);
            for (var row = 0; row < Devices.Count; row++)
            {
                var top = RulerHeight + row * RowHeight;
                graphics.DrawString(Devices[row].Name, Font, Brushes.Black, new RectangleF(2, top, NameWidth - 4, RowHeight), noWrap);
                graphics.DrawLine(Pens.LightGray, 0, top + RowHeight, width, top + RowHeight);
                List<string> parts;
                if (!_parts.TryGetValue(Devices[row], out parts)) continue;
                foreach (var part in parts)
                {
                    var fields = part.Split(',');
                    // Each part is clipped to the day, and the width is at least 1 px, so a very
                    // short recording stays visible.
                    var left = X(Math.Max(ulong.Parse(fields[0]), _dayStart));
                    var right = X(Math.Min(ulong.Parse(fields[1]), _dayStart + DayMs - 1));
                    // Event is green and Motion is blue; every other kind, Normal included, is
                    // red.
                    var brush = fields[2] == "Event" ? Brushes.Green : fields[2] == "Motion" ? Brushes.Blue : Brushes.Red;
                    graphics.FillRectangle(brush, left, top + 4, Math.Max(1, right - left), RowHeight - 8);
                }
            }
            if (_hasRange)
                graphics.FillRectangle(RangeBrush, X(_rangeStart), RulerHeight, X(_rangeEnd) - X(_rangeStart), height - RulerHeight);
            var cursor = X(_cursor);
            // Drawn last, on top of everything; a cursor outside the day falls off the visible
            // track.
            graphics.DrawLine(CursorPen, cursor, 0, cursor, height);
        }
    }
}
