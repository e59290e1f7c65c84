using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Interface
{
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }

    public class EventArgs<T1, T2, T3> : EventArgs
    {
        public EventArgs(T1 value1, T2 value2, T3 value3)
        {
            Value1 = value1;
            Value2 = value2;
            Value3 = value3;
        }

        public T1 Value1 { get; private set; }
        public T2 Value2 { get; private set; }
        public T3 Value3 { get; private set; }
    }

    /// <summary>The host program. The dialog only hands it on to its parts.</summary>
    public interface IApp
    {
    }

    public interface IServer
    {
        IServerManager Server { get; }
        IUserManager User { get; }
    }

    public interface IServerManager
    {
        /// <summary>The server's offset from UTC, in seconds.</summary>
        int TimeZone { get; }
    }

    public interface IUserManager
    {
        IUser Current { get; }
        void SaveUserGroupToXml();
    }

    public interface IUser
    {
        Dictionary<ushort, IDeviceGroup> DeviceGroups { get; }
    }

    public interface ICMS : IServer
    {
        List<INVR> NVRs { get; }
    }

    public interface INVR
    {
        string Name { get; }
        List<IDevice> Devices { get; }
    }

    public interface IDevice
    {
        ushort Id { get; }
        string Name { get; }
    }

    public interface ICamera : IDevice
    {
        /// <summary>The snapshot recorded at a timecode.</summary>
        Image GetSnapshot(ulong timecode);

        /// <summary>"year,month,day" for each day of the month, in server time, that holds a recording.</summary>
        List<string> GetMonthParts(int year, int month);

        /// <summary>"start,end,kind" for each recording that overlaps the range; timecodes, kind Normal, Event or Motion.</summary>
        List<string> GetParts(ulong startTimecode, ulong endTimecode);

        event EventHandler OnConnectOnControl;
    }

    public interface IDeviceGroup
    {
        ushort Id { get; set; }
        string Name { get; set; }
        List<IDevice> Items { get; set; }
        List<IDevice> View { get; set; }
        IServer Server { get; set; }
    }

    public interface IDrag
    {
        event EventHandler<EventArgs<object>> OnDragStart;
        Panel DragDropProxy { get; }
    }

    public interface IDrop
    {
        void DragStop(Point point, EventArgs<object> e);
    }
}
