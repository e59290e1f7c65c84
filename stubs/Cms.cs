// Stand-in for the CMS server, which commands NVRs and their cameras. Its data (time zone, NVRs,
// cameras, recordings and the user's views) comes from one XML file; saved views go to a user file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Constant;
using Device;
using Interface;

namespace Stubs
{
    public class CmsServer : ICMS, IServerManager, IUserManager, IUser
    {
        private readonly string _userFile;

        public CmsServer(string dataFile, string userFile)
        {
            _userFile = userFile;
            var data = XDocument.Load(dataFile).Root;
            TimeZone = (int)data.Attribute("TimeZone");
            NVRs = data.Elements("NVR").Select(nvr => (INVR)new Nvr
            {
                Name = (string)nvr.Attribute("Name"),
                Devices = nvr.Elements("Camera").Select(camera => (IDevice)new Camera(this, camera)).ToList()
            }).ToList();
            var cameras = NVRs.SelectMany(nvr => nvr.Devices).ToDictionary(camera => camera.Id);
            var views = File.Exists(userFile) ? XDocument.Load(userFile).Root : data;
            DeviceGroups = new Dictionary<ushort, IDeviceGroup>();
            foreach (var view in views.Elements("View"))
            {
                var group = new DeviceGroup { Id = (ushort)(int)view.Attribute("Id"), Name = (string)view.Attribute("Name"), Server = this };
                foreach (var id in ((string)view.Attribute("Cameras")).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    group.Items.Add(cameras[ushort.Parse(id)]);
                group.View.AddRange(group.Items);
                DeviceGroups[group.Id] = group;
            }
        }

        public IServerManager Server
        {
            get { return this; }
        }

        public IUserManager User
        {
            get { return this; }
        }

        public IUser Current
        {
            get { return this; }
        }

        public int TimeZone { get; private set; }
        public List<INVR> NVRs { get; private set; }
        public Dictionary<ushort, IDeviceGroup> DeviceGroups { get; private set; }

        public void SaveUserGroupToXml()
        {
            new XElement("Views", DeviceGroups.Values.Select(group => new XElement("View",
                new XAttribute("Id", group.Id),
                new XAttribute("Name", group.Name),
                new XAttribute("Cameras", string.Join(",", group.Items.Select(camera => camera.Id)))))).Save(_userFile);
        }
    }

    public class Nvr : INVR
    {
        public string Name { get; set; }
        public List<IDevice> Devices { get; set; }
    }

    public class Camera : ICamera
    {
        private readonly IServerManager _server;
        private readonly List<Recording> _recordings;

        public Camera(IServerManager server, XElement camera)
        {
            _server = server;
            Id = (ushort)(int)camera.Attribute("Id");
            Name = (string)camera.Attribute("Name");
            _recordings = camera.Elements("Recording").Select(recording => new Recording
            {
                Start = ParseTime((string)recording.Attribute("Start")),
                End = ParseTime((string)recording.Attribute("End")),
                Kind = (string)recording.Attribute("Kind")
            }).ToList();
        }

        public ushort Id { get; private set; }
        public string Name { get; private set; }

        public event EventHandler OnConnectOnControl;

        public List<string> GetMonthParts(int year, int month)
        {
            var days = new List<string>();
            for (var day = new DateTime(year, month, 1); day.Month == month; day = day.AddDays(1))
            {
                var nextDay = day.AddDays(1);
                if (_recordings.Any(recording => recording.Start < nextDay && recording.End > day))
                    days.Add(year + "," + month + "," + day.Day);
            }
            return days;
        }

        public List<string> GetParts(ulong startTimecode, ulong endTimecode)
        {
            var parts = new List<string>();
            foreach (var recording in _recordings)
            {
                var start = DateTimes.ToUtc(recording.Start, _server.TimeZone);
                var end = DateTimes.ToUtc(recording.End, _server.TimeZone);
                if (start <= endTimecode && end >= startTimecode)
                    parts.Add(start + "," + end + "," + recording.Kind);
            }
            return parts;
        }

        // A device picture's stand-in: the camera's name and the time, in server-local time.
        public Image GetSnapshot(ulong timecode)
        {
            var image = new Bitmap(320, 240);
            using (var graphics = Graphics.FromImage(image))
            using (var font = new Font(FontFamily.GenericSansSerif, 16))
            {
                graphics.Clear(Color.DimGray);
                graphics.DrawString(Name + "\n" + DateTimes.ToDateTime(timecode, _server.TimeZone).ToString("yyyy-MM-dd HH:mm:ss"),
                    font, Brushes.White, 16, 90);
            }
            return image;
        }

        private static DateTime ParseTime(string serverLocal)
        {
            return DateTime.ParseExact(serverLocal, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private class Recording
        {
            public DateTime Start { get; set; }
            public DateTime End { get; set; }
            public string Kind { get; set; }
        }
    }
}
