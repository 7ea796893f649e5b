/*
 * Talks to a device that reports three current channels over a serial port: it shows the device's
 * live readings, reads stored records into a table and exports that table to Excel. Ports are
 * found by writing an eight-byte handshake frame to each one and waiting briefly. The receive
 * handler assembles 20-byte frames into Com_dataframe, and DataReceived_Process sets connectStatus
 * to 1 when a frame's byte 19 is 0x11; the probing code reads that flag after its sleep. Ports
 * that answered are kept in list and offered in the combo box. ConnTimer then polls live values
 * every second, and WndProc re-probes when devices are plugged in or removed. A record read needs
 * ReadButton first, whose reply sets the maximum group count, then YesButton, whose requested
 * range drives the progress bar as 0x55 frames add rows to dt, shown in the grid through dataSet1.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
namespace WindowsFormsApp1
{
    public partial class Form1 : Form
    {
        //发送读取命令帧
        public byte[] Com_dataframe = new byte[1024];
        //一通道数据
        public string Number_groups = "";
        /// <summary>
        /// Channel-one reading text from the latest 0x55 record frame, built by dwjx from bytes
        /// 1–3; II2 and II3 come from bytes 4–6 and 7–9 the same way.
        /// </summary>
        public string II1="";
        //二通道数据
        public string II2 = "";
        //三通道数据
        public string II3 = "";
        //收到的设备发来的序列号，年月日时分秒
        public string date = "";
        //打印用的Bytable
        private DataTable dt = new DataTable();
        //用来找端口
        List<string> list = new List<string>();
        //表示是否检测到设备连接
        private int connectStatus = 0;
        //记录上次退出时是否进行了操作
        private bool isEnd = false;
        //测试使用的属性，表示获取字节的长度
        int j = 0;
        //表示已获取的数据个数
        private int Value = 0;
        //最大组数，根据读到不同数值进行计算
        private byte maxNumber1 = 0x00;
        /// <summary>
        /// The second and third of the three count bytes (frame bytes 16 and 17) from a 0x22 reply.
        /// All three are also copied unchanged into the "read all" request built by
        /// YesButton_Click.
        /// </summary>
        private byte maxNumber2 = 0x00;
        private byte maxNumber3 = 0x00;
        /// <summary>
        /// Group count decoded from the three bytes as base-100 digits: bytes 1, 2, 3 give 1*10000
        /// + 2*100 + 3 = 10203. It bounds the range check in YesButton_Click and becomes the
        /// progress bar maximum for a full read. It stays 0 until a 0x22 reply arrives.
        /// </summary>
        private int maxGroupNumber = 0;
        //查找COM口
        private bool HavePort;
        /// <summary>
        /// WndProc compares incoming messages with this value, then compares the wParam with the
        /// two event codes below to notice device insertion and removal.
        /// </summary>
        private const int WM_DEVICECHANGE = 0x219;   //设备改变 
        private const int DBT_DEVICEARRIVAL = 0x8000;    //已插入设备 
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;  //设备被移除  
        int x = 0;
        /// <summary>
        /// Byte 18 of the last 0x55 frame, stored in the hidden 电量 column of each record row.
        /// </summary>
        int electricity;

        public Form1()
        {
            // Must run first, because the Mono thread below reads serialPort1, which
            // InitializeComponent creates.
            InitializeComponent();
            //Mono 的 SerialPort 从不触发 DataReceived 事件，在 Mono 下用后台线程查看串口缓冲区，有数据时调用同一个处理函数
            if (Type.GetType("Mono.Runtime") != null)
            {
                // The thread passes null as the event arguments, so SerialPort1_DataReceived must
                // never read its e parameter. As a background thread it does not keep the process
                // alive, and it stops once the form is disposed.
                new Thread(() =>
                {
                    while (!IsDisposed)
                    {
                        try
                        {
                            // Exceptions from a port that closes or disappears between this check
                            // and the read are swallowed, so polling survives unplugging.
                            if (serialPort1.IsOpen && serialPort1.BytesToRead > 0)
                                SerialPort1_DataReceived(serialPort1, null);
                        }
                        catch (Exception)
                        {
                        }
                        // Sleeping 10 ms between checks limits this loop's CPU use; bytes that
                        // arrive meanwhile wait in the driver's buffer.
                        Thread.Sleep(10);
                    }
                }) { IsBackground = true }.Start();
            }
        }
        //关闭后退出所有进程，用于在Read函数超时抛出异常时也可强退
        protected override void OnClosing(CancelEventArgs e)
        {
            // ClosePort stops ConnTimer and closes the port before the process is terminated
            // outright.
            ClosePort();
            Process.GetCurrentProcess().Kill();
            Environment.Exit(0);
        }
        //返回查找过界口标志属性
        public bool HavePort1
        {
            get { return HavePort; }
            set { HavePort = value; }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            //遍历端口，将有用端口存入list，实现自动选择串口
            IsEnablePort();
            // Only ports that answered the handshake are in list. With none, the form opens
            // unconnected and stays that way until WndProc sees a device arrive.
            if (list.Count >= 1)
            {
                ConnectPort();
            }
            // The column names must match the DataPropertyName values set on the grid columns.
            // Their order matters because DataReceived_Process fills rows by index 0–5. Setting
            // DataMember to dt's table name makes rows added to dt appear in DataGridView1 through
            // dataSet1.
            this.Invoke(new EventHandler(delegate {
                dt.Columns.Add("组数", typeof(string));
                dt.Columns.Add("一路电流", typeof(string));
                dt.Columns.Add("二路电流", typeof(string));
                dt.Columns.Add("三路电流", typeof(string));
                dt.Columns.Add("时间", typeof(string));
                dt.Columns.Add("电量", typeof(string));
                dataSet1.Tables.Add(dt);
                DataGridView1.DataMember = dt.TableName;
            }));
        }
        /// <summary>
        /// Enables or disables buttons that sit directly on the form or directly on a TabPage,
        /// skipping one named ConnectButton; controls inside panels or group boxes are not
        /// descended into.
        /// </summary>
        private void setButtonEnable(bool enable)
        {
            foreach (Control c in this.Controls)
            {
                if (c is Button && !"ConnectButton".Equals(c.Name))
                {
                    Button button = (Button)c;
                    button.Enabled = enable;
                }
                if (c is TabControl)
                {
                    TabControl tc = (TabControl)c;
                    foreach (TabPage tab in tc.TabPages)
                    {
                        foreach (Control cc in tab.Controls)
                        {
                            if (cc is Button && !"ConnectButton".Equals(cc.Name))
                            {
                                Button button = (Button)cc;
                                button.Enabled = enable;
                            }
                        }
                    }
                }
            }
        }
        //找到端口，遍历端口，筛选用于通信的端口
        private void ConnectPort()
        {
            // Guard for callers such as WndProc, which can reach here after a probe found nothing.
            if (list.Count < 1)
                return;
            // The first answering port is used; Connect then opens it and starts polling.
            serialPort1.PortName = list.First();
            comports.SelectedItem = list.First();
            Connect();
        }
        //遍历所有端口来查找是否有通信端口，并依次连接和断开端口，存储通信该串口
        private void IsEnablePort()
        {
            // The whole body is guarded so a failure such as enumerating ports never escapes into
            // Form1_Load or WndProc; errors only go to the console.
            try
            {
                // list and the combo box are rebuilt from scratch on every probe, so earlier
                // results never survive a re-scan.
                list.Clear();
                comports.Items.Clear();
                comports.Text = string.Empty;
                string[] ports = SerialPort.GetPortNames();
                if (ports.Length != 0)
                {
                    // Handshake frame. A device that answers with a 20-byte frame whose byte 19 is
                    // 0x11 makes DataReceived_Process set connectStatus to 1.
                    byte[] buffer = new byte[8] { 0xAA, 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x11 };
                    for (int i = 0; i < ports.Length; i++)
                    {
                        try
                        {
                            serialPort1.PortName = ports[i];
                            if (serialPort1.IsOpen)
                                ClosePort();
                            // The port is opened only for its probe and is closed on every branch
                            // below, so this method returns with serialPort1 closed.
                            serialPort1.Open();
                            serialPort1.Write(buffer, 0, 8);
                            // The reply is handled on the serial event thread. This 50 ms wait is
                            // the whole window in which a device must answer to be accepted.
                            Thread.Sleep(50);
                            if (connectStatus == 1)
                            {
                                if (!list.Contains(serialPort1.PortName))
                                    list.Add(serialPort1.PortName);
                                // Reset before the next port so one device's reply is not credited
                                // to the port probed after it.
                                connectStatus = 0;
                                ClosePort();
                            }
                            else
                            {
                                ClosePort();
                                // "-1" marks that no answering port is selected; the removal
                                // branch of WndProc tests for this value.
                                serialPort1.PortName = "-1";
                            }

                        }
                        catch (Exception ex)
                        {
                            // A port that cannot be opened or written, for example one held by
                            // another program, is skipped, and connectStatus is cleared so a stale
                            // 1 cannot carry over.
                            connectStatus = 0;
                            Console.WriteLine("异常" + ex.ToString());
                            ClosePort();
                            continue;
                        }
                    }
                }
                else
                {
                    connectStatus = 0;
                    comports.Text = string.Empty;
                }
                // The combo box offers only ports that answered the handshake, not every port the
                // system reports.
                comports.Items.AddRange(list.ToArray());
            }
            catch (Exception ex)
            {
                Console.WriteLine("异常1" + ex.Message);
            }
        }

        /// <summary>
        /// Fills the combo box with every port name the system reports, without probing. Selects
        /// the first when nothing is selected and returns whether any port exists.
        /// </summary>
        private bool IsPortOpen()
        {
            comports.Items.Clear();
            comports.Text = string.Empty;
            bool isHaveSerialPort = false;
            string[] ports = SerialPort.GetPortNames();
            comports.Items.AddRange(ports);

            if (comports.Items.Count > 0)
            {
                isHaveSerialPort = true;
                if (string.IsNullOrEmpty(comports.Text))
                {
                    comports.SelectedIndex = 0;
                }
            }
            else
            {
                comports.Text = string.Empty;
            }
            return isHaveSerialPort;
        }
        //连接绑定的端口
        private void Connect()
        {
            // Opens the port already named in serialPort1.PortName and starts ConnTimer, whose
            // ticks request a live reading every 1000 ms. Does nothing when the port is already
            // open.
            if (!serialPort1.IsOpen)
            {
                if (serialPort1.PortName != null && serialPort1.PortName.Length > 0)
                {
                    try
                    {
                        if (serialPort1.IsOpen)
                            ClosePort();
                        serialPort1.Open();
                        ConnTimer.Enabled = true;
                        ConnTimer.Start();
                        try
                        {
                            ComTextBox.Text = serialPort1.PortName;
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("异常y: " + ex.ToString());
                        }
                        OpenTextBox.Text = "串口打开";
                        IsSuccessTextBox.Text = "通信成功";
                    }
                    catch (Exception)
                    {
                        // When opening fails and answering ports are known, selectConnectEnable
                        // re-probes and retries from the first one. Otherwise the port is closed
                        // and buttons are disabled.
                        Console.WriteLine("异常2");
                        if (list.Count > 0)
                        {
                            selectConnectEnable();
                        }
                        else
                        {
                            ClosePort();
                        }
                    }
                }
                else
                {
                    // Reached when PortName is null or empty.
                    MessageBox.Show("No serial port selected.", "Error - Port error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        //自定义事件当有数据返回串口时
        private void SerialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Reads every byte reported as waiting, one at a time, into Com_dataframe at index j.
            // j persists between calls, so a frame split across several events is still assembled.
            SerialPort sp = (SerialPort)sender;
            // length is fixed before reading, so bytes that arrive during the loop are handled on
            // the next event or poll.
            int length = serialPort1.BytesToRead;
            try
            {
                for (int i = 0; i < length; i++)
                {
                    byte n = (byte)sp.ReadByte();
                    if (!sp.IsOpen)
                    {
                        continue;
                    }
                    // 检查起始字节是否为 0xAA
                    if (n == 0xAA)
                    {
                        // 重置字节计数器
                        j = 0;
                    }

                    // Any byte equal to 0xAA restarts assembly at index 0, so a frame is the 0xAA
                    // byte plus the 19 bytes after it, with byte 19 carrying its type.
                    Com_dataframe[j++] = n;
                    // isEnd is checked after storing the byte; while it is true, the rest of the
                    // waiting bytes are left unread until the next event.
                    if (isEnd) return;
                    // A full 20-byte frame is handed on at once; j keeps counting until the next
                    // 0xAA starts a new frame.
                    if (j == 20)
                    {
                        //处理读取的数据
                        DataReceived_Process(sender);
                    }
                }
            }
            catch
            {
                // Any read failure, such as the port closing mid-read, triggers a full re-probe of
                // the ports.
                IsEnablePort();
            }
        }
        //将读取到的原始数据转换
        private string dwjx(byte b1, byte b2, byte data)
        {
            // Turns a channel's two value bytes and a range byte into text. The value 100, 0 with
            // range byte 0 is reported as "OL" before the range is looked at, and so is any
            // unknown range byte.
            if (b1 == 0x64 && b2 == 0 && data == 0)
            {
                return "OL";
            }
            switch (data)
            {
                // Each range byte fixes the decimal point and unit. With b1 = 12 and b2 = 34: 0x30
                // gives 1234A, 0x31 gives 123.4A, 0x32 gives 12.34A, 0x33 gives 1.234A, 0x22 gives
                // 12.34kA, and 0x40 to 0x42 give the first three scalings in mA. The decimal
                // separator follows the current culture.
                case 0x22:
                    return (b1 + b2 / 100d).ToString()+"kA";
                case 0x30:
                    return (b1 * 100 + b2).ToString() + "A";
                case 0x31:
                    return (b1 * 10 + b2 / 10d).ToString() + "A";
                case 0x32:
                    return (b1 + b2 / 100d).ToString() + "A";
                case 0x33:
                    return (b1 / 10d + b2 / 1000d).ToString() + "A";
                case 0x40:
                    return (b1 * 100 + b2).ToString() + "mA";
                case 0x41:
                    return (b1 * 10 + b2 / 10d).ToString() + "mA";
                case 0x42:
                    return (b1 + b2 / 100d).ToString() + "mA";

                default:
                    return "OL";
            }
        }
        //数据处理事件
        private void DataReceived_Process(object sender)
        {
            // Byte 19 selects the frame type: handshake reply (0x11), maximum group count (0x22),
            // live reading (0x33) or stored record (0x55); other values are ignored. This runs on
            // the serial event thread, so UI changes go through Invoke.
            if (Com_dataframe[19] == 0x11)//判断为建立树成功
            {
                // Only the flag is set here. The code that sent the handshake reads it after its
                // sleep and resets it.
                connectStatus = 1;
            }
            else if (Com_dataframe[19] == 0x22)//获取最大组数
            {
                maxNumber1 = Com_dataframe[15];
                maxNumber2 = Com_dataframe[16];
                maxNumber3 = Com_dataframe[17];
                maxGroupNumber = maxNumber1 * 10000 + maxNumber2 * 100 + maxNumber3;
            }
            else if (Com_dataframe[19] == 0x33)//判断为读取到的是实时数据
            {
                // label4, label6 and label5 sit under the I1, I2 and I3 captions, so the channels
                // map to bytes 1–3, 4–6 and 7–9 in that order.
                this.Invoke(new EventHandler(delegate {
                    label4.Text = dwjx(Com_dataframe[1], Com_dataframe[2], Com_dataframe[3]);
                    label6.Text = dwjx(Com_dataframe[4], Com_dataframe[5], Com_dataframe[6]);
                    label5.Text = dwjx(Com_dataframe[7], Com_dataframe[8], Com_dataframe[9]);
                }));
            }
            else if (Com_dataframe[19] == 0x55)//判断为读取到数据
            {
                II1 = dwjx(Com_dataframe[1], Com_dataframe[2], Com_dataframe[3]);
                II2 = dwjx(Com_dataframe[4], Com_dataframe[5], Com_dataframe[6]);
                II3 = dwjx(Com_dataframe[7], Com_dataframe[8], Com_dataframe[9]);

                // Each of bytes 15–17 is padded to two digits, so bytes 1, 2, 3 give "NO.010203";
                // the export code later strips this padding.
                Number_groups = "NO." + (Com_dataframe[15] > 9 ? Com_dataframe[15].ToString() : "0" + Com_dataframe[15].ToString())+
                            (Com_dataframe[16] > 9 ? Com_dataframe[16].ToString() : "0" + Com_dataframe[16].ToString())+
                            (Com_dataframe[17] > 9 ? Com_dataframe[17].ToString() : "0" + Com_dataframe[17].ToString());
                // Byte 10 gets a "20" prefix. Bytes 11–13 get a leading zero when single-digit and
                // are joined with slashes, and byte 14 follows a colon, also padded.
                date = "20" + Com_dataframe[10] + "/" + (Com_dataframe[11].ToString().Length != 1 ? Com_dataframe[11].ToString() : "0" + Com_dataframe[11].ToString()) + "/" +
                    (Com_dataframe[12].ToString().Length != 1 ? Com_dataframe[12].ToString() : "0" + Com_dataframe[12].ToString()) + "/" +
                    (Com_dataframe[13].ToString().Length != 1 ? Com_dataframe[13].ToString() : "0" + Com_dataframe[13].ToString()) + ":" +
                    (Com_dataframe[14].ToString().Length != 1 ? Com_dataframe[14].ToString() : "0" + Com_dataframe[14].ToString());
                electricity = Com_dataframe[18];
                this.Invoke(new EventHandler(delegate {
                    // Fields are set by position, so they follow the column order created in
                    // Form1_Load; AcceptChanges marks the new row as unchanged.
                    DataRow dataRow = dataSet1.Tables[0].NewRow();
                    dataRow.SetField(0, Number_groups);
                    dataRow.SetField(1, II1);
                    dataRow.SetField(2, II2);
                    dataRow.SetField(3, II3);
                    dataRow.SetField(4, date);
                    dataRow.SetField(5, electricity);
                    dt.Rows.Add(dataRow);
                    dataRow.AcceptChanges();
                    // Value starts at the range minimum set in YesButton_Click and grows by one
                    // per record.
                    Value++;
                    // The bar is compared before this record's update. For range 1–3 the bar reads
                    // 1, 2 and then 3 as records arrive, so the third record finds it at Maximum.
                    // It then shows the completion message and re-enables the buttons
                    // YesButton_Click disabled.
                    if (progressBar1.Value == progressBar1.Maximum)
                    {
                        this.Invoke(new EventHandler(delegate {
                            ReadButton.Enabled = true;
                            SaveButton.Enabled = true;
                            ClearButton.Enabled = true;
                            MessageBox.Show
                            (
                                "数据读取完毕",
                                "提示",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Information
                             );
                        }));
                    }

                    // Value runs one past the range end, so Math.Min keeps the assignment within
                    // Maximum; ProgressBar rejects values outside its range.
                    this.Invoke(new EventHandler(delegate {
                        // 使用UI线程来安全地更新进度条  
                        this.Invoke(new Action(() => progressBar1.Value = Math.Min(Value, progressBar1.Maximum)));
                    }));
                }));
            }
        }
        //关闭端口
        private void ClosePort()
        {
            // The timer is stopped first so a tick cannot write a poll frame to a closed port.
            ConnTimer.Stop();
            if (serialPort1.IsOpen)
            {
                try
                {
                    serialPort1.DiscardInBuffer();
                }
                catch (IOException)
                {
                    //设备已被拔出时无法清空缓冲区，直接关闭
                }
                serialPort1.Close();
            }
            // Every close also disables buttons through setButtonEnable.
            setButtonEnable(false);
        }
        //选择一个可用的串口，建立连接
        private void selectConnectEnable()
        {
            // Re-probes all ports, then opens the first that answered and marks the connection in
            // the status boxes.
            IsEnablePort();
            if (list.Count > 0)
            {
                try
                {
                    Console.WriteLine("进");
                    serialPort1.PortName = list[0].ToString();
                    Console.WriteLine("name: " + serialPort1.PortName);
                    if (serialPort1.IsOpen)
                        Close();
                    serialPort1.Open();
                    Console.WriteLine("open无误");
                    if (!list.Contains(serialPort1.PortName))
                        list.Add(serialPort1.PortName);
                    ConnTimer.Enabled = true;
                    ConnTimer.Start();
                    OpenTextBox.Text = "串口打开";
                    IsSuccessTextBox.Text = "通信成功";
                    comports.SelectedItem = serialPort1.PortName;
                    Console.WriteLine("TEXT: " + comports.Text);
                    Console.WriteLine("TEXT: " + comports.SelectedItem?.ToString());
                    ComTextBox.Text = comports.SelectedItem.ToString();
                    // DropDownList stops typing into the combo box, so only listed ports can be
                    // chosen.
                    comports.DropDownStyle = ComboBoxStyle.DropDownList;
                    // Leaves connectStatus at 0 for the next handshake check.
                    connectStatus = 0;
                }

                catch
                {
                    // On failure the port is removed from list. With none left, the combo box is
                    // emptied; otherwise the method calls itself, which re-probes from scratch.
                    if (list.Contains(serialPort1.PortName))
                        list.Remove(serialPort1.PortName);
                    if (list.Count == 0)
                    {
                        comports.Items.Clear();
                        comports.Items.AddRange(list.ToArray());
                        return;
                    }
                    selectConnectEnable();
                }
            }
        }
        //插拔串口事件函数1
        protected override void WndProc(ref Message m)
        {
            // Watches Windows device-change messages to re-probe ports when hardware is plugged in
            // or removed. Every exception is caught and logged so message processing continues.
            try
            {
                // The base handler runs first so the form processes every message normally before
                // the device checks.
                base.WndProc(ref m);
                switch (m.Msg)
                {
                    case WM_DEVICECHANGE:
                        {
                            switch (m.WParam.ToInt32())
                            {
                                case DBT_DEVICEARRIVAL:     //U盘插入
                                    {
                                        // With no open port, an arrival triggers a fresh probe and
                                        // connects to the first port that answers.
                                        if (!serialPort1.IsOpen)
                                        {                         
                                            Console.WriteLine("新设备");
                                            IsEnablePort();
                                            ConnectPort();
                                            break;
                                        }
                                        else//行走中串口连接情况（解决读取中不会因为热插拔导致下位机数据读取错误卡顿死掉）
                                        {
                                            // With a port already open, it is closed and all ports
                                            // are re-probed before reconnecting, so a read in
                                            // progress does not continue on the old connection.
                                            string temp = serialPort1.PortName;
                                            ClosePort();
                                            list.Clear();
                                            IsEnablePort();
                                            serialPort1.PortName = temp;
                                            ConnectPort();

                                            break;
                                        }
                                    }
                                case DBT_DEVICEREMOVECOMPLETE:    //U盘卸载
                                    {
                                        try
                                        {
                                            // A port name other than "-1" that is no longer open
                                            // is treated as the communicating device being gone.
                                            // Readings, table, progress bar and status boxes are
                                            // reset.
                                            if (!serialPort1.PortName.Equals("-1") && !serialPort1.IsOpen)
                                            {
                                                Console.WriteLine("拔出的设备是正在通信的设备");
                                                ComTextBox.Text = "";
                                                OpenTextBox.Text = "";
                                                IsSuccessTextBox.Text = "";
                                                label4.Text = "0.00A";
                                                label5.Text = "0.00A";
                                                label6.Text = "0.00A";
                                                dt.Clear();
                                                progressBar1.Visible = false;

                                                try
                                                {
                                                    // The removed port is taken out of list and the
                                                    // combo box is rebuilt; ClosePort also stops the
                                                    // timer and disables buttons.
                                                    if (list.Count == 1)
                                                    {
                                                        list.Clear();
                                                        comports.Items.Clear();
                                                        comports.Items.AddRange(list.ToArray());
                                                        ClosePort();
                                                    }
                                                    else if (list.Count > 1)//不用关闭串口，因为通信串口为第一个选择的串口
                                                    {
                                                    }
                                                    if (list.Contains(serialPort1.PortName))
                                                        list.Remove(serialPort1.PortName);
                                                    comports.Items.Clear();
                                                    comports.Items.AddRange(list.ToArray());
                                                    ClosePort();
                                                }
                                                catch (Exception ex)
                                                {
                                                    Console.WriteLine("异常x：" + ex.ToString());
                                                }
                                                //再建新的串口通信
                                                if (list.Count > 0)
                                                {
                                                    try
                                                    {
                                                        // Reconnection attempt: opens the first remaining
                                                        // port, sends the handshake and waits 50 ms. Only a
                                                        // reply that sets connectStatus restarts polling and
                                                        // fills the status boxes.
                                                        serialPort1.PortName = list[0].ToString();
                                                        serialPort1.Open();
                                                        byte[] buffer1 = new byte[8] { 0xAA, 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x11 };
                                                        serialPort1.Write(buffer1, 0, 8);
                                                        Thread.Sleep(50);
                                                        if (connectStatus == 1)
                                                        {
                                                            if (!list.Contains(serialPort1.PortName))
                                                                list.Add(serialPort1.PortName);                                                   
                                                            ConnTimer.Enabled = true;
                                                            ConnTimer.Start();
                                                            OpenTextBox.Text = "串口打开";
                                                            IsSuccessTextBox.Text = "通信成功";
                                                            comports.SelectedItem = serialPort1.PortName;
                                                            ComTextBox.Text = comports.SelectedItem.ToString();
                                                            connectStatus = 0;
                                                            return;
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        Console.WriteLine("进前");
                                                        // If opening fails with list empty, the combo box is
                                                        // cleared; otherwise selectConnectEnable re-probes
                                                        // and retries.
                                                        if (list.Count == 0)
                                                        {
                                                            if (list.Contains(serialPort1.PortName))
                                                                list.Remove(serialPort1.PortName);
                                                            comports.Items.Clear();
                                                            comports.Items.AddRange(list.ToArray());
                                                            break;
                                                        }
                                                        selectConnectEnable();

                                                    }
                                                    comports.Text = "";
                                                }
                                                break;
                                            }
                                            else
                                            {
                                                // Otherwise a device other than the communicating
                                                // one was removed. Any list entry the system no
                                                // longer reports is dropped and the combo box is
                                                // rebuilt, keeping the current port selected.
                                                Console.WriteLine("拔出的是可用设备");
                                                string[] PortName = SerialPort.GetPortNames();
                                                for (int i = 0; i < list.Count; i++)
                                                {
                                                    if (!PortName.Contains(list[i]))
                                                    {
                                                        if (list.Contains(serialPort1.PortName))
                                                        {
                                                            list.Remove(list[i]);
                                                            comports.Items.Clear();
                                                            comports.Items.AddRange(list.ToArray());
                                                            comports.SelectedItem = serialPort1.PortName.ToString();
                                                            comports.DropDownStyle = ComboBoxStyle.DropDownList;
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                        catch (Exception ex)
                                        {
                                            Console.WriteLine("拔出发生异常：" + ex.Message);
                                        }
                                        break;
                                    }
                                default:
                                    break;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine("异常3：" + ex.Message);
            }
            finally
            {
                // Runs after every message. Once no answering ports remain, the combo box is
                // emptied and its text cleared.
                if (list.Count == 0)
                {
                    comports.Text = "";
                    comports.Items.Clear();
                    comports.Items.AddRange(list.ToArray());
                }
            }
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void toolStripContainer1_ContentPanel_Load(object sender, EventArgs e)
        {

        }

        private void elementHost1_ChildChanged(object sender, System.Windows.Forms.Integration.ChildChangedEventArgs e)
        {

        }

        private void toolStripLabel1_Click(object sender, EventArgs e)
        {

        }

        private void toolStripLabel2_Click(object sender, EventArgs e)
        {

        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void toolStrip2_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }



        private void toolStripContainer1_TopToolStripPanel_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Subscribed in InitializeComponent. Deleting this stub also requires removing that
        /// subscription, or the form will not compile.
        /// </summary>
        private void groupBox1_Enter_1(object sender, EventArgs e)
        {

        }

        private void toolStripContainer1_ContentPanel_Load_1(object sender, EventArgs e)
        {

        }

        private void groupBox2_Enter(object sender, EventArgs e)
        {

        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void toolStripContainer1_TopToolStripPanel_Click_1(object sender, EventArgs e)
        {

        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void ReadButton_Click(object sender, EventArgs e)
        {
            // The frame ending 0x22 asks for the maximum group count. The reply arrives later
            // through DataReceived_Process and sets maxGroupNumber, which YesButton_Click needs
            // for its range check and for a full read.
            byte[] buffer = new byte[8] { 0xAA, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x22 };
            try
            {
                serialPort1.Write(buffer, 0, 8);
            }
            catch (Exception ex)
            {
                // If the write fails, for example with no port open, the options panel stays
                // hidden.
                MessageBox.Show(ex.Message, "Error - Port error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            progressBar1.Visible = false;
            // GetDataDialog is a group box shown in place on the form, not a modal dialog, so the
            // flow continues in YesButton_Click or NoButton_Click.
            GetDataDialog.Visible = true;
        }

        private void button6_Click(object sender, EventArgs e)
        {
            // The path is only the initial file name offered by the save dialog in
            // ExportDataToExcel2.
            ExportDataToExcel2(dt, @"D:\三通道电流监控软件");
        }

        private void ClearButton_Click(object sender, EventArgs e)
        {
            // Besides emptying dt, resets the bar to 0–100 and resets Value, so a later read
            // starts counting from its own range.
            dt.Clear();
            progressBar1.Maximum = 100;
            progressBar1.Minimum = 0;
            progressBar1.Value = 0;
            Value = 0;
            progressBar1.Visible = false;
        }

        private void OutButton_Click(object sender, EventArgs e)
        {
            // Same shutdown as OnClosing: close the port, then end the process.
            ClosePort();
            Process.GetCurrentProcess().Kill();
            Environment.Exit(0);
        }

        private void GetDataDialog_Enter(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// 字符串转整数
        /// </summary>
        /// <param name="str1"></param>
        /// <param name="str2"></param>
        /// <returns></returns>
        private int StringtoInt(string str1, string str2)
        {
            // Joins two digit strings before parsing, so "2" and "3" give 23; anything that does
            // not parse gives 0.
            string combinedStr = str1 + str2;
            if (int.TryParse(combinedStr, out int num))
            {
                return num;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 字符串转整数
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private int StringtoInt(string str)
        {
            // Returns 0 and logs when str is not an integer.
            if (int.TryParse(str, out int num))
            {
                return num;
            }
            else
            {
                Console.WriteLine("无法将字符串转换成整数");
                return 0;
            }
        }

        /// <summary>
        /// Sends a record request. Byte 0 is 0xAA, bytes 1–3 hold the first group and bytes 4–6 the
        /// last, each split into base-100 digits as in maxGroupNumber, and byte 7 is 0x55.
        /// </summary>
        private void YesButton_Click(object sender, EventArgs e)
        {
            // These stay disabled until DataReceived_Process sees the last record and re-enables
            // them.
            ReadButton.Enabled = false;
            SaveButton.Enabled = false;
            ClearButton.Enabled = false;
            // Previous records are discarded so the grid shows only this request's rows.
            dt.Clear();
            byte[] buffer = new byte[8];
            buffer[0] = 0xAA;
            if (ReadRadioButton.Checked == false && AllRadioButton.Checked == true)
            {
                this.Invoke(new EventHandler(delegate {
                    // A full read spans groups 1 to maxGroupNumber. Value starts at the minimum so
                    // the completion check in DataReceived_Process fires on the last record.
                    progressBar1.Minimum = 1;
                    progressBar1.Maximum = maxGroupNumber;
                    progressBar1.Value = progressBar1.Minimum;
                    Value = progressBar1.Minimum;
                }));
                // Start group 1 is encoded as 00 00 01; the end group reuses the three bytes of
                // the 0x22 reply unchanged.
                buffer[1] = 0x00;
                buffer[2] = 0x00;
                buffer[3] = 0x01;
                buffer[4] = maxNumber1;
                buffer[5] = maxNumber2;
                buffer[6] = maxNumber3;
            }
            else if (ReadRadioButton.Checked == true && AllRadioButton.Checked == false)
            {
                try
                {
                    // The range must satisfy minimum > 0, minimum ≤ maximum and maximum ≤
                    // maxGroupNumber. Text that int.Parse rejects lands in the catch with a
                    // general message.
                    if (int.Parse(MaxTextBox.Text) > maxGroupNumber)
                    {
                        MessageBox.Show("超出范围，最大组数为" + maxGroupNumber.ToString() + "请重新输入");
                        return;
                    }
                    if (int.Parse(MaxTextBox.Text) < int.Parse(MinTextBox.Text))
                    {
                        MessageBox.Show("输入异常，请重新输入");
                        return;
                    }
                    if (!(int.Parse(MinTextBox.Text) > 0))
                    {
                        MessageBox.Show("输入的最小值应大于0，请重新输入");
                        return;
                    }

                }
                catch
                {
                    MessageBox.Show("输入异常，请重新输入");
                    return;

                }
                this.Invoke(new EventHandler(delegate {
                    // The bar runs from the typed minimum to the typed maximum, and Value starts
                    // at the minimum. Range 3–7 therefore shows the completion message on the
                    // fifth record, after the bar has stepped 3, 4, 5, 6, 7.
                    progressBar1.Minimum = int.Parse(MinTextBox.Text.ToString());
                    progressBar1.Maximum = int.Parse(MaxTextBox.Text.ToString());
                    progressBar1.Value = int.Parse(MinTextBox.Text.ToString());
                    Value = progressBar1.Minimum;
                }));

                // The decimal text is split from the right into two-digit groups: "12345" (length
                // 5) gives bytes 1, 23 and 45, matching 1*10000 + 23*100 + 45. Lengths 1 and 2 fit
                // in the last byte. Lengths outside 1–6 match no case and leave the bytes at zero.
                switch (MinTextBox.Text.Length)
                {
                    case 1:
                        buffer[1] = 0x00;
                        buffer[2] = 0x00;
                        buffer[3] = (byte)StringtoInt(MinTextBox.Text.ToString());
                        break;
                    case 2:
                        buffer[1] = 0x00;
                        buffer[2] = 0x00;
                        buffer[3] = (byte)StringtoInt(MinTextBox.Text.ToString());
                        break;
                    // "100" gives byte 1 for the middle position, then "0" joined with "0" parses
                    // as 0 for the last.
                    case 3:
                        buffer[1] = 0x00;
                        buffer[2] = (byte)StringtoInt(MinTextBox.Text[0].ToString());
                        buffer[3] = (byte)StringtoInt(MinTextBox.Text[1].ToString(), MinTextBox.Text[2].ToString());
                        break;
                    case 4:
                        buffer[1] = 0x00;
                        buffer[2] = (byte)StringtoInt(MinTextBox.Text[0].ToString(), MinTextBox.Text[1].ToString());
                        buffer[3] = (byte)StringtoInt(MinTextBox.Text[2].ToString(), MinTextBox.Text[3].ToString());
                        break;
                    case 5:
                        buffer[1] = (byte)StringtoInt(MinTextBox.Text[0].ToString());
                        buffer[2] = (byte)StringtoInt(MinTextBox.Text[1].ToString(), MinTextBox.Text[2].ToString());
                        buffer[3] = (byte)StringtoInt(MinTextBox.Text[3].ToString(), MinTextBox.Text[4].ToString());
                        break;
                    case 6:
                        buffer[1] = (byte)StringtoInt(MinTextBox.Text[0].ToString(), MinTextBox.Text[1].ToString());
                        buffer[2] = (byte)StringtoInt(MinTextBox.Text[2].ToString(), MinTextBox.Text[3].ToString());
                        buffer[3] = (byte)StringtoInt(MinTextBox.Text[4].ToString(), MinTextBox.Text[5].ToString());
                        break;
                }
                // The end group is encoded the same way into bytes 4–6.
                switch (MaxTextBox.Text.Length)
                {
                    case 1:
                        buffer[4] = 0x00;
                        buffer[5] = 0x00;
                        buffer[6] = (byte)StringtoInt(MaxTextBox.Text.ToString());
                        break;
                    case 2:
                        buffer[4] = 0x00;
                        buffer[5] = 0x00;
                        buffer[6] = (byte)StringtoInt(MaxTextBox.Text.ToString());
                        break;
                    case 3:
                        buffer[4] = 0x00;
                        buffer[5] = (byte)StringtoInt(MaxTextBox.Text[0].ToString());
                        buffer[6] = (byte)StringtoInt(MaxTextBox.Text[1].ToString(), MaxTextBox.Text[2].ToString()); break;
                    case 4:
                        buffer[4] = 0x00;
                        buffer[5] = (byte)StringtoInt(MaxTextBox.Text[0].ToString(), MaxTextBox.Text[1].ToString());
                        buffer[6] = (byte)StringtoInt(MaxTextBox.Text[2].ToString(), MaxTextBox.Text[3].ToString()); break;
                    case 5:
                        buffer[4] = (byte)StringtoInt(MaxTextBox.Text[0].ToString());
                        buffer[5] = (byte)StringtoInt(MaxTextBox.Text[1].ToString(), MaxTextBox.Text[2].ToString());
                        buffer[6] = (byte)StringtoInt(MaxTextBox.Text[3].ToString(), MaxTextBox.Text[4].ToString()); break;
                    case 6:
                        buffer[4] = (byte)StringtoInt(MaxTextBox.Text[0].ToString(), MaxTextBox.Text[1].ToString());
                        buffer[5] = (byte)StringtoInt(MaxTextBox.Text[2].ToString(), MaxTextBox.Text[3].ToString());
                        buffer[6] = (byte)StringtoInt(MaxTextBox.Text[4].ToString(), MaxTextBox.Text[5].ToString()); break;
                }
            }
            // The same type code marks the record frames the device sends back.
            buffer[7] = 0x55;
            progressBar1.Visible = true;
            // Lets the receive handler process every byte again, since it stops early while isEnd
            // is true.
            isEnd = false;
            try
            {
                serialPort1.Write(buffer, 0, 8);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error - Port error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Hidden only after a successful write; on failure the panel stays open.
            GetDataDialog.Visible = false;
        }

        private void NoButton_Click(object sender, EventArgs e)
        {
            // Cancels the read: re-enables Read and Save and hides the panel without sending
            // anything.
            ReadButton.Enabled = true;
            SaveButton.Enabled = true;
            GetDataDialog.Visible = false;
        }

        private void textBox2_TextChanged(object sender, EventArgs e)
        {

        }

        private void MinTextBox_TextChanged(object sender, EventArgs e)
        {

        }
        //数据导出分两种，一种是少量数据快速导出，一种是海量数据速度较慢导出
        public void ExportDataToExcel(DataTable TableName, string FileName)
        {
            // Writes dt as tab-separated text lines in GB2312 encoding into a file named .xls or
            // .xlsx. It starts a new numbered file every 60000 rows and shows progress on
            // progressBar1.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "导出Excel文件";
            saveFileDialog.Filter = "Microsoft Office Excel 工作簿(*.xls)|*.xls|Microsoft Office Excel 工作簿(*.xlsx)|*.xlsx";
            saveFileDialog.AddExtension = true;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.FileName = FileName;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog.FileName.ToString();
                FileName = path;
                var maxValue = 0.0;
                var minValue = 0;
                maxValue = TableName.Rows.Count;
                // The bar counts exported rows, from 0 to the table's row count.
                progressBar1.Maximum = (int)maxValue;
                progressBar1.Minimum = minValue;
                progressBar1.Visible = true;
                Stream myStream = null;
                try
                {
                    // Opening fails when the file is locked, for example while it is open in
                    // Excel; the user is told and nothing is written.
                    myStream = saveFileDialog.OpenFile();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    MessageBox.Show("程序在运行中或者目前Excel文档被打开!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                StreamWriter sWriter = new StreamWriter(myStream, Encoding.GetEncoding("gb2312"));
                string ColumnValue = "";
                Stopwatch sw = new Stopwatch();//创建StopWatch实例，用于监控导出数据的时间
                sw.Start();//开始计时
                int num = 1;//记录导出EXCEL文件个数

                int max = 60000;//每个excel保存数据量

                int index = 0;
                try
                {
                    for (int i = 0; i < TableName.Columns.Count; i++)
                    {
                        if (i > 0)
                        {
                            ColumnValue += "\t";
                        }
                        ColumnValue += TableName.Columns[i].ColumnName.ToString();
                    }
                    // The header line of column names is written first and repeated at the top of
                    // each extra file.
                    sWriter.WriteLine(ColumnValue);//写列

                    for (int i = 0; i < TableName.Rows.Count; i++)
                    {
                        // After 60000 rows the current file is closed and the next one opens with
                        // a suffix: 130000 rows give name.xls, name_2.xls and name_3.xls.
                        if (index >= max)
                        {
                            sWriter.Close();
                            myStream.Close();
                            num = num + 1;
                            string new_filename;
                            if (FileName.Contains(".xlsx"))
                            {
                                new_filename = FileName.Replace(".xlsx", "") + "_" + num + ".xlsx";
                            }
                            else
                            {
                                new_filename = FileName.Replace(".xls", "") + "_" + num + ".xls";
                            }
                            // This dialog is never shown; OpenFile creates the file at the
                            // computed name directly.
                            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                            saveFileDialog1.FileName = new_filename;
                            myStream = saveFileDialog1.OpenFile();
                            sWriter = new StreamWriter(myStream, Encoding.GetEncoding("gb2312"));
                            index = 0;
                            sWriter.WriteLine(ColumnValue);//写列
                        }

                        index = index + 1;
                        minValue++;
                        progressBar1.Value = (int)minValue;
                        // DoEvents lets the form repaint the progress bar while this loop holds
                        // the UI thread.
                        Application.DoEvents();
                        string temp = "";
                        for (int j = 0; j < TableName.Columns.Count; j++)
                        {
                            if (j > 0)
                            {
                                temp += "\t";
                            }
                            if (j == 0)
                            {
                                // The first column drops the "NO." prefix and parses the rest,
                                // which removes zero padding: "NO.010203" becomes "NO.10203", and
                                // a non-numeric value becomes "NO.0".
                                temp+= "NO." + StringtoInt(TableName.Rows[i][j].ToString().Substring(3)).ToString();
                            }
                            else
                            {
                                temp += TableName.Rows[i][j].ToString();
                            }
                        }
                        sWriter.WriteLine(temp);
                    }
                    sWriter.Close();
                    myStream.Close();
                    sw.Reset();//停止监视
                    sw.Stop();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                finally
                {
                    sWriter.Close();
                    myStream.Close();
                    sw.Stop();
                }
                progressBar1.Visible = false;

                if (MessageBox.Show("导出成功，是否立即打开？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    Process.Start(path);
                    if (num > 1)
                    {
                        // If the user chooses to open the result, every split file is opened in
                        // turn, using the same suffixes as above.
                        for (int i = num, j = 1; j < i; j++)
                        {
                            if (path.Contains(".xlsx"))
                            {
                                Process.Start(path.Replace(".xlsx", "") + "_" + (j + 1) + ".xlsx");
                            }
                            else
                            {
                                Process.Start(path.Replace(".xls", "") + "_" + (j + 1) + ".xls");
                            }

                        }
                    }
                }
            }

        }

        public void ExportDataToExcel2(DataTable table, string FileName)
        {
            // With a null or empty table only a message is shown and no dialog opens.
            if (table == null || table.Rows.Count == 0)
            {
                MessageBox.Show("No Data", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else { 
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Title = "Export Excel File";
                // FilterIndex 1 preselects .xlsx.
                saveFileDialog.Filter = "Excel 工作簿(*.xlsx)|*.xlsx|Excel 97-2003 工作簿(*.xls)|*.xls";
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.FileName = FileName;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    FileStream fileStream = null;
                    string path = null;
                    try
                    {
                        path = saveFileDialog.FileName.ToString();
                        if (File.Exists(path))
                        {
                            // An existing file is deleted first because FileMode.OpenOrCreate does
                            // not truncate, so a shorter workbook would otherwise leave old bytes
                            // at the end.
                            File.Delete(path);
                        }
                        IWorkbook workbook;
                        string fileExt = Path.GetExtension(path);
                        // The extension chooses HSSF for .xls or XSSF for .xlsx. The comparison is
                        // case-sensitive, so any other extension, ".XLSX" included, ends with
                        // "Export failed".
                        if (".xls".Equals(fileExt))
                        {
                            workbook = new HSSFWorkbook();
                        }
                        else if (".xlsx".Equals(fileExt))
                        {
                            workbook = new XSSFWorkbook();
                        }
                        else
                        {
                            workbook = null;
                        }
                        if (workbook == null)
                        {
                            MessageBox.Show("Export failed");
                            return;
                        }
                        fileStream = new FileStream(path, FileMode.OpenOrCreate,FileAccess.ReadWrite);
                        // 60000 rows per sheet stays below the 65536-row limit of the .xls format;
                        // the same split is applied to .xlsx.
                        int maxRowsPerSheet = 60000;
                        int count = table.Rows.Count;

                        ExportSheet(workbook, table, count, maxRowsPerSheet);
                        // The workbook is built fully in memory by ExportSheet and written to the
                        // stream in one call.
                        workbook.Write(fileStream);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // On any error the message is shown and the open prompt is skipped;
                        // finally still closes the stream.
                        return;
                    }
                    finally
                    {
                        if (fileStream != null && fileStream.CanWrite)
                        {
                            fileStream.Flush();
                            fileStream.Close();
                        }
                    }
                    // Reached only after a successful write.
                    if (MessageBox.Show("导出成功，是否立即打开？", "成功", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        //Mono 的 Process.Start 无法直接打开文档，交给 xdg-open 用系统默认程序打开
                        if (Type.GetType("Mono.Runtime") != null)
                            Process.Start("xdg-open", "\"" + path + "\"");
                        else
                            Process.Start(path);
                    }
                }
            }
        }
        private void ExportSheet(IWorkbook workbook,DataTable table,int count,int maxRowsPerSheet)
        {
            // Sheet count is count / maxRowsPerSheet rounded up: 130000 rows give 2 full sheets
            // plus 1 for the remaining 10000, so 3.
            int sheetCount = count/maxRowsPerSheet;
            int remainder = count % maxRowsPerSheet;
            remainder = (remainder > 0)?1:0;
            sheetCount = sheetCount + remainder;
            if (sheetCount > 1)
            {
                MessageBox.Show("数据量过大以分" + sheetCount + "个sheet进行保存", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            ISheet sheet;
            IRow row;
            string columnValue = "";
            if (sheetCount == 1)
            {
                // Single sheet: the header goes in row 0 and data rows start at row 1.
                sheet = workbook.CreateSheet("sheet1");
                row = sheet.CreateRow(0);
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    // ToUpper leaves the Chinese column names unchanged.
                    columnValue = table.Columns[i].ColumnName.ToUpper();
                    row.CreateCell(i).SetCellValue(columnValue);
                    row.Height = 350;
                }
                for (int j = 0; j < count; j++)
                {
                    row = sheet.CreateRow(j + 1);
                    row.Height = 250;
                    for (int k = 0; k < table.Columns.Count; k++)
                    {
                        if (k == 0)
                        {
                            // Same group-number reformatting as in ExportDataToExcel. Widths are
                            // in 1/256 of a character, so 2560 is about 10 characters, and column
                            // 4, the time, gets 4608, about 18.
                            row.CreateCell(k).SetCellValue("NO." + StringtoInt(table.Rows[j][k].ToString().Substring(3)).ToString());
                            sheet.SetColumnWidth(k, 2000 + 560);
                        }
                        else
                        {
                            row.CreateCell(k).SetCellValue(table.Rows[j][k].ToString());
                            if (k == 4)
                                sheet.SetColumnWidth(k, 3800 + 808);
                        }

                    }

                }
            }
            // num names the sheets sheet1, sheet2 and so on. index is the zero-based sheet number
            // that offsets table rows by index * maxRowsPerSheet, and tempCount holds the rows not
            // yet written.
            int num = 1;
            int tempCount = count;
            int index = 0;
            if (sheetCount > 1)
            {
                while (sheetCount > 0)
                {

                    sheet = workbook.CreateSheet("sheet" + num++);
                    row = sheet.CreateRow(0);
                    for (int i = 0; i < table.Columns.Count; i++)
                    {
                        columnValue = table.Columns[i].ColumnName.ToUpper();
                        row.CreateCell(i).SetCellValue(columnValue);
                        row.Height = 350;
                    }
                    // A full block of maxRowsPerSheet rows fills this sheet; otherwise only the
                    // remaining tempCount rows are written.
                    if (tempCount >= maxRowsPerSheet)
                    {
                        for (int j = 0; j < maxRowsPerSheet; j++)
                        {
                            row = sheet.CreateRow(j + 1);
                            row.Height = 250;
                            for (int k = 0; k < table.Columns.Count; k++)
                            {
                                if (k == 0)
                                {
                                    row.CreateCell(k).SetCellValue("NO." + StringtoInt(table.Rows[j + index * maxRowsPerSheet][k].ToString().Substring(3)).ToString());
                                    sheet.SetColumnWidth(k, 2000 + 560);
                                }
                                else
                                {
                                    row.CreateCell(k).SetCellValue(table.Rows[j + index * maxRowsPerSheet][k].ToString());
                                    if (k == 4)
                                        sheet.SetColumnWidth(k, 3800 + 808);
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < tempCount; j++)
                        {
                            row = sheet.CreateRow(j + 1);
                            row.Height = 250;
                            for (int k = 0; k < table.Columns.Count; k++)
                            {
                                if (k == 0)
                                {
                                    row.CreateCell(k).SetCellValue("NO." + StringtoInt(table.Rows[j + index * maxRowsPerSheet][k].ToString().Substring(3)).ToString());
                                    sheet.SetColumnWidth(k, 2000 + 560);
                                }
                                else
                                {
                                    row.CreateCell(k).SetCellValue(table.Rows[j + index * maxRowsPerSheet][k].ToString());
                                    if (k == 4)
                                        sheet.SetColumnWidth(k, 3800 + 808);
                                }
                            }
                        }
                        // This extra decrement after the partial last sheet, together with the one
                        // below, ends the loop: for 130000 rows sheetCount goes 3, 2, 1, then -1.
                        // An exact multiple such as 120000 ends after two full sheets without
                        // reaching here.
                        sheetCount--;
                    }
                    index++;
                    tempCount -= maxRowsPerSheet;
                    sheetCount--;
                }
            }
        }

        private void EndButton_Click(object sender, EventArgs e)
        {
        }

        private void ConnTimer_Tick(object sender, EventArgs e)
        {

        }

        private void ConnTimer_Tick_1(object sender, EventArgs e)
        {
            // Each tick sends the frame ending 0x33, asking for a live reading, which
            // DataReceived_Process puts into the three large labels.
            byte[] buffer = new byte[8] { 0xAA, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x33 };
            try
            {
                serialPort1.Write(buffer, 0, 8);

            }
            catch (Exception)
            {
                // A failed write is treated as losing the device: polling stops, the display and
                // table are cleared, and the port is closed and removed from list.
                ConnTimer.Stop();
                ComTextBox.Text = "";
                OpenTextBox.Text = "";
                IsSuccessTextBox.Text = "";
                label4.Text = "0.00A";
                label5.Text = "0.00A";
                label6.Text = "0.00A";
                dt.Clear();
                progressBar1.Visible = false;
                ClosePort();
                if (list.Contains(serialPort1.PortName))
                    list.Remove(serialPort1.PortName);
                comports.Items.Clear();
                comports.Items.AddRange(list.ToArray());
                comports.Text = "";
                Console.WriteLine("异常4");
                // Then tries the first remaining port with the handshake and a 50 ms wait,
                // restarting polling only if it answers.
                if (list.Count > 0)
                {
                    serialPort1.PortName = list[0].ToString();
                    if (serialPort1.IsOpen)
                        ClosePort();

                    try
                    {
                        serialPort1.Open();


                        byte[] buffer1 = new byte[8] { 0xAA, 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x11 };
                        serialPort1.Write(buffer1, 0, 8);
                        Thread.Sleep(50);
                        if (connectStatus == 1)
                        {
                            if (!list.Contains(serialPort1.PortName))
                                list.Add(serialPort1.PortName);
                            ConnTimer.Enabled = true;
                            ConnTimer.Start();
                            OpenTextBox.Text = "串口打开";
                            IsSuccessTextBox.Text = "通信成功";
                            comports.SelectedItem = serialPort1.PortName;
                            ComTextBox.Text = comports.SelectedItem.ToString();
                            connectStatus = 0;
                        }
                    }
                    catch
                    {
                        // A port that cannot be opened is only logged; the timer stays stopped.
                        Console.WriteLine("异常z");
                    }
                }
            }
        }

        private void SaveYes_Click(object sender, EventArgs e)
        {
        }

        private void SaveNo_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The menu items only forward to the matching button handlers, so both paths behave the
        /// same.
        /// </summary>
        private void SaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            button6_Click(sender, e);
        }

        private void OutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OutButton_Click(sender, e);
        }

        private void ReadToolStripMenuItem_Click(object sender, EventArgs e)
        {

            ReadButton_Click(sender, e);
        }

        private void ClearToolStripMenuItem_Click(object sender, EventArgs e)
        {

            ClearButton_Click(sender, e);
        }

        private void NowVersionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The version panel is shown in place on the form; VersionButton_Click hides it again.
            VersionPanel.Visible = true;
        }

        private void VersionButton_Click(object sender, EventArgs e)
        {
            VersionPanel.Visible = false;
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void ConnectButton_Click_1(object sender, EventArgs e)
        {
            
        }
        //强制断开后通过下拉选择来切换后使用的串口
        private void comports_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Lets the user switch ports by picking one in the combo box, then confirms the choice
            // with the handshake.
            if (comports.SelectedItem==null ||comports.Items == null)
            {
                return;
            }
            // Selecting the port already in use does nothing. Code elsewhere sets SelectedItem to
            // the current PortName, and this check keeps that from reopening the port.
            if (comports.SelectedItem.Equals(serialPort1.PortName))
                return;
            try
            {
                if (serialPort1.IsOpen)
                {
                    // A different open port is closed and the table cleared, since its records
                    // came from the old port.
                    if (!serialPort1.PortName.Equals(comports.SelectedItem))
                    {
                        dt.Clear();
                        ClosePort();
                    }
                        
                }

                // Same handshake as the probe, but with a 100 ms wait for the reply.
                byte[] buffer1 = new byte[8] { 0xAA, 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x11 };
                serialPort1.PortName = (string)comports.SelectedItem;
                serialPort1.Open();
                serialPort1.Write(buffer1, 0, 8);
                Thread.Sleep(100);
                // On a reply, polling starts and the status boxes show the new port.
                if (connectStatus == 1)
                {
                    ConnTimer.Enabled = true;
                    ConnTimer.Start();
                    comports.SelectedItem = serialPort1.PortName;
                    ComTextBox.Text = comports.SelectedItem.ToString();
                    OpenTextBox.Text = "串口打开";
                    IsSuccessTextBox.Text = "通信成功";
                    connectStatus = 0;
                }
                else
                {
                    // Without a reply, reports the failure, clears the table, closes the port and
                    // resets PortName to "-1".
                    connectStatus = 0;
                    ComTextBox.Text = "";
                    OpenTextBox.Text = "";
                    IsSuccessTextBox.Text = "";
                    MessageBox.Show("串口" + comports.SelectedItem?.ToString() + "连接异常", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    dt.Clear();
                    ClosePort();
                    serialPort1.PortName = "-1";
                }
            }
            catch
            {
                // Failures such as opening a busy port are only logged; the status boxes keep
                // their previous text.
                Console.WriteLine("异常5");
            }
        }
    }
}
