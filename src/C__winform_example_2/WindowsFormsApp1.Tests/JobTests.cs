/*
 * Drives each user-facing feature end to end through the real Form1. Every test starts the form
 * with Harness.Start and works its controls by their private field names. It pumps messages until
 * the expected state appears, then reads the results from the status boxes, the DataTable behind
 * the grid, and the texts collected by Dialogs. The meters on /dev/ttyUSB0 and /dev/ttyUSB1 must
 * be running before the tests start. Tests that need a third one plug it on /dev/ttyUSB2 and
 * unplug it in finally, so a failed assertion does not leave the link for later tests.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using Xunit;
using static WindowsFormsApp1.Tests.Harness;

namespace WindowsFormsApp1.Tests
{
    //每项功能一个测试：Form1 如 Program 所建并显示，接 stubs/run.sh 插上的 /dev/ttyUSB0（meter0.txt）和 /dev/ttyUSB1（meter1.txt）
    public class JobTests
    {
        const string Meter0 = "/dev/ttyUSB0";
        const string Meter1 = "/dev/ttyUSB1";
        /// <summary>
        /// Used only by tests that plug a meter here themselves with PlugMeter(2, ...).
        /// </summary>
        const string OwnMeter = "/dev/ttyUSB2";

        static string Text(Form1 form, string control)
        {
            return Get<Control>(form, control).Text;
        }

        //在串口下拉框中选择
        static void Pick(Form1 form, string port)
        {
            Get<ComboBox>(form, "comports").SelectedItem = port;
            Application.DoEvents();
        }

        /// <summary>
        /// Port name, open state and communication result, in that order; all three are blank after
        /// a failed connection.
        /// </summary>
        static string[] Status(Form1 form)
        {
            return new[] { Text(form, "ComTextBox"), Text(form, "OpenTextBox"), Text(form, "IsSuccessTextBox") };
        }

        static string[] Rows(Form1 form)
        {
            // One string per row with its values joined by '|', e.g.
            // NO.000002|1.5kA|990.9A|7.25mA|2024/04/19/10:45|79.
            return Get<DataTable>(form, "dt").Rows.Cast<DataRow>().Select(row => string.Join("|", row.ItemArray)).ToArray();
        }

        //读取 → 读取 min-max 组（max 为 null 时选全部）→ 确定，等到数据读取完毕
        static void Read(Form1 form, Dialogs dialogs, string min, string max)
        {
            Get<Button>(form, "ReadButton").PerformClick();
            // Waits until the form has a stored-group count above zero and shows the read panel;
            // the count is what the range check below compares against.
            Assert.True(Pump(() => Get<int>(form, "maxGroupNumber") > 0 && Get<GroupBox>(form, "GetDataDialog").Visible));
            // With max null the All option is chosen, and the range boxes end up empty, since
            // setting Text to null clears a TextBox.
            Get<RadioButton>(form, max == null ? "AllRadioButton" : "ReadRadioButton").Checked = true;
            Get<TextBox>(form, "MinTextBox").Text = min;
            Get<TextBox>(form, "MaxTextBox").Text = max;
            // Cleared so that only the boxes from this read are compared.
            dialogs.Texts.Clear();
            Get<Button>(form, "YesButton").PerformClick();
            // A range past the stored count raises an error box instead of a read, so only
            // in-range or full reads are waited for; callers handle the other case themselves.
            if (max == null || int.Parse(max) <= Get<int>(form, "maxGroupNumber"))
                Assert.True(Pump(() => dialogs.Texts.Contains("数据读取完毕")));
        }

        [Fact]
        public void StartListsTheMetersAndConnectsTheFirst()
        {
            //一个打不开的端口（普通文件不是终端）：启动时跳过它，照常列出电流表
            File.WriteAllText("/dev/ttyUSB5", "");
            using (Form1 form = Start())
            {
                // The plain file only has to exist while the form lists ports at startup, so it is
                // removed at once and later tests do not see it.
                File.Delete("/dev/ttyUSB5");
                ComboBox ports = Get<ComboBox>(form, "comports");
                // Sorted before comparing, because the order in which the form lists ports is not
                // fixed.
                Assert.Equal(new[] { Meter0, Meter1 }, ports.Items.Cast<string>().OrderBy(port => port));
                // The form connects to whichever port is listed first.
                Assert.Equal(new[] { (string)ports.Items[0], "串口打开", "通信成功" }, Status(form));
                Assert.True(Get<SerialPort>(form, "serialPort1").IsOpen);
            }
        }

        [Fact]
        public void LabelsShowTheLiveCurrents()
        {
            using (Form1 form = Start())
            {
                Pick(form, Meter0);
                // The three labels match group 4 of meter0.txt, the last one (0.75A, 2.5A, 1.25A):
                // label4 holds the first current, label6 the second and label5 the third.
                Assert.True(Pump(() => Text(form, "label4") == "0.75A"));
                Assert.Equal("2.5A", Text(form, "label6"));
                Assert.Equal("1.25A", Text(form, "label5"));
            }
        }

        [Fact]
        public void ReadFillsTheGridWithTheStoredGroups()
        {
            using (Form1 form = Start())
            using (Dialogs dialogs = new Dialogs())
            {
                Pick(form, Meter0);
                // Groups 2 to 3 give two rows, and group numbers appear zero-padded to six digits.
                Read(form, dialogs, "2", "3");
                Assert.Equal(new[] { "NO.000002|1.5kA|990.9A|7.25mA|2024/04/19/10:45|79", "NO.000003|305mA|450.6mA|1.2A|2024/04/20/08:05|78" }, Rows(form));
                DataGridView grid = Get<DataGridView>(form, "DataGridView1");
                Assert.Equal("NO.000003", grid.Rows[1].Cells["Groups"].Value);
                Assert.Equal(new[] { "数据读取完毕" }, dialogs.Texts);
                // A full read replaces the earlier rows instead of adding to them: four rows, not
                // six.
                Read(form, dialogs, "1", null);
                Assert.Equal(4, grid.Rows.Count);
                Assert.Equal("NO.000004|0.75A|2.5A|1.25A|2024/04/21/09:00|77", Rows(form)[3]);
                // Group 5 is past the four stored, so Read returns without waiting; the pause lets
                // the error box appear and be answered.
                Read(form, dialogs, "1", "5");
                Wait(300);
                Assert.Equal(new[] { "超出范围，最大组数为4请重新输入" }, dialogs.Texts);
                // The refused request also leaves the table empty.
                Assert.Empty(Rows(form));
            }
        }

        [Fact]
        public void SaveWritesXlsxAndXls()
        {
            using (Form1 form = Start())
            using (Dialogs dialogs = new Dialogs())
            {
                //记下参数的 xdg-open 放在 PATH 最前面
                string bin = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
                // The script writes each argument on its own line, so an opened path shows up as
                // the file's whole content followed by one newline.
                File.WriteAllText(bin + "/xdg-open", "#!/bin/sh\nprintf '%s\\n' \"$@\" > " + bin + "/opened\n");
                Process.Start(new ProcessStartInfo("chmod", "+x " + bin + "/xdg-open") { UseShellExecute = false }).WaitForExit();
                // PATH is changed for the whole test process, so the form's request to open the
                // file finds this script first.
                Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
                Get<Button>(form, "SaveButton").PerformClick();
                // Saving while the grid is empty gives just the No Data box.
                Assert.Equal(new[] { "No Data" }, dialogs.Texts);
                Pick(form, Meter0);
                Read(form, dialogs, "1", null);
                foreach (string extension in new[] { ".xlsx", ".xls" })
                {
                    //.xlsx 答“是”打开文件，.xls 答“否”
                    dialogs.Answer = extension == ".xlsx" ? DialogResult.Yes : DialogResult.No;
                    // Dialogs types this name into the save dialog; its space and Chinese
                    // characters must survive into the file name and the xdg-open argument.
                    dialogs.SaveAs = Path.Combine(Path.GetTempPath(), "数据 " + Guid.NewGuid() + extension);
                    dialogs.Texts.Clear();
                    Get<Button>(form, "SaveButton").PerformClick();
                    Assert.Equal(new[] { "导出成功，是否立即打开？" }, dialogs.Texts);
                    if (dialogs.Answer == DialogResult.Yes)
                        Assert.True(Pump(() => File.Exists(bin + "/opened") && File.ReadAllText(bin + "/opened") == dialogs.SaveAs + "\n"));
                    using (FileStream file = File.OpenRead(dialogs.SaveAs))
                    {
                        ISheet sheet = WorkbookFactory.Create(file).GetSheetAt(0);
                        // The first row holds the six column captions.
                        Assert.Equal(new[] { "组数", "一路电流", "二路电流", "三路电流", "时间", "电量" }, sheet.GetRow(0).Cells.Select(cell => cell.StringCellValue));
                        // Group NO.000001 is written as NO.1 in the file, while the currents and
                        // the other values keep the grid's text.
                        Assert.Equal(new[] { "NO.1", "12.34A", "506A", "OL", "2024/04/19/10:30", "80" }, sheet.GetRow(1).Cells.Select(cell => cell.StringCellValue));
                        // LastRowNum is zero-based, so header row 0 plus four data rows gives 4.
                        Assert.Equal(4, sheet.LastRowNum);
                    }
                    File.Delete(dialogs.SaveAs);
                }
            }
        }

        [Fact]
        public void ClearEmptiesTheGrid()
        {
            using (Form1 form = Start())
            using (Dialogs dialogs = new Dialogs())
            {
                Pick(form, Meter0);
                Read(form, dialogs, "1", null);
                Get<Button>(form, "ClearButton").PerformClick();
                Assert.Empty(Rows(form));
                // Both the DataTable and the grid are emptied, and the progress bar goes back to
                // 0.
                Assert.Equal(0, Get<DataGridView>(form, "DataGridView1").Rows.Count);
                Assert.Equal(0, Get<ProgressBar>(form, "progressBar1").Value);
            }
        }

        [Fact]
        public void ExitButtonEndsTheProgram()
        {
            //先处理消息，让前面测试释放的窗体真正从 X 显示上关闭，下面只找得到子进程的“退出”
            Application.DoEvents();
            // The child runs stubs/run.sh with meter0.txt, followed by mono and the program's
            // assembly after --; the test checks that Exit ends that child process.
            Process program = Process.Start(new ProcessStartInfo("bash", string.Join(" ", Root + "/stubs/run.sh",
                Root + "/src/C__winform_example_2/WindowsFormsApp1.Tests/meters/meter0.txt", "--", "mono", typeof(Form1).Assembly.Location)) { UseShellExecute = false });
            try
            {
                //点击子进程窗口中的“退出”按钮（本进程此时没有窗口）
                string click = "for w in $(xdotool search --onlyvisible --name . 2>/dev/null); do [ \"$(xdotool getwindowname $w 2>/dev/null)\" = 退出 ] && xdotool mousemove --window $w 10 10 click 1 && exit 0; done; exit 1";
                // Retried for up to 30 s while the child starts and shows its window.
                Assert.True(Pump(() =>
                {
                    Process bash = Process.Start(new ProcessStartInfo("bash", "-c '" + click + "'") { UseShellExecute = false });
                    bash.WaitForExit();
                    return bash.ExitCode == 0;
                }, 30000));
                // After the click the child must end by itself within 10 s; if it does not,
                // finally kills it, so it does not outlive the test.
                Assert.True(program.WaitForExit(10000));
            }
            finally
            {
                if (!program.HasExited)
                    program.Kill();
            }
        }

        [Fact]
        public void VersionPanelShowsAndHides()
        {
            using (Form1 form = Start())
            {
                // The menu item shows the panel with the version text, and the panel's own button
                // hides it again.
                Get<ToolStripMenuItem>(form, "NowVersionToolStripMenuItem").PerformClick();
                Assert.True(Get<Panel>(form, "VersionPanel").Visible);
                Assert.Equal("当前版本：V2.0 更新时间：2024年4月19日", Text(form, "label7"));
                Get<Button>(form, "VersionButton").PerformClick();
                Assert.False(Get<Panel>(form, "VersionPanel").Visible);
            }
        }

        [Fact]
        public void PickingAPortConnectsItOrReportsNoAnswer()
        {
            // A private copy of meter1.txt, because this test deletes it.
            string records = CopyRecords("meter1.txt");
            Process meter = PlugMeter(2, records);
            try
            {
                using (Form1 form = Start())
                using (Dialogs dialogs = new Dialogs())
                {
                    // Picks whichever of the two running meters the form is not on, so the pick is
                    // a real switch.
                    string other = new[] { Meter0, Meter1 }.First(port => port != Text(form, "ComTextBox"));
                    Pick(form, other);
                    Assert.Equal(new[] { other, "串口打开", "通信成功" }, Status(form));
                    // Without its records file, the meter on /dev/ttyUSB2 stops answering, though
                    // its port still exists and opens.
                    File.Delete(records);
                    Pick(form, OwnMeter);
                    // Picking a silent port gives one error box naming it and clears all three
                    // status boxes.
                    Assert.Equal(new[] { "串口/dev/ttyUSB2连接异常" }, dialogs.Texts);
                    Assert.Equal(new[] { "", "", "" }, Status(form));
                }
            }
            finally
            {
                Unplug(meter);
            }
        }

        [Fact]
        public void LosingTheMeterConnectsTheNextOne()
        {
            Process meter = PlugMeter(2, CopyRecords("meter1.txt"));
            try
            {
                using (Form1 form = Start())
                {
                    Pick(form, OwnMeter);
                    Assert.Equal(OwnMeter, Text(form, "ComTextBox"));
                    // No device message is sent here, so the form has to notice the lost port by
                    // itself.
                    Unplug(meter);
                    ComboBox ports = Get<ComboBox>(form, "comports");
                    // Waits until the lost port is out of the list and a new connection has
                    // succeeded; which of the two remaining meters is chosen is not fixed.
                    Assert.True(Pump(() => !ports.Items.Contains(OwnMeter) && Text(form, "IsSuccessTextBox") == "通信成功"));
                    Assert.Contains(Text(form, "ComTextBox"), new[] { Meter0, Meter1 });
                    Assert.True(Get<SerialPort>(form, "serialPort1").IsOpen);
                }
            }
            finally
            {
                // Does nothing if the meter was already unplugged above.
                Unplug(meter);
            }
        }

        [Fact]
        public void DeviceChangeListsAnArrivalAndDropsARemoval()
        {
            Process meter = null;
            try
            {
                using (Form1 form = Start())
                {
                    // With the port closed first, any open port afterwards comes from handling the
                    // arrival message.
                    Call(form, "ClosePort");
                    meter = PlugMeter(2, CopyRecords("meter1.txt"));
                    //如 Windows 那样发来 WM_DEVICECHANGE / DBT_DEVICEARRIVAL
                    Call(form, "WndProc", Message.Create(form.Handle, 0x219, (IntPtr)0x8000, IntPtr.Zero));
                    // The new port is listed, and some port is opened and shown, not necessarily
                    // the new one.
                    Assert.Contains(OwnMeter, Get<ComboBox>(form, "comports").Items.Cast<string>());
                    SerialPort port = Get<SerialPort>(form, "serialPort1");
                    Assert.True(port.IsOpen);
                    Assert.Equal(port.PortName, Text(form, "ComTextBox"));
                    //连着另一台时拔掉它，如 Windows 那样发来 DBT_DEVICEREMOVECOMPLETE
                    Pick(form, Meter0);
                    Unplug(meter);
                    // Sent after socat has exited, so the port is really gone when the form
                    // handles the removal.
                    Call(form, "WndProc", Message.Create(form.Handle, 0x219, (IntPtr)0x8004, IntPtr.Zero));
                    Assert.DoesNotContain(OwnMeter, Get<ComboBox>(form, "comports").Items.Cast<string>());
                    // Removing a port the form is not using leaves its connection to Meter0 as it
                    // was.
                    Assert.Equal(new[] { Meter0, "串口打开", "通信成功" }, Status(form));
                    Assert.True(port.IsOpen);
                }
            }
            finally
            {
                // meter stays null if the form failed before plugging, so only a started socat is
                // stopped.
                if (meter != null)
                    Unplug(meter);
            }
        }
    }
}
