using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using UsbHid;

namespace UpdataFw2.Tests
{
    /// <summary>
    /// Update sends every chip's image in checked chunks to the device.
    /// </summary>
    [TestFixture]
    public class UpdateTests : DeviceFixture
    {
        static readonly byte[] touch = Image(1000, 1), display = Image(2500, 2);

        static byte[] Image(int length, int seed)
        {
            byte[] image = new byte[length];
            new Random(seed).NextBytes(image);
            return image;
        }

        /// <summary>
        /// The image as the device receives it: whole 1024-byte chunks, the last padded with 0xFF.
        /// </summary>
        static byte[] Padded(byte[] image)
        {
            return image.Concat(Enumerable.Repeat((byte)0xFF, (1024 - image.Length % 1024) % 1024)).ToArray();
        }

        static string Chip(string name, int number, byte[] image, int checksumError)
        {
            return string.Format("{0}:{1:X2}/{2:X4}", name, number, (Padded(image).Sum(b => b) + checksumError) & 0xFFFF);
        }

        [TearDown]
        public void AnswerBox()
        {
            DismissBox();
        }

        /// <summary>
        /// Presses OK on the worker's message box, once it opens, and ends the program that OK
        /// starts again. Tells whether a box opened and OK restarted the program. A box left
        /// open would keep the test run from ending.
        /// </summary>
        bool DismissBox()
        {
            Form box = null;
            if (!Pump(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Tips")) != null, 500))
                return false;
            box.Invoke(new MethodInvoker(() => box.Controls.OfType<Button>().First().PerformClick()));
            Process restarted = null;
            if (!Pump(() => (restarted = Restarted()) != null, 10000))
                return false;
            restarted.Kill();
            return true;
        }

        /// <summary>
        /// The program that OK on a message box started again: a child of this process running
        /// UpdataFw2.exe.
        /// </summary>
        static Process Restarted()
        {
            string self = Process.GetCurrentProcess().Id.ToString();
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                try
                {
                    string stat = File.ReadAllText(dir + "/stat");
                    if (stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1] == self && File.ReadAllText(dir + "/cmdline").Contains("UpdataFw2.exe"))
                        return Process.GetProcessById(int.Parse(Path.GetFileName(dir)));
                }
                catch (Exception)
                {
                }
            }
            return null;
        }

        void LoadAndUpdate(string pid, string appid, int lastChecksumError)
        {
            Environment.SetEnvironmentVariable("USBHID_DEVICE", "0483:" + pid + ":" + appid);
            Load(Package(pid, appid, new[] { Chip("touch", 1, touch, 0), Chip("display", 2, display, lastChecksumError) }, touch, display));
            Update.PerformClick();
            Assert.IsFalse(Update.Enabled, "a second click would start a second transfer");
        }

        [Test]
        public void EveryChipIsFlashedAndTheDeviceGoesBackToAppMode()
        {
            LoadAndUpdate("5760", "5770", 0);
            Assert.IsTrue(Pump(() => Get<Label>("lbl_done").Visible, 30000));
            Assert.IsTrue(DismissBox(), "the Update complete box, whose OK starts the program again");
            Assert.AreEqual("Completed", Get<Label>("lbl_done").Text);
            Assert.AreEqual("100%", Get<Label>("label4").Text);
            Assert.AreEqual("2/2", Get<Label>("label12").Text);
            CollectionAssert.AreEqual(Padded(touch), File.ReadAllBytes(Path.Combine(folder, "chip-01.bin")));
            CollectionAssert.AreEqual(Padded(display), File.ReadAllBytes(Path.Combine(folder, "chip-02.bin")));
            Assert.IsTrue(new UsbHidDevice(0x0483, 0x5770).Connect());
        }

        [Test]
        public void ARejectedLastChipShowsFailedAndEnablesUpdateAgain()
        {
            LoadAndUpdate("5761", "5771", 1);
            Assert.IsTrue(Pump(() => Update.Enabled, 30000));
            Assert.IsTrue(Get<Label>("label1").Visible);
            Assert.IsFalse(Get<Label>("label1").InvokeRequired, "made visible on the window's thread, so that it paints");
            Assert.IsFalse(Get<Label>("label12").Visible, "the chip label no longer covers it");
            Assert.IsFalse(Get<Label>("lbl_done").Visible);
            Assert.IsTrue(File.Exists(Path.Combine(folder, "chip-01.bin")));
            Assert.IsFalse(File.Exists(Path.Combine(folder, "chip-02.bin")));
        }
    }
}
