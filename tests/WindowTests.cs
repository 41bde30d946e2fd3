using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

namespace UpdataFw2.Tests
{
    /// <summary>
    /// The main window as Program starts it, shown, with the means to reach its controls.
    /// </summary>
    [RequiresSTA]
    public abstract class FormFixture
    {
        internal HIDMainFrom form;

        [SetUp]
        public void Open()
        {
            form = new HIDMainFrom();
            form.Show();
            // Handles the messages Show queued, so the window is laid out before a test reads it.
            Application.DoEvents();
        }

        [TearDown]
        public void Close()
        {
            // Also runs after a test has closed the form, since Dispose may be called again.
            form.Dispose();
        }

        internal T Get<T>(string name)
        {
            // A renamed control makes GetField return null, so this throws NullReferenceException.
            return (T)typeof(HIDMainFrom).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Runs the form's messages until the condition holds or the time runs out.
        /// </summary>
        internal static bool Pump(Func<bool> done, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // Checks once more, so a condition met during the last pump still counts; a timeout
            // gives false rather than throwing.
            return done();
        }
    }

    /// <summary>
    /// The main window opens, drags and minimises or closes.
    /// </summary>
    [TestFixture]
    public class WindowTests : FormFixture
    {
        void Mouse(string handler, int dx, int dy)
        {
            // The event arguments are always at (10,10), so any travel the form sees comes from
            // moving the real cursor here.
            Cursor.Position = new Point(Cursor.Position.X + dx, Cursor.Position.Y + dy);
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });
        }

        [Test]
        public void StartShowsTheBorderlessWindowWithUpdateGreyedOut()
        {
            Assert.AreEqual(FormBorderStyle.None, form.FormBorderStyle);
            Assert.IsTrue(form.Visible);
            Assert.AreEqual("MultiChip Updater", Get<Label>("label2").Text);
            Assert.AreEqual("Firmware", Get<GroupBox>("groupBox1").Text);
            Assert.IsTrue(Get<TextBox>("txt_File").Visible);
            Assert.AreEqual("Load", Get<Button>("dmButton1").Text);
            Assert.IsFalse(Get<Button>("btn_upfw").Enabled);
            Assert.IsTrue(Get<Control>("dmProgressBar1").Visible);
        }

        [Test]
        public void DragMovesTheWindowByTheMouseTravelUntilReleased()
        {
            Cursor.Position = new Point(form.Left + 100, form.Top + 15);
            Point start = form.Location;
            Mouse("OnMouseDown", 0, 0);
            Mouse("OnMouseMove", 30, 20);
            Mouse("OnMouseMove", -5, 10);
            // The two moves add up to 30-5=25 across and 20+10=30 down.
            Assert.AreEqual(new Point(start.X + 25, start.Y + 30), form.Location);
            Mouse("OnMouseUp", 0, 0);
            // After release, a further move must leave the window where it was.
            Mouse("OnMouseMove", 40, 40);
            Assert.AreEqual(new Point(start.X + 25, start.Y + 30), form.Location);
        }

        [Test]
        public void SmallButtonsMinimiseAndClose()
        {
            Get<Button>("btnCMin").PerformClick();
            Assert.IsTrue(Pump(() => form.WindowState == FormWindowState.Minimized, 3000));
            Get<Button>("btnClose").PerformClick();
            // Closing a window opened with Show disposes it.
            Assert.IsTrue(form.IsDisposed);
        }
    }
}
