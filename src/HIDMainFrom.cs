/*
 * Loads a multi-chip firmware file and writes each chip's image to a USB HID device through
 * feature reports, from a borderless WinForms window. btn_upFile_Click parses the file into
 * per-chip hex images, checksums and chip numbers, then opens the device by vendor and product id.
 * If needed it sends a mode command and lets timer1 reconnect until the Update button can be
 * enabled. btn_upfw_Click starts UpdateProcess on a background thread, which sends a header per
 * chip, then 1024-byte chunks each followed by a check request, and acts on status byte 2 of every
 * reply. Fields such as uhid, the parsed arrays and the counters are shared between the UI
 * handlers and that thread, and every control change from the thread goes through Invoke with the
 * small delegates below.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using UsbHid;

namespace UpdataFw2
{
    public class HIDMainFrom : Form
    {
        /// <summary>
        /// Last screen position of the mouse while the window is being dragged; both coordinates go
        /// back to 0 when the left button is released.
        /// </summary>
        private int currentXPosition;
        private int currentYPosition;
        private string[] versionLine;
        /// <summary>
        /// One hex string per chip, made by joining every line after the chip table and splitting
        /// on '='; its length drives the chip loop in UpdateProcess.
        /// </summary>
        private string[] chipImages;
        /// <summary>
        /// Per-chip value parsed as hex from the text after '/' in that chip's table line; its low
        /// two bytes go into bytes 13 and 14 of the final request for the chip.
        /// </summary>
        private int[] cksums;
        private string txtvid;
        private string txtpid; private string txtappid;
        /// <summary>
        /// Per-chip number parsed as hex from the table line; the status report id is 0x60 plus
        /// this value and the data report id is 0x70 plus it, so chip number 2 uses 0x62 and 0x72.
        /// </summary>
        private int[] icnum;
        /// <summary>
        /// True only between a left-button press and release on the form, which lets MouseMove drag
        /// the borderless window.
        /// </summary>
        private bool beginmove = false;
        FileStream hidDevice;
        private GroupBox groupBox1;
        private Label lbl_pid2;
        private Label label4;
        private Label lbl_fw;
        private DMSkin.MetroDMButton btn_upfw_2;
        private Label label7;
        private Label lbl_vid2;
        private Label label8;
        private TextBox txt_File;
        private Label label9;
        private DMSkin.Controls.DMButtonClose btnClose;
        private DMSkin.Controls.DMButtonMin btnCMin;
        private Label label12;
        private Label label1;
        private Label lbl_done;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private Label label2;
        private Label label3;
        private DMSkin.MetroDMButton btn_upFile;
        private DMSkin.Controls.DMButton dmButton1;
        private DMSkin.Metro.Controls.MetroProgressBar processBar1;
        private DMSkin.Controls.DMProgressBar dmProgressBar1;
        private DMSkin.Controls.DMButton btn_upfw;
        /// <summary>
        /// Current device handle; it is replaced with a new instance on file load, on every timer1
        /// tick and on every null-reply retry after a header.
        /// </summary>
        UsbHidDevice uhid=null;
       string file = "";
        /// <summary>
        /// 63-byte command buffer sent to report id 0x60, both to switch the device mode on load
        /// and after the last chip finishes.
        /// </summary>
        byte[] query = new byte[63];
        /// <summary>
        /// Counts status 0x01 replies after a header; reset only on each Update click, and reaching
        /// 2 ends the run with an error dialog and a restart.
        /// </summary>
        int busyReads = 0;
        /// <summary>
        /// One-based count of chips begun in this run, shown as "n/total" in label12.
        /// </summary>
        int chipsStarted = 0;
        /// <summary>
        /// Retry counter for header null replies, busy polls during a chunk check and related
        /// waits; reset at each chip and each chunk.
        /// </summary>
        int pollCount = 0;
        /// <summary>
        /// Counts 0x03 (failure) replies from header and chunk checks; reaching 3 shows the failure
        /// label and ends the thread.
        /// </summary>
        int failSum = 0;
        /// <summary>
        /// Counts status 0x01 replies while waiting for the last chip to finish; 10 of them end the
        /// thread.
        /// </summary>
        int finishBusyCount = 0;
        /// <summary>
        /// Set when a chunk check returns 0x03; keeps the resend loop running until it is cleared
        /// by a 0x02, a 0x01 or the third failure.
        /// </summary>
        bool resending = false;
        /// <summary>
        /// Gets a chip's chunk strings added each time a status read is attempted; cleared at each
        /// chip start and when a run finishes or fails.
        /// </summary>
        List<string> byteList = new List<string>();
        /// <summary>
        /// Counts null replies to chunk checks over the whole run, reset only when UpdateProcess
        /// starts or the count reaches 100.
        /// </summary>
        int nullReplies = 0;
        private IContainer components = null;

        /// <summary>
        /// Delegate types used with Invoke so the worker thread can change controls on the UI
        /// thread.
        /// </summary>
        private delegate void BTNUPDATE(int num);
        private delegate void SHOWCHIP(string str, bool bol);
        private delegate void PROCESSBAR(int max, int value);
        private delegate void ProcessDelegate();
        private delegate void SHOWMSG(string msg);
        private delegate void SHOWPOLLS();

        /// <summary>
        /// Builds the controls and event wiring in InitializeComponent; nothing else runs until a
        /// file is loaded.
        /// </summary>
        public HIDMainFrom()
        {
            InitializeComponent();
        }

        private void timer2_Tick(object sender, EventArgs e)
        {

        }
        private void HIDMainFrom_Load(object sender, EventArgs e)
        {

        }
        #region USB接口方法
        /// <summary>
        /// Subscribed on every device instance this form creates; the body does nothing, so all
        /// replies are taken from GetFeatureReport calls.
        /// </summary>
        private void DeviceDataReceived(byte[] data)
        {
             
        }
        private void DeviceOnConnected()
        {
            
        }
        private void DeviceOnDisConnected()
        {
           
        }
        #endregion

        /// <summary>
        /// The form has no border, so dragging is done by hand: a left press records the mouse's
        /// screen position as the starting point.
        /// </summary>
        private void HIDMainFrom_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                beginmove = true;
                this.currentXPosition = MousePosition.X;
                this.currentYPosition = MousePosition.Y;
            }
        }

        private void HIDMainFrom_MouseMove(object sender, MouseEventArgs e)
        {
            if (beginmove)
            {
                // Moves the window by the mouse delta since the last event; a move from screen x
                // 500 to 510 adds 10 to Left.
                this.Left += MousePosition.X - currentXPosition;//根据鼠标X坐标确定窗体的左边坐标x
                this.Top += MousePosition.Y - currentYPosition;//根据鼠标的Y坐标确定窗体的左边坐标Y
                // Storing the new position makes the next move relative to this one, not to the
                // press.
                currentXPosition = MousePosition.X;
                currentYPosition = MousePosition.Y;
            }
        }

        private void HIDMainFrom_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Clearing the flag on release stops MouseMove from dragging the window.
                currentXPosition = 0;
                currentYPosition = 0;
                beginmove = false;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnCMin_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void btn_upFile_Click(object sender, EventArgs e)
        {
            // Clearing uhid makes the check below always create a fresh device object for the
            // newly chosen file.
            uhid = null;
            OpenFileDialog ofd = new OpenFileDialog();
            // Several files can be picked, but only FileName, the first one, is read; cancelling
            // leaves all earlier state as it was.
            ofd.Multiselect = true;
            ofd.Filter = "dfu file|*.dfu|all file|*.*";
            ofd.Title = "Please select dfu file";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                file = ofd.FileName;
            }
            else
            { return; }
            this.txt_File.Text = ofd.FileName;
            string[] lines = File.ReadAllLines(file, Encoding.Default);
            string imageText = "";
            int chipCount = Convert.ToInt16(lines[6].Split(':')[1]);
            for (int i = 7 + chipCount; i < lines.Length; i++)
            {
                // Lines are joined without separators, so line breaks vanish and only '='
                // separates one chip's image from the next.
                imageText += lines[i];
            }
            this.lbl_fw.Text = "";
            versionLine = lines[1].Split(':');
            this.lbl_fw.Text = versionLine[1];
            cksums = new int[chipCount];
            icnum = new int[chipCount];
            for (int i = 0; i < chipCount; i++)
            {
                // A table line ending in ":03/1A2B" gives checksum 0x1A2B here and chip number 3
                // in the next loop; both parts are parsed as hex.
                cksums[i] = Convert.ToInt32(lines[i + 7].Split('/')[1], 16);
            }
            for (int i = 0; i < chipCount; i++)
            {
                string str = lines[i + 7].Split(':')[1];
                icnum[i] = Convert.ToInt32(str.Split('/')[0], 16);
            }
            this.txtvid = lines[2].Split(':')[1];
            this.txtpid = lines[3].Split(':')[1];
            this.txtappid = lines[4].Split(':')[1];
            // The number of '=' separated parts, not the chip count, decides how many chips
            // UpdateProcess sends, and icnum and cksums are indexed by the same position.
            chipImages = imageText.Split('=');
            lbl_vid2.Text = txtvid;
            lbl_pid2.Text = txtpid + "/" + txtappid;
            // Convert.ToInt32 with base 16 throws FormatException on non-hex text, which would end
            // this handler before any device is opened.
            int vp = Convert.ToInt32(txtvid, 16);
            int pp = Convert.ToInt32(txtpid, 16);
            int app = Convert.ToInt32(txtappid, 16);
            // Update stays disabled until a device in the right mode is found, either below or
            // later by timer1.
            btn_upfw.Enabled = false;
            if (uhid == null)
            {  //Vid Pid
                // Connect is called once here and again in the if below; only the second call's
                // result decides the branch.
                uhid = new UsbHidDevice(vp,pp);
                uhid.DataReceived += DeviceDataReceived;
                uhid.OnConnected += DeviceOnConnected;
                uhid.OnDisConnected += DeviceOnDisConnected;
                uhid.Connect();
            }
            // With the device found under vid and pid, feature report 0x60 is read and retried
            // every 50 ms until a non-null report comes back.
            if (uhid.Connect())
            {  //升级模式               
                try
                {
                    byte[] modeReport = uhid.GetFeatureReport(0x60);
                    Thread.Sleep(5);
                    if (modeReport == null)
                    {
                        while (modeReport == null)
                        {
                            modeReport = uhid.GetFeatureReport(0x60);
                            Thread.Sleep(50);
                        }
                    }
                    // Byte 5 of the mode report picks the path: 0x00 enables Update at once, 0x01
                    // sends the mode command and hands over to timer1; any other value enables
                    // nothing.
                    if (modeReport[5] == 0x00)
                    {
                        btn_upfw.Enabled = true;
                    }
                    if (modeReport[5] == 0x01)
                    {
                        //App模式 发送升级指令
                        query[0] = 0x01;//app report ID
                        // Command layout shared by all 63-byte frames here: bytes 1 to 4 fixed,
                        // bytes 5 to 15 zero, bytes 16 to 61 set to 0x0A, byte 62 the checksum.
                        query[1] = 0x0f;
                        query[2] = 0x40;
                        query[3] = 0x00;
                        query[4] = 0x00;
                        query[62] = 0;
                        for (int i = 5; i < 62; i++)
                        {
                            if (i < 16)
                                query[i] = 0x00;
                            else
                                query[i] = 0x0A;
                        }

                        //计算checksum
                        for (int i = 0; i < query.Length - 1; i++)
                        {
                            // Byte addition wraps modulo 256 over bytes 0 to 61, then 0x60 is
                            // added: 0x01+0x0F+0x40 plus 46 bytes of 0x0A is 540, which wraps to
                            // 0x1C, giving 0x7C.
                            query[62] += query[i];
                        }
                        query[62] += 0x60;
                        //发送升级指令
                        uhid.SendFeatureReport(0x60, query);
                        // After the one-second pause timer1 keeps trying to reconnect under vid
                        // and pid until Connect succeeds.
                        Thread.Sleep(1000);
                        timer1.Enabled = true;
                    }
                }
                catch (Exception ep)
                {
                    // Any exception from the reports is shown as full text, and the Update button
                    // stays disabled.
                    MessageBox.Show(ep.ToString());
                }

            }
            else
            {
                uhid = new UsbHidDevice(vp,app);
                uhid.DataReceived += DeviceDataReceived;
                uhid.OnConnected += DeviceOnConnected;
                uhid.OnDisConnected += DeviceOnDisConnected;
                uhid.Connect();
                if (uhid.Connect())
                {  //升级模式               
                    byte[] modeReport = uhid.GetFeatureReport(0x60);
                    Thread.Sleep(5);
                    if (modeReport == null)
                    {
                        while (modeReport == null)
                        {
                            modeReport = uhid.GetFeatureReport(0x60);
                            Thread.Sleep(50);
                        }

                    }
                    if (modeReport[5] == 0x00)
                    {
                        btn_upfw.Enabled = true;
                    }
                    if (modeReport[5] == 0x01)
                    {
                        //App模式 发送升级指令
                        query[0] = 0x01;//app report ID
                        query[1] = 0x0f;
                        query[2] = 0x40;
                        query[3] = 0x00;
                        query[4] = 0x00;
                        query[62] = 0;
                        for (int i = 5; i < 62; i++)
                        {
                            if (i < 16)
                                query[i] = 0x00;
                            else
                                query[i] = 0x0A;
                        }

                        //计算checksum
                        for (int i = 0; i < query.Length - 1; i++)
                        {
                            query[62] += query[i];
                        }
                        query[62] += 0x60;
                        //发送升级指令
                        uhid.SendFeatureReport(0x60, query);
                        Thread.Sleep(1000);
                        timer1.Enabled = true;
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Wired to timer1 Tick; each tick makes a new device object for vid and pid and, once
        /// Connect returns true, enables Update and stops the timer.
        /// </summary>
        private void timer1_Tick_1(object sender, EventArgs e)
        {
            uhid = null;
            int vp = Convert.ToInt32(txtvid, 16);
            int pp = Convert.ToInt32(txtpid, 16);
            if (uhid == null)
            {  //Vid Pid
                uhid = new UsbHidDevice(vp, pp);
                uhid.DataReceived += DeviceDataReceived;
                uhid.OnConnected += DeviceOnConnected;
                uhid.OnDisConnected += DeviceOnDisConnected;
                uhid.Connect();
            }
            if (uhid.Connect())
            {
                btn_upfw.Enabled = true;
                timer1.Enabled = false;
            }
        }

        /// <summary>
        /// Reads report 96, which is 0x60, discards the result and hides the failure label.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            uhid.GetFeatureReport(96);
            label1.Visible = false;
        }

        private void btn_upfw_Click(object sender, EventArgs e)
        {
            // Counters are reset per click, but nullReplies and byteList are reset by
            // UpdateProcess itself, and failSum only on failure or resend success.
            chipsStarted = 0;
            busyReads = 0;
            finishBusyCount = 0;
            label1.Visible = false;
            lbl_done.Visible = false;
            // Called on the UI thread, so Invoke runs UpdateFwBool at once and the button is
            // disabled before the worker starts.
            this.Invoke(new BTNUPDATE(UpdateFwBool), 0);
            Thread thr = new Thread(new ParameterizedThreadStart(UpdateProcess));
            // A background thread does not keep the process alive once the form closes.
            thr.IsBackground = true;
            thr.Start();
        }
        //loop
        private void UpdateProcess(object obj)
        {
            // Runs on the worker thread: for each chip it sends a header on the status report id,
            // waits for a 0x02 reply, then sends each chunk on the data id followed by a check
            // request, and after the last chunk a finish request with the chip checksum; replies
            // are judged by byte 2 (0x01, 0x02, 0x03).
            nullReplies=0;
            byteList.Clear();
            // Shows label4, which then holds the percent text.
            this.Invoke(new BTNUPDATE(UpdateFwBool), 3);
            int vp =Convert.ToInt32(txtvid, 16);
            int pp = Convert.ToInt32(txtpid, 16);
            // header and request are 63-byte frames on the status id; chunkFrame is 1087 bytes, a
            // 63-byte frame followed by 1024 data bytes, sent on the data id.
            byte[] header = new byte[63];
            byte[] request = new byte[63];
            byte[] chunkFrame = new byte[1087]; int cks = 0;
            byte[] chunkData = null;
            byte[] reply = new byte[1088];
            //第几个HT文件
            Thread.Sleep(50);
            for (int chip = 0; chip < chipImages.Length; chip++)
            {
                pollCount = 0;
                byteList.Clear();
                chipsStarted++;
                string chipText = chipsStarted.ToString() + "/" + chipImages.Length;
                // Chip number 1 gives status id 0x61; the same id is used for the header, every
                // check request and every status read of this chip.
                byte statusId = (byte)(0x60 + icnum[chip]);
                //第一步
                header[0] = 0x02;//app report ID
                header[1] = 0x0f;
                header[2] = 0x40;
                header[3] = 0x00;
                header[4] = 0x00;
                header[62] = 0;
                for (int i = 5; i < 62; i++)
                {
                    if (i < 16)
                    {
                        header[i] = 0x00;
                    }
                    else
                        header[i] = 0x0A;
                }
                // 2048 hex characters make 1024 bytes per chunk; a 5000-character image gives 3
                // chunks of 2048, 2048 and 904 characters, so bytes 11 and 12 become 3 and 0.
                string[] chunks = SplitString(chipImages[chip], 2048);
                header[11] = (byte)(chunks.Length & 0xff);
                header[12] = (byte)((chunks.Length >> 8) & 0xff);
                for (int i = 0; i < header.Length - 1; i++)
                {
                    // header[62] is a byte, so the sum of bytes 0 to 61 wraps modulo 256, and
                    // statusId is then added the same way.
                    header[62] += header[i];
                    if (header[62] > 255)
                        header[62] -= 255;
                }
                header[62] += statusId;
                if (header[62] > 255)
                    header[62] -= 255;

            // Target of the goto in the 0x03 branch below, which sends this same header again.
            SendHeader: uhid.SendFeatureReport(statusId, header);
                Thread.Sleep(10);
                //第二步
                //读取USB 判断第一次状态
                try
                {
                    if (uhid != null)
                    { 
                    // An exception from this read re-enables Update, shows an error and ends the
                    // thread.
                    reply = uhid.GetFeatureReport(statusId);
                    Thread.Sleep(10);
                    byteList.AddRange(chunks);
                    }
                }
                catch
                {
                    this.Invoke(new BTNUPDATE(UpdateFwBool), 1);
                    MessageBox.Show("Update error", "Tips", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (reply == null)
                {
                    // Each retry makes a new device object; pollCount starts at 1 and is raised
                    // again per retry, so the limit of 100 is hit on the 99th retry.
                    pollCount++;
                    while (reply == null)
                    {
                        pollCount++;
                        uhid = new UsbHidDevice(vp,pp);
                        uhid.DataReceived += DeviceDataReceived;
                        uhid.OnConnected += DeviceOnConnected;
                        uhid.OnDisConnected += DeviceOnDisConnected;
                        uhid.Connect();
                        Thread.Sleep(10);
                        reply = uhid.GetFeatureReport(statusId);
                        Thread.Sleep(10);
                        byteList.AddRange(chunks);
                        if (pollCount == 100)
                        {
                            // Both branches exit the application and start the executable again,
                            // so the dialog result does not change the outcome.
                            if (DialogResult.Yes == MessageBox.Show("Update error", "Tips", MessageBoxButtons.OK, MessageBoxIcon.Error))
                            {

                                pollCount = 0;
                                Application.Exit();
                                System.Diagnostics.Process.Start(Assembly.GetExecutingAssembly().Location);

                            }
                            else
                            {
                                pollCount = 0;
                                Application.Exit();
                                System.Diagnostics.Process.Start(Assembly.GetExecutingAssembly().Location);

                            }
                            return;

                        }
                    }
                }
                // Loops on the reply to the header until it is accepted and all chunks are sent,
                // it fails, or an unknown status skips the chip.
                while (true)
                {
                    // Only a 0x02 status whose byte 0 echoes the status id starts sending; a 0x02
                    // with another byte 0 falls through to the final else and skips the chip.
                    if (reply[0] == statusId && reply[2] == 0x02)
                    {
                        for (int chunk = 0; chunk < chunks.Length; chunk++)
                        {
                            pollCount = 0;
                            cks = 0;
                            // A new array per chunk keeps byte 62 at zero before the checksum loop
                            // below reads it.
                            chunkFrame = new byte[1087];
                            chunkFrame[0] = 0x03;//app report ID
                            chunkFrame[1] = 0x0f;
                            chunkFrame[2] = 0x40;
                            chunkFrame[3] = 0x04;
                            chunkFrame[4] = 0x00;
                            //包序号
                            for (int i = 5; i < 62; i++)
                            {
                                if (i < 16)
                                {
                                    chunkFrame[i] = 0x00;
                                }
                                else
                                    chunkFrame[i] = 0x0A;
                            }

                            //包序号2个字节为9，10
                            chunkFrame[9] = (byte)(chunk & 0xff);
                            chunkFrame[10] = (byte)((chunk >> 8) & 0xff);
                            chunkFrame[11] = (byte)(chunks.Length & 0xff);
                            chunkFrame[12] = (byte)((chunks.Length >> 8) & 0xff);
                            //数据总长度
                            chunkData = CopyToBig(chunkData, StrToHexByte(chunks[chunk]));
                            for (int i = 0; i < 1024; i++)
                            {
                                chunkFrame[i + 63] = chunkData[i];
                            }

                            //计算checksum
                            for (int i = 0; i < chunkFrame.Length; i++)
                            {
                                // Unlike the 63-byte frames, this sum subtracts 255 when it passes
                                // 255, so 250 plus 10 gives 5, not 4.
                                cks += chunkFrame[i];
                                if (cks > 255)
                                {
                                    cks = cks - 255;
                                }

                            }
                            int dataId = 0x70 + icnum[chip];
                            // The cast keeps the low byte: a sum of 0xA0 with data id 0x71 gives
                            // 0x111, stored as 0x11.
                            chunkFrame[62] = (byte)(cks + dataId);
                            //发送数据   
                            uhid.SendFeatureReport((byte)dataId, chunkFrame);
                            //校验数据
                            request[0] = 0x04;
                            request[1] = 0x0f;
                            request[2] = 0x40;
                            request[3] = 0x00;
                            request[4] = 0x00;
                            request[62] = 0;
                            for (int i = 5; i < 62; i++)
                            {
                                if (i < 16)
                                {
                                    request[i] = 0x00;
                                }
                                else
                                    request[i] = 0x0A;
                            }
                            //包序号
                            request[9] = (byte)(chunk & 0xff);
                            request[10] = (byte)((chunk >> 8) & 0xff);
                            request[11] = (byte)(chunks.Length & 0xff);
                            request[12] = (byte)((chunks.Length >> 8) & 0xff);
                            for (int i = 0; i < request.Length - 1; i++)
                            {
                                request[62] += request[i];
                                if (request[62] > 255)
                                    request[62] -= 255;
                            }
                            request[62] += statusId;
                            if (request[62] > 255)
                                request[62] -= 255;
                            uhid.SendFeatureReport(statusId, request);
                            // 30 ms is left for the device before its status is read.
                            Thread.Sleep(30);

                            reply = uhid.GetFeatureReport(statusId);
                            if (reply == null)
                            {
                                while (reply == null)
                                {
                                    // This count is not reset per chunk, so 100 null replies
                                    // spread over the whole run end it with a restart.
                                    nullReplies++;
                                    reply = uhid.GetFeatureReport(statusId);
                                    Thread.Sleep(10);
                                    byteList.AddRange(chunks);
                                    if (nullReplies == 100)
                                    {
                                        this.Invoke(new BTNUPDATE(UpdateFwBool), 1);
                                        if (DialogResult.Yes == MessageBox.Show("Update error", "Tips", MessageBoxButtons.OK, MessageBoxIcon.Error))
                                        {
                                            nullReplies = 0;
                                            Application.Exit();
                                            System.Diagnostics.Process.Start(Assembly.GetExecutingAssembly().Location);

                                        }
                                        else
                                        {
                                            nullReplies = 0;
                                            Application.Exit();
                                            System.Diagnostics.Process.Start(Assembly.GetExecutingAssembly().Location);

                                        }
                                        return;

                                    }
                                }
                            }

                        // Also reached by goto from the resend loop once a resent chunk is
                        // accepted.
                        HandleReply: try
                            {
                                while (true)
                                {
                                    //HID升级模式
                                    if (reply[0] == statusId && reply[2] == 0x02)
                                    {

                                        pollCount = 0;
                                        // Integer percent of chunks sent: with chunk at 50 of 101
                                        // chunks, percent is 50.
                                        int percent = (chunk + 1) * 100 / chunks.Length;
                                        // The bar always gets 100 and the integer percent of
                                        // chunks done.
                                        this.Invoke(new PROCESSBAR(ProcessBar), 100, percent);
                                        this.Invoke(new SHOWMSG(LabelMsg), percent.ToString());
                                        this.Invoke(new SHOWCHIP(LabelChip), chipText, true);
                                        // After the last chunk of a chip, request 0x05 carries the
                                        // chunk values and the chip's checksum from the file table
                                        // in bytes 13 and 14.
                                        if (chunk == (chunks.Length - 1))
                                        {
                                            //发送升级升触发指令                 
                                            request[0] = 0x05;
                                            request[1] = 0x0f;
                                            request[2] = 0x40;
                                            request[3] = 0x00;
                                            request[4] = 0x00;
                                            request[62] = 0;
                                            for (int i = 5; i < 62; i++)
                                            {
                                                if (i < 16)
                                                {
                                                    request[i] = 0x00;
                                                }
                                                else
                                                    request[i] = 0x0A;
                                            }
                                            //包序号
                                            request[9] = (byte)(chunk & 0xff);
                                            request[10] = (byte)((chunk >> 8) & 0xff);
                                            request[11] = (byte)(chunks.Length & 0xff);
                                            request[12] = (byte)((chunks.Length >> 8) & 0xff);
                                            //文件CRC            
                                            request[13] = (byte)(cksums[chip] & 0xff);
                                            request[14] = (byte)((cksums[chip] >> 8) & 0xff);
                                            for (int i = 0; i < request.Length - 1; i++)
                                            {
                                                request[62] += request[i];
                                                if (request[62] > 255)
                                                    request[62] -= 255;
                                            }
                                            request[62] += statusId;
                                            if (request[62] > 255)
                                                request[62] -= 255;
                                            uhid.SendFeatureReport(statusId, request);
                                            Thread.Sleep(30);
                                            //传输成功
                                            while (true)
                                            {
                                                // A null reply here throws when indexed, which the
                                                // catch below turns into an error dialog and a
                                                // restart.
                                                byte[] finishReply = uhid.GetFeatureReport(statusId);
                                                // For every chip but the last, all three status
                                                // tests are false, so the loop breaks and the next
                                                // chip starts; only the last chip's status is
                                                // judged.
                                                if (finishReply[2] == 0x02 && chip == (chipImages.Length - 1))
                                                {
                                                    finishBusyCount = 0;
                                                    //发送App模式触发
                       
                                                    query[0] = 0x01;//app report ID
                                                    query[1] = 0x0f;
                                                    query[2] = 0x40;
                                                    query[3] = 0x00;
                                                    // Byte 4 is 0x01 here instead of 0x00 on load, which
                                                    // makes the checksum 0x7D.
                                                    query[4] = 0x01;
                                                    query[62] = 0;
                                                    for (int i = 5; i < 62; i++)
                                                    {
                                                        if (i < 16)
                                                            query[i] = 0x00;
                                                        else
                                                            query[i] = 0x0A;
                                                    }
                                                  
                                                    //计算checksum
                                                    for (int i = 0; i < query.Length - 1; i++)
                                                    {
                                                        query[62] += query[i];
                                                    }
                                                    query[62] += 0x60;
                                                    uhid.SendFeatureReport(0x60, query);
                                                    pollCount = 0;
                                                    byteList.Clear();
                                                    //升级成功，请断电或触发触摸
                                                    lbl_done.Invoke(new ProcessDelegate(LabelShow));
                                                    this.Invoke(new BTNUPDATE(UpdateFwBool), 0);
                                                    if (DialogResult.Yes == MessageBox.Show("Update complete", "Tips", MessageBoxButtons.OK, MessageBoxIcon.Information))
                                                    {

                                                        Application.Exit();
                                                        System.Diagnostics.Process.Start(Assembly.GetExecutingAssembly().Location);
                                                    }
                                                    else
                                                    {

                                                        Application.Exit();
                                                        System.Diagnostics.Process.Start(Assembly.GetExecutingAssembly().Location);
                                                    }
                                                    break;
                                                }
                                                else if (finishReply[2] == 0x01 && chip == (chipImages.Length - 1))
                                                {
                                                    // Ten busy replies in a row end the thread without
                                                    // changing the button or the labels.
                                                    finishBusyCount++;

                                                    if (finishBusyCount == 10)
                                                        return;

                                                    Thread.Sleep(30);
                                                }
                                                else if (finishReply[2] == 0x03 && chip == (chipImages.Length - 1))
                                                {
                                                    byteList.Clear();
                                                    this.Invoke(new ProcessDelegate(LabelFail));
                                                    Thread.Sleep(100);
                                                    failSum = 0;
                                                    this.Invoke(new BTNUPDATE(UpdateFwBool), 1);
                                                    return;
                                                }
                                                else
                                                    break;
                                            }
                                        }
                                        // Leaves the reply loop so the chunk loop moves to the
                                        // next chunk, or ends after the last one.
                                        break;
                                    }
                                    else if (reply[2] == 0x03)
                                    {
                                        //失败      StatusError = 0x03,                              
                                        failSum++;
                                        // The resend loop below runs next for this chunk.
                                        resending = true;
                                        break;
                                    }
                                    else
                                    {
                                        // Any other status, including 0x01, is polled every 10 ms
                                        // until byte 2 is no longer 0x01, then the loop tests the
                                        // new reply again; pollCount reaching 1000 ends the thread
                                        // silently.
                                        pollCount++;
                                        // label3 is hidden in the designer settings, so this count
                                        // is not on screen.
                                        this.Invoke(new SHOWPOLLS(LabelPolls));
                                        reply = uhid.GetFeatureReport(statusId);
                                        Thread.Sleep(10);
                                        while (reply[2] == 0x01)
                                        {
                                            pollCount++;
                                            this.Invoke(new SHOWPOLLS(LabelPolls));
                                            Thread.Sleep(10);
                                            reply = uhid.GetFeatureReport(statusId);
                                            if (pollCount == 1000)
                                                return;
                                        }
                                        if (pollCount == 1000)
                                            return;
                                    }
                                }
                            }
                            catch
                            {
                                // Any exception while judging replies, such as indexing a null
                                // reply, ends in an error dialog and a restart.
                                if (DialogResult.Yes == MessageBox.Show("Update error", "Tips", MessageBoxButtons.OK, MessageBoxIcon.Error))
                                {
                                    Application.Exit();
                                    System.Diagnostics.Process.Start(Assembly.GetExecutingAssembly().Location);
                                }
                                else
                                {
                                    Application.Exit();
                                    System.Diagnostics.Process.Start(Assembly.GetExecutingAssembly().Location);
                                }
                                return;
                            }
                            // Resend loop of the rejected chunk. A 0x02 reply goes back to HandleReply,
                            // which moves on or finishes the chip; a 0x01 reply or three failures in
                            // total end it.
                            while (resending)
                            {
                                // The frame is rebuilt from chunkData kept from the first send, so
                                // the same bytes and checksum go out again.
                                chunkFrame = new byte[1087];
                                chunkFrame[0] = 0x03;//app report ID
                                chunkFrame[1] = 0x0f;
                                chunkFrame[2] = 0x40;
                                chunkFrame[3] = 0x04;
                                chunkFrame[4] = 0x00;
                                chunkFrame[62] = 0;
                                //包序号
                                for (int i = 5; i < 62; i++)
                                {
                                    if (i < 16)
                                    {
                                        chunkFrame[i] = 0x00;
                                    }
                                    else
                                        chunkFrame[i] = 0x0A;
                                }
                                //包序号2个字节为9，10
                                chunkFrame[9] = (byte)(chunk & 0xff);
                                chunkFrame[10] = (byte)((chunk >> 8) & 0xff);
                                chunkFrame[11] = (byte)(chunks.Length & 0xff);
                                chunkFrame[12] = (byte)((chunks.Length >> 8) & 0xff);
                                //数据总长度
                                for (int i = 0; i < 1024; i++)
                                {
                                    chunkFrame[i + 63] = chunkData[i];
                                }
                                //计算checksum
                                cks = 0;
                                for (int i = 0; i < chunkFrame.Length; i++)
                                {
                                    cks += chunkFrame[i];
                                    if (cks > 255)
                                    {
                                        cks = cks - 255;
                                    }
                                }
                                dataId = 0x70 + icnum[chip];
                                chunkFrame[62] = (byte)(cks + dataId);
                                uhid.SendFeatureReport((byte)dataId, chunkFrame);
                                //校验数据
                                request[0] = 0x04;
                                request[1] = 0x0f;
                                request[2] = 0x40;
                                request[3] = 0x00;
                                request[4] = 0x00;
                                request[62] = 0;
                                for (int i = 5; i < 62; i++)
                                {
                                    if (i < 16)
                                    {
                                        request[i] = 0x00;
                                    }
                                    else
                                        request[i] = 0x0A;
                                }
                                //包序号
                                request[9] = (byte)(chunk & 0xff);
                                request[10] = (byte)((chunk >> 8) & 0xff);
                                request[11] = (byte)(chunks.Length & 0xff);
                                request[12] = (byte)((chunks.Length >> 8) & 0xff);
                                for (int i = 0; i < request.Length - 1; i++)
                                {
                                    request[62] += request[i];
                                    if (request[62] > 255)
                                        request[62] -= 255;
                                }
                                request[62] += statusId;
                                if (request[62] > 255)
                                    request[62] -= 255;
                                uhid.SendFeatureReport(statusId, request);
                                Thread.Sleep(30);
                                reply = uhid.GetFeatureReport(statusId);
                                // failSum is only cleared on 0x02, so three 0x03 replies in a row,
                                // counting the one that started the resend, end the run.
                                if (reply[2] == 0x03)
                                {
                                    failSum++;
                                }
                                else if (reply[2] == 0x02)
                                {
                                    failSum = 0;
                                    resending = false;
                                    goto HandleReply;
                                }
                                else if (reply[2] == 0x01)
                                {
                                    // After a 0x01 the status is read once more and the loop ends;
                                    // failSum is below 3, so the chunk loop goes on to the next
                                    // chunk.
                                    reply = uhid.GetFeatureReport(statusId);
                                    resending = false;
                                    break;
                                }
                                if (failSum == 3)
                                {
                                    resending = false;
                                    break;
                                }

                            }
                            // Three failures show the failure label, re-enable Update and end the
                            // thread.
                            if (failSum == 3)//校验失败写入1
                            {
                                byteList.Clear();
                                this.Invoke(new ProcessDelegate(LabelFail));
                                Thread.Sleep(100);
                                failSum = 0;
                                this.Invoke(new BTNUPDATE(UpdateFwBool), 1);
                                return;
                            }
                        }
                        // All chunks of this chip went through, so the header loop ends and the
                        // next chip begins.
                        break;
                    }
                    else if (reply[2] == 0x03)
                    {
                        //升级失败                      
                        Thread.Sleep(50);
                        // A header rejected with 0x03 is resent through SendHeader up to three times
                        // in total before the failure is shown.
                        while (reply[2] == 0x03)
                        {
                            // failSum is not reset between chips, so three header rejections
                            // across the run, or mixed with chunk failures, end it.
                            failSum++;
                            if (failSum == 3)//校验失败写入1
                            {
                                byteList.Clear();
                                this.Invoke(new ProcessDelegate(LabelFail));
                                Thread.Sleep(100);
                                failSum = 0;
                                this.Invoke(new BTNUPDATE(UpdateFwBool), 1);
                                return;

                            }
                            goto SendHeader;

                        }
                        break;
                    }
                    else if (reply[2] == 0x01)
                    {
                        // Status 0x01 after a header is read again every 10 ms; busyReads counts
                        // over the whole run, so a second busy reply already ends it, while a 0x02
                        // returns to the outer test.
                        while (reply[2] == 0x01)
                        {
                            busyReads++;
                            reply = uhid.GetFeatureReport(statusId);
                            Thread.Sleep(10);
                            if (busyReads == 2)
                            {
                                this.Invoke(new BTNUPDATE(UpdateFwBool), 1);
                                if (DialogResult.Yes == MessageBox.Show("Update error", "Tips", MessageBoxButtons.OK, MessageBoxIcon.Error))
                                {
                                    Application.Exit();
                                    System.Diagnostics.Process.Start(Assembly.GetExecutingAssembly().Location);

                                }
                                else
                                {
                                    Application.Exit();
                                    System.Diagnostics.Process.Start(Assembly.GetExecutingAssembly().Location);

                                }
                                return;

                            }
                        }
                    }
                    else
                        break;
                }
            }
        }

        private void LabelPolls()
        {
            // Runs on the UI thread through SHOWPOLLS.
            label3.Text = pollCount.ToString();
        }
        //hex转byte数组
        public static byte[] StrToHexByte(string hexString)
        {
            // Spaces are removed and each two characters become one byte, so "0A FF" gives 0x0A
            // and 0xFF.
            hexString = hexString.Replace(" ", "");
            if ((hexString.Length % 2) != 0)
                hexString += " ";
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            return returnBytes;
        }

        #region 控件值传递
        /// 跨线程修改控件信息比如lable 
        public void LabelChip(string str, bool bol)
        {
            // Runs through SHOWCHIP on the UI thread; UpdateProcess always passes true with the
            // "n/total" text.
            label12.Visible = bol;
            label12.Text = str;
        }
        /// <summary>
        /// Receives max and value through PROCESSBAR; max goes to DM_RoundSize and value to
        /// DM_Value, and UpdateProcess always passes 100 and a 0 to 100 percent.
        /// </summary>
        private void ProcessBar(int max, int value)
        {
            this.dmProgressBar1.DM_RoundSize = max;
            this.dmProgressBar1.DM_Value = value;
        }
        public void LabelMsg(string msg)
        {
            // Appends "%" to the percent string, so 50 shows as "50%".
            this.label4.Text = msg + "%";
        }
        public void LabelShow( )
        {
            // Hides the failure and chip labels before showing the completion text.
            this.label1.Visible = false;
            this.label12.Visible = false;
            lbl_done.Text = "Completed";
            this.lbl_done.Visible = true;
        }
        public void LabelFail()
        {
            // Shows the designer's "Failed" label in place of the chip counter.
            this.label12.Visible = false;
            this.label1.Visible = true;
        }
        #endregion

        
  
        private void txtnameclass(string names,string snnums )
        {
        }
        private byte[] CopyToBig(byte[] bBig, byte[] bSmall)
        {
            // The argument passed in is ignored; a new 1024-byte array of 0xFF is always built,
            // and a longer bSmall would make CopyTo throw ArgumentException.
            bBig = Enumerable.Repeat((byte)0xFF, 1024).ToArray();         
            bSmall.CopyTo(bBig, 0);
            return bBig;

        }
        private static byte SumCheckL(byte[] bytes)
        {
            // Returns the low byte of the plain sum: 0xFF and 0x02 sum to 0x101, giving 0x01.
            int sum = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                sum += bytes[i];
            }
            return (byte)(sum & 0xFF);

        }
        private static byte SumCheckH(byte[] bytes)
        {
            // Returns the second byte of the plain sum: 0xFF and 0x02 give 0x01.
            int sum = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                sum += bytes[i];
            }
            return (byte)((sum >> 8) & 0xFF);

        }
        /// <summary>
        /// Cuts a string into pieces of len characters, the last one shorter: 5000 characters with
        /// len 2048 give 3 pieces of 2048, 2048 and 904; an empty string gives no pieces.
        /// </summary>
        public string[] SplitString(string strs, int len)
        {
            double length = strs.Length;
            string[] pieces = new string[(int)Math.Ceiling(length / len)];
            for (int i = 0; i < pieces.Length; i++)
            {
                // len shrinks to what is left only for the last piece, so every earlier piece is
                // full length.
                len = len <= strs.Length ? len : strs.Length;
                pieces[i] = strs.Substring(0, len);
                strs = strs.Substring(len, strs.Length - len);
            }
            return pieces;
        }
        /// <summary>
        /// 0 disables and 1 enables btn_upfw; 2 hides and 3 shows label4. Other values do
        /// nothing.
        /// </summary>
        public void UpdateFwBool(int num)
        {
            // Called through BTNUPDATE with Invoke, so these changes happen on the UI thread.
            switch (num)
            {
                case 0:
                    btn_upfw.Enabled = false;
                    break;
                case 1:
                    btn_upfw.Enabled = true;
                    break;
                case 2:
                    this.label4.Visible=false;
                    break;
                case 3:
                    this.label4.Visible = true;
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The container holds timer1 and timer2, so disposing it stops and releases both.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the form and wires events: the visible Load and Update buttons share handlers
        /// with the hidden btn_upFile and btn_upfw_2, timer1 ticks go to timer1_Tick_1, the form
        /// has no border so the mouse handlers drag it, and Update starts disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HIDMainFrom));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btn_upfw = new DMSkin.Controls.DMButton();
            this.label3 = new System.Windows.Forms.Label();
            this.dmButton1 = new DMSkin.Controls.DMButton();
            this.lbl_pid2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lbl_fw = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lbl_vid2 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txt_File = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.btnClose = new DMSkin.Controls.DMButtonClose();
            this.btnCMin = new DMSkin.Controls.DMButtonMin();
            this.label12 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lbl_done = new System.Windows.Forms.Label();
            this.processBar1 = new DMSkin.Metro.Controls.MetroProgressBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.dmProgressBar1 = new DMSkin.Controls.DMProgressBar();
            this.btn_upFile = new DMSkin.MetroDMButton();
            this.btn_upfw_2 = new DMSkin.MetroDMButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btn_upfw);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.dmButton1);
            this.groupBox1.Controls.Add(this.btn_upFile);
            this.groupBox1.Controls.Add(this.lbl_pid2);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.lbl_fw);
            this.groupBox1.Controls.Add(this.btn_upfw_2);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.lbl_vid2);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.txt_File);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBox1.Location = new System.Drawing.Point(3, 44);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(533, 148);
            this.groupBox1.TabIndex = 50;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Firmware";
            // 
            // btn_upfw
            // 
            this.btn_upfw.BackColor = System.Drawing.Color.Transparent;
            this.btn_upfw.DM_DisabledColor = System.Drawing.Color.Silver;
            this.btn_upfw.DM_DownColor = System.Drawing.Color.FromArgb(9, 140, 188);
            this.btn_upfw.DM_MoveColor = System.Drawing.Color.DeepSkyBlue;
            this.btn_upfw.DM_NormalColor = System.Drawing.Color.Gainsboro;
            this.btn_upfw.DM_Radius = 5;
            this.btn_upfw.Enabled = false;
            this.btn_upfw.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_upfw.Image = null;
            this.btn_upfw.Location = new System.Drawing.Point(441, 112);
            this.btn_upfw.Name = "btn_upfw";
            this.btn_upfw.Size = new System.Drawing.Size(78, 30);
            this.btn_upfw.TabIndex = 55;
            this.btn_upfw.Text = "Update";
            this.btn_upfw.UseVisualStyleBackColor = false;
            this.btn_upfw.Click += new System.EventHandler(this.btn_upfw_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(329, 112);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 21);
            this.label3.TabIndex = 41;
            this.label3.Visible = false;
            // 
            // dmButton1
            // 
            this.dmButton1.BackColor = System.Drawing.Color.Transparent;
            this.dmButton1.DM_DisabledColor = System.Drawing.Color.Silver;
            this.dmButton1.DM_DownColor = System.Drawing.Color.FromArgb(9, 140, 188);
            this.dmButton1.DM_MoveColor = System.Drawing.Color.FromArgb(60, 195, 245);
            this.dmButton1.DM_NormalColor = System.Drawing.Color.Gainsboro;
            this.dmButton1.DM_Radius = 5;
            this.dmButton1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dmButton1.Image = null;
            this.dmButton1.Location = new System.Drawing.Point(441, 20);
            this.dmButton1.Name = "dmButton1";
            this.dmButton1.Size = new System.Drawing.Size(78, 32);
            this.dmButton1.TabIndex = 54;
            this.dmButton1.Text = "Load";
            this.dmButton1.UseVisualStyleBackColor = false;
            this.dmButton1.Click += new System.EventHandler(this.btn_upFile_Click);
            // 
            // lbl_pid2
            // 
            this.lbl_pid2.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_pid2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_pid2.Location = new System.Drawing.Point(306, 67);
            this.lbl_pid2.Name = "lbl_pid2";
            this.lbl_pid2.Size = new System.Drawing.Size(174, 24);
            this.lbl_pid2.TabIndex = 40;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.label4.Location = new System.Drawing.Point(229, 109);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(89, 24);
            this.label4.TabIndex = 23;
            this.label4.Visible = false;
            // 
            // lbl_fw
            // 
            this.lbl_fw.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_fw.ForeColor = System.Drawing.Color.Black;
            this.lbl_fw.Location = new System.Drawing.Point(83, 99);
            this.lbl_fw.Name = "lbl_fw";
            this.lbl_fw.Size = new System.Drawing.Size(161, 24);
            this.lbl_fw.TabIndex = 19;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.Location = new System.Drawing.Point(20, 99);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(62, 20);
            this.label7.TabIndex = 29;
            this.label7.Text = "Version:";
            // 
            // lbl_vid2
            // 
            this.lbl_vid2.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_vid2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_vid2.Location = new System.Drawing.Point(56, 67);
            this.lbl_vid2.Name = "lbl_vid2";
            this.lbl_vid2.Size = new System.Drawing.Size(174, 24);
            this.lbl_vid2.TabIndex = 39;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new System.Drawing.Point(20, 67);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(36, 20);
            this.label8.TabIndex = 30;
            this.label8.Text = "VID:";
            // 
            // txt_File
            // 
            this.txt_File.Enabled = false;
            this.txt_File.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_File.Location = new System.Drawing.Point(10, 25);
            this.txt_File.Name = "txt_File";
            this.txt_File.Size = new System.Drawing.Size(425, 23);
            this.txt_File.TabIndex = 33;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label9.Location = new System.Drawing.Point(271, 67);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(36, 20);
            this.label9.TabIndex = 31;
            this.label9.Text = "PID:";
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.Location = new System.Drawing.Point(506, 0);
            this.btnClose.MaximumSize = new System.Drawing.Size(30, 27);
            this.btnClose.MinimumSize = new System.Drawing.Size(30, 27);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(30, 27);
            this.btnClose.TabIndex = 43;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnCMin
            // 
            this.btnCMin.BackColor = System.Drawing.Color.Transparent;
            this.btnCMin.Location = new System.Drawing.Point(470, -1);
            this.btnCMin.Name = "btnCMin";
            this.btnCMin.Size = new System.Drawing.Size(30, 28);
            this.btnCMin.TabIndex = 44;
            this.btnCMin.Click += new System.EventHandler(this.btnCMin_Click);
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.White;
            this.label12.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label12.ForeColor = System.Drawing.Color.Gray;
            this.label12.Location = new System.Drawing.Point(249, 194);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(53, 18);
            this.label12.TabIndex = 49;
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label12.Visible = false;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.Gray;
            this.label1.Location = new System.Drawing.Point(243, 196);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 22);
            this.label1.TabIndex = 46;
            this.label1.Text = "Failed";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label1.Visible = false;
            // 
            // lbl_done
            // 
            this.lbl_done.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbl_done.ForeColor = System.Drawing.Color.Gray;
            this.lbl_done.Location = new System.Drawing.Point(213, 196);
            this.lbl_done.Name = "lbl_done";
            this.lbl_done.Size = new System.Drawing.Size(118, 18);
            this.lbl_done.TabIndex = 45;
            this.lbl_done.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_done.Visible = false;
            // 
            // processBar1
            // 
            this.processBar1.Location = new System.Drawing.Point(6, 288);
            this.processBar1.Name = "processBar1";
            this.processBar1.Size = new System.Drawing.Size(530, 18);
            this.processBar1.TabIndex = 47;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick_1);
            // 
            // timer2
            // 
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // label2
            // 
            this.label2.Enabled = false;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(165, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(196, 23);
            this.label2.TabIndex = 51;
            this.label2.Text = "MultiChip Updater";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dmProgressBar1
            // 
            this.dmProgressBar1.BackColor = System.Drawing.Color.Transparent;
            this.dmProgressBar1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dmProgressBar1.DM_BackColor = System.Drawing.Color.LightGray;
            this.dmProgressBar1.DM_BlockColor = System.Drawing.Color.DeepSkyBlue;
            this.dmProgressBar1.DM_BufferColor = System.Drawing.Color.Empty;
            this.dmProgressBar1.DM_BufferValue = 0D;
            this.dmProgressBar1.DM_DrawRound = false;
            this.dmProgressBar1.Dm_OperationModel = DMSkin.Controls.DMProgressBar.OperationModel.Slide;
            this.dmProgressBar1.DM_RoundColor = System.Drawing.Color.Silver;
            this.dmProgressBar1.DM_RoundSize = 100;
            this.dmProgressBar1.DM_RoundX = 1;
            this.dmProgressBar1.DM_RoundY = 1;
            this.dmProgressBar1.DM_Value = 0D;
            this.dmProgressBar1.Location = new System.Drawing.Point(3, 212);
            this.dmProgressBar1.Name = "dmProgressBar1";
            this.dmProgressBar1.Size = new System.Drawing.Size(533, 39);
            this.dmProgressBar1.TabIndex = 56;
            this.dmProgressBar1.Text = "dmProgressBar1";
            // 
            // btn_upFile
            // 
            this.btn_upFile.BackColor = System.Drawing.Color.Transparent;
            this.btn_upFile.DownImage = ((System.Drawing.Image)(resources.GetObject("btn_upFile.DownImage")));
            this.btn_upFile.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_upFile.ForeColor = System.Drawing.Color.Red;
            this.btn_upFile.Image = null;
            this.btn_upFile.IsShowBorder = true;
            this.btn_upFile.Location = new System.Drawing.Point(357, 62);
            this.btn_upFile.MoveImage = ((System.Drawing.Image)(resources.GetObject("btn_upFile.MoveImage")));
            this.btn_upFile.Name = "btn_upFile";
            this.btn_upFile.NormalImage = ((System.Drawing.Image)(resources.GetObject("btn_upFile.NormalImage")));
            this.btn_upFile.Size = new System.Drawing.Size(78, 33);
            this.btn_upFile.TabIndex = 1;
            this.btn_upFile.TabStop = false;
            this.btn_upFile.Text = "Load";
            this.btn_upFile.UseCompatibleTextRendering = true;
            this.btn_upFile.UseVisualStyleBackColor = false;
            this.btn_upFile.Visible = false;
            this.btn_upFile.Click += new System.EventHandler(this.btn_upFile_Click);
            // 
            // btn_upfw_2
            // 
            this.btn_upfw_2.BackColor = System.Drawing.Color.Transparent;
            this.btn_upfw_2.DownImage = ((System.Drawing.Image)(resources.GetObject("btn_upfw_2.DownImage")));
            this.btn_upfw_2.Enabled = false;
            this.btn_upfw_2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_upfw_2.ForeColor = System.Drawing.Color.Black;
            this.btn_upfw_2.Image = null;
            this.btn_upfw_2.IsShowBorder = true;
            this.btn_upfw_2.Location = new System.Drawing.Point(357, 110);
            this.btn_upfw_2.MoveImage = ((System.Drawing.Image)(resources.GetObject("btn_upfw_2.MoveImage")));
            this.btn_upfw_2.Name = "btn_upfw_2";
            this.btn_upfw_2.NormalImage = ((System.Drawing.Image)(resources.GetObject("btn_upfw_2.NormalImage")));
            this.btn_upfw_2.Size = new System.Drawing.Size(78, 32);
            this.btn_upfw_2.TabIndex = 2;
            this.btn_upfw_2.Text = "Update";
            this.btn_upfw_2.UseCompatibleTextRendering = true;
            this.btn_upfw_2.UseVisualStyleBackColor = false;
            this.btn_upfw_2.Visible = false;
            this.btn_upfw_2.Click += new System.EventHandler(this.btn_upfw_Click);
            // 
            // HIDMainFrom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(541, 250);
            this.Controls.Add(this.dmProgressBar1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnCMin);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbl_done);
            this.Controls.Add(this.processBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "HIDMainFrom";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "HIDMainFrom";
            this.Load += new System.EventHandler(this.HIDMainFrom_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HIDMainFrom_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HIDMainFrom_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HIDMainFrom_MouseUp);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
