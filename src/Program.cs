using System;
using System.Windows.Forms;

namespace UpdataFw2
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded COM apartment for dialogs and clipboard.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new HIDMainFrom());
        }
    }
}
