// A small stand-in for the third-party month-calendar control the dialog was designed with,
// written from the dialog's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace MonthCalendar
{
    public enum mcSelectionMode
    {
        One
    }

    public delegate void DayClickEventHandler(object sender, DayClickEventArgs e);

    public class DayClickEventArgs : EventArgs
    {
        public string Date { get; set; }
    }

    public class DateItem
    {
        public DateTime Date { get; set; }
        public Color DateColor { get; set; }
        public bool BoldedDate { get; set; }
    }

    public class TextStyle
    {
        public Font Font { get; set; } = Control.DefaultFont;
        public Color TextColor { get; set; } = Color.Black;
    }

    public class MonthStyle
    {
        public Image BackgroundImage { get; set; }
        public Font DateFont { get; set; } = Control.DefaultFont;
        public Font TextFont { get; set; } = Control.DefaultFont;
    }

    public class ActiveMonth
    {
        private readonly Control _owner;
        private int _month = DateTime.Today.Month;
        private int _year = DateTime.Today.Year;

        public ActiveMonth(Control owner)
        {
            _owner = owner;
        }

        public int Month
        {
            get { return _month; }
            set { _month = value; _owner.Invalidate(); }
        }

        public int Year
        {
            get { return _year; }
            set { _year = value; _owner.Invalidate(); }
        }
    }

    public class MonthCalendar : Control
    {
        public MonthCalendar()
        {
            ActiveMonth = new ActiveMonth(this);
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public event DayClickEventHandler DayClick;

        public ActiveMonth ActiveMonth { get; private set; }
        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;
        public List<DateItem> Dates { get; } = new List<DateItem>();
        public TextStyle Header { get; } = new TextStyle { Font = new Font(DefaultFont, FontStyle.Bold), TextColor = Color.White };
        public TextStyle Footer { get; } = new TextStyle();
        public TextStyle Weekdays { get; } = new TextStyle();
        public TextStyle Weeknumbers { get; } = new TextStyle();
        public MonthStyle Month { get; } = new MonthStyle();
        public ImageList ImageList { get; set; }
        public DateTime MaxDate { get; set; }
        public DateTime MinDate { get; set; }
        public mcSelectionMode SelectionMode { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowToday { get; set; }

        // The first day shown: the culture's first day of the week, on or before the 1st.
        private DateTime GridStart()
        {
            var first = new DateTime(ActiveMonth.Year, ActiveMonth.Month, 1);
            return first.AddDays(-(((int)first.DayOfWeek - (int)Culture.DateTimeFormat.FirstDayOfWeek + 7) % 7));
        }

        // The layout: 8 equal rows, the header, the weekday names, then 6 weeks.
        private Rectangle DayBounds(DateTime day)
        {
            var index = (day.Date - GridStart()).Days;
            var width = ClientSize.Width / 7;
            var height = ClientSize.Height / 8;
            return new Rectangle(index % 7 * width, (index / 7 + 2) * height, width, height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var start = GridStart();
            var height = DayBounds(start).Height;
            var width = ClientSize.Width;
            var center = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
            e.Graphics.FillRectangle(Brushes.DarkBlue, 0, 0, width, height);
            TextRenderer.DrawText(e.Graphics, new DateTime(ActiveMonth.Year, ActiveMonth.Month, 1).ToString("MMMM yyyy", Culture),
                Header.Font, new Rectangle(0, 0, width, height), Header.TextColor, center);
            TextRenderer.DrawText(e.Graphics, "<", Header.Font, new Rectangle(0, 0, height, height), Header.TextColor, center);
            TextRenderer.DrawText(e.Graphics, ">", Header.Font, new Rectangle(width - height, 0, height, height), Header.TextColor, center);
            using (var bold = new Font(Month.DateFont, FontStyle.Bold))
            {
                for (var i = 0; i < 42; i++)
                {
                    var day = start.AddDays(i);
                    var bounds = DayBounds(day);
                    if (i < 7)
                        TextRenderer.DrawText(e.Graphics, Culture.DateTimeFormat.GetAbbreviatedDayName(day.DayOfWeek), Weekdays.Font,
                            new Rectangle(bounds.X, height, bounds.Width, height), Weekdays.TextColor, center);
                    var item = Dates.Find(date => date.Date.Date == day);
                    var color = item != null ? item.DateColor : day.Month == ActiveMonth.Month ? ForeColor : Color.Gray;
                    var font = item != null && item.BoldedDate ? bold : Month.DateFont;
                    TextRenderer.DrawText(e.Graphics, day.Day.ToString(), font, bounds, color, center);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            var start = GridStart();
            var height = DayBounds(start).Height;
            // The arrows are the header's end squares.
            if (e.Y < height && (e.X < height || e.X >= ClientSize.Width - height))
            {
                var month = new DateTime(ActiveMonth.Year, ActiveMonth.Month, 1).AddMonths(e.X < height ? -1 : 1);
                ActiveMonth.Year = month.Year;
                ActiveMonth.Month = month.Month;
            }
            for (var i = 0; i < 42; i++)
            {
                var day = start.AddDays(i);
                if (DayBounds(day).Contains(e.Location) && DayClick != null)
                    DayClick(this, new DayClickEventArgs { Date = day.ToString(Culture.DateTimeFormat.ShortDatePattern, Culture) });
            }
        }
    }
}
