using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using UsbHid;

namespace UpdataFw2.Tests
{
    /// <summary>
    /// A shown main window, a folder for packages and the device's chip files, and the user's
    /// steps to load a package.
    /// </summary>
    public abstract class DeviceFixture : FormFixture
    {
        internal string folder;

        [SetUp]
        public void Attach()
        {
            folder = Path.Combine(Path.GetTempPath(), "updatafw2-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("USBHID_FLASH", folder);
        }

        [TearDown]
        public void Detach()
        {
            Environment.SetEnvironmentVariable("USBHID_DEVICE", null);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Writes a package in the format the program reads: header lines, one chip line each,
        /// then the hex images joined by '='.
        /// </summary>
        internal string Package(string pid, string appid, string[] chips, params byte[][] images)
        {
            string path = Path.Combine(folder, "test.dfu");
            File.WriteAllLines(path, new[] { "package", "version:V1.2", "vid:0483", "pid:" + pid, "appid:" + appid, "test", "chips:" + chips.Length }
                .Concat(chips)
                .Concat(new[] { string.Join("=", images.Select(image => BitConverter.ToString(image).Replace("-", ""))) }));
            return path;
        }

        /// <summary>
        /// Clicks Load and answers the file dialog with the path, as a user would.
        /// </summary>
        internal void Load(string path)
        {
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Please select dfu file");
                if (dialog == null)
                    return;
                answer.Stop();
                Find<ComboBox>(dialog).First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Find<Button>(dialog).First(b => b.Text.Replace("&", "") == "Open").PerformClick();
            };
            answer.Start();
            Get<Button>("dmButton1").PerformClick();
            answer.Dispose();
        }

        static System.Collections.Generic.IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T)
                    yield return (T)c;
                foreach (T inner in Find<T>(c))
                    yield return inner;
            }
        }

        internal Button Update { get { return Get<Button>("btn_upfw"); } }
    }

    /// <summary>
    /// Load reads a package through the real file dialog and looks for the device.
    /// </summary>
    [TestFixture]
    public class LoadTests : DeviceFixture
    {
        [Test]
        public void DeviceInUpdateModeEnablesUpdateAtOnce()
        {
            Environment.SetEnvironmentVariable("USBHID_DEVICE", "0483:5750:5740");
            string path = Package("5750", "5740", new[] { "touch:02/0000" }, new byte[4]);
            Load(path);
            Assert.AreEqual(path, Get<TextBox>("txt_File").Text);
            Assert.AreEqual("V1.2", Get<Label>("lbl_fw").Text);
            Assert.AreEqual("0483", Get<Label>("lbl_vid2").Text);
            Assert.AreEqual("5750/5740", Get<Label>("lbl_pid2").Text);
            Assert.IsTrue(Update.Enabled);
        }

        [Test]
        public void DeviceInAppModeUnderTheAppIdIsSwitchedThenEnablesUpdate()
        {
            Environment.SetEnvironmentVariable("USBHID_DEVICE", "0483:5752:5742:app");
            Load(Package("5752", "5742", new[] { "touch:02/0000" }, new byte[4]));
            Assert.IsFalse(new UsbHidDevice(0x0483, 0x5742).Connect(), "the switch frame puts the device in update mode");
            Assert.IsTrue(Pump(() => Update.Enabled, 5000));
        }

        [Test]
        public void NoDeviceShowsThePackageAndLeavesUpdateDisabled()
        {
            Load(Package("5753", "5743", new[] { "touch:02/0000" }, new byte[4]));
            Assert.AreEqual("5753/5743", Get<Label>("lbl_pid2").Text);
            Assert.IsFalse(Pump(() => Update.Enabled, 1500));
        }
    }
}
