/*
 * Holds one saved view in plain settable properties. The constructor starts Items and View as two
 * separate empty lists, so callers can add to either one at once without null checks.
 */
using System.Collections.Generic;
using Interface;

namespace Device
{
    /// <summary>A saved view: the user's named list of cameras.</summary>
    public class DeviceGroup : IDeviceGroup
    {
        public DeviceGroup()
        {
            Items = new List<IDevice>();
            View = new List<IDevice>();
        }

        public ushort Id { get; set; }
        public string Name { get; set; }
        public List<IDevice> Items { get; set; }
        public List<IDevice> View { get; set; }
        public IServer Server { get; set; }
    }
}
