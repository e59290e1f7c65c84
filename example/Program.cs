/*
 * Opens the time-selection dialog on one day and a CMS server. The day comes from the first
 * argument in yyyy-MM-dd form, or falls back to a fixed day, and the server is read from cms.xml
 * and views.xml beside the executable. CreateForm hands the form the server and the day and routes
 * all three of its result events to Print. Print turns the two timecodes into server-local times
 * and joins the device names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calendar;
using Constant;
using Interface;
using Stubs;

namespace Example
{
    // Plays the host: hands the dialog a server and a day, and prints what the dialog gives back.
    public static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // A first argument that does not match yyyy-MM-dd makes ParseExact throw before any
            // window opens.
            var day = args.Length > 0 ? DateTime.ParseExact(args[0], "yyyy-MM-dd", CultureInfo.InvariantCulture) : new DateTime(2015, 7, 3);
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            var server = new CmsServer(Path.Combine(folder, "cms.xml"), Path.Combine(folder, "views.xml"));
            Application.Run(CreateForm(server, day));
        }

        public static TimeSelectionForm CreateForm(IServer server, DateTime day)
        {
            var form = new TimeSelectionForm();
            form.Server = server;
            form.SelectedDate = day;
            // All three handlers share one printer and differ only in the event name written
            // first.
            form.OnAppendDevice += (sender, e) => Print("OnAppendDevice", server, e);
            form.OnClose += (sender, e) => Print("OnClose", server, e);
            form.OnCancel += (sender, e) => Print("OnCancel", server, e);
            return form;
        }

        /// <summary>
        /// Value1 and Value2 are timecodes and are shown in the server's time zone, not the
        /// machine's. For example, timecode 0 with TimeZone 3600 prints 1970-01-01 01:00:00.
        /// </summary>
        private static void Print(string eventName, IServer server, EventArgs<ulong, ulong, List<IDevice>> e)
        {
            var timeZone = server.Server.TimeZone;
            Console.WriteLine(eventName + " " + DateTimes.ToDateTime(e.Value1, timeZone).ToString("yyyy-MM-dd HH:mm:ss")
                + " - " + DateTimes.ToDateTime(e.Value2, timeZone).ToString("yyyy-MM-dd HH:mm:ss")
                + " " + string.Join(", ", e.Value3.Select(device => device.Name)));
        }
    }
}
