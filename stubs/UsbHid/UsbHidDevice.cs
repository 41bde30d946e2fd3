// Stand-in for the UsbHid library and for the device at the other end of the cable, which this
// machine does not have. One simulated device per process, shared by every UsbHidDevice:
// USBHID_DEVICE=VVVV:PPPP:AAAA[:app] attaches it (hex vendor ID, product ID in update mode,
// product ID in app mode; ":app" starts it in app mode), and chip images that pass their
// checksum are written as chip-NN.bin into the folder USBHID_FLASH names (else the current one).
using System;
using System.Collections.Generic;
using System.IO;

namespace UsbHid
{
    public class UsbHidDevice
    {
        private class Device
        {
            public int Vid, UpdatePid, AppPid;
            public bool AppMode;
            public Dictionary<int, byte> Status = new Dictionary<int, byte>();
            public Dictionary<int, byte[][]> Chunks = new Dictionary<int, byte[][]>();
        }

        private static readonly object sync = new object();
        private static string attached;
        private static Device device;

        private readonly int vid, pid;

        public event Action<byte[]> DataReceived;
        public event Action OnConnected;
        public event Action OnDisConnected;

        public UsbHidDevice(int vid, int pid)
        {
            this.vid = vid;
            this.pid = pid;
        }

        /// <summary>
        /// The attached device when it answers to this instance's IDs in its current mode, else null.
        /// A change of USBHID_DEVICE attaches a new device.
        /// </summary>
        private Device Open()
        {
            string spec = Environment.GetEnvironmentVariable("USBHID_DEVICE");
            if (spec != attached)
            {
                attached = spec;
                device = null;
                if (!string.IsNullOrEmpty(spec))
                {
                    string[] f = spec.Split(':');
                    device = new Device
                    {
                        Vid = Convert.ToInt32(f[0], 16),
                        UpdatePid = Convert.ToInt32(f[1], 16),
                        AppPid = Convert.ToInt32(f[2], 16),
                        AppMode = f.Length > 3 && f[3] == "app"
                    };
                }
            }
            if (device == null || device.Vid != vid || (device.AppMode ? device.AppPid : device.UpdatePid) != pid)
                return null;
            return device;
        }

        public bool Connect()
        {
            bool connected;
            lock (sync)
                connected = Open() != null;
            if (connected && OnConnected != null)
                OnConnected();
            return connected;
        }

        public byte[] GetFeatureReport(byte reportId)
        {
            lock (sync)
            {
                Device d = Open();
                if (d == null)
                    return null;
                byte[] report = new byte[63];
                report[0] = reportId;
                byte status;
                report[2] = d.Status.TryGetValue(reportId & 0x0F, out status) ? status : (byte)0x02;
                if (reportId == 0x60)
                    report[5] = (byte)(d.AppMode ? 0x01 : 0x00);
                return report;
            }
        }

        public void SendFeatureReport(byte reportId, byte[] data)
        {
            lock (sync)
            {
                Device d = Open();
                if (d == null)
                    return;
                int chip = reportId & 0x0F;
                int number = data[9] | data[10] << 8;
                byte[][] chunks;
                d.Chunks.TryGetValue(chip, out chunks);
                if (reportId == 0x60 && data[0] == 0x01)
                {
                    d.AppMode = data[4] == 0x01;
                    Console.WriteLine("device: {0} mode", d.AppMode ? "app" : "update");
                }
                else if ((reportId & 0xF0) == 0x60 && data[0] == 0x02)
                {
                    d.Chunks[chip] = new byte[data[11] | data[12] << 8][];
                    d.Status[chip] = 0x02;
                }
                else if ((reportId & 0xF0) == 0x70 && data[0] == 0x03 && chunks != null && number < chunks.Length)
                {
                    chunks[number] = new byte[1024];
                    Array.Copy(data, 63, chunks[number], 0, 1024);
                }
                else if ((reportId & 0xF0) == 0x60 && data[0] == 0x04)
                {
                    d.Status[chip] = (byte)(chunks != null && number < chunks.Length && chunks[number] != null ? 0x02 : 0x03);
                }
                else if ((reportId & 0xF0) == 0x60 && data[0] == 0x05)
                {
                    List<byte> image = new List<byte>();
                    if (chunks != null)
                        foreach (byte[] chunk in chunks)
                            if (chunk != null)
                                image.AddRange(chunk);
                    int sum = 0;
                    foreach (byte b in image)
                        sum += b;
                    sum &= 0xFFFF;
                    int expected = data[13] | data[14] << 8;
                    if (sum == expected)
                    {
                        string folder = Environment.GetEnvironmentVariable("USBHID_FLASH");
                        File.WriteAllBytes(Path.Combine(string.IsNullOrEmpty(folder) ? "." : folder, string.Format("chip-{0:X2}.bin", chip)), image.ToArray());
                        Console.WriteLine("chip {0:X2}: {1} bytes flashed", chip, image.Count);
                    }
                    else
                        Console.WriteLine("chip {0:X2}: checksum {1:X4}, expected {2:X4}", chip, sum, expected);
                    d.Status[chip] = (byte)(sum == expected ? 0x02 : 0x03);
                }
            }
        }
    }
}
