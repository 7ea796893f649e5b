/*
 * Checks the rules behind the features directly on Form1's private members instead of through a
 * full user flow: dwjx decoding, the bytes of a read request, when a read counts as finished, and
 * how ExportSheet splits rows over sheets. Sink moves the form's serial port to a one-way socat
 * pty whose output lands in a temp file. Requests can then be inspected byte by byte, and no meter
 * ever answers; the progress test feeds reply frames in by hand.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;
using static WindowsFormsApp1.Tests.Harness;

namespace WindowsFormsApp1.Tests
{
    //各项功能所依赖的规则
    public class RuleTests
    {
        [Fact]
        public void DwjxDecodesEveryCodeAndOL()
        {
            using (Form1 form = new Form1())
            {
                // dwjx takes two bytes and a unit code: 12 and 34 with 0x32 give 12.34A, and the
                // code moves the decimal point and picks the unit.
                Func<int, string> decode = code => (string)Call(form, "dwjx", (byte)12, (byte)34, (byte)code);
                Assert.Equal(new[] { "12.34kA", "1234A", "123.4A", "12.34A", "1.234A", "1234mA", "123.4mA", "12.34mA", "OL" },
                    new[] { 0x22, 0x30, 0x31, 0x32, 0x33, 0x40, 0x41, 0x42, 0x50 }.Select(decode));
                // A first byte of 100 gives OL whatever the code.
                Assert.Equal("OL", Call(form, "dwjx", (byte)100, (byte)0, (byte)0));
            }
        }

        //Form1 改接到一个只把收到的字节写进文件的串口（socat 单向），不回答
        sealed class Sink : IDisposable
        {
            /// <summary>
            /// Field initializers run before the constructor body, so the form has already started
            /// and connected to a meter before its port is moved.
            /// </summary>
            public readonly Form1 Form = Start();
            public readonly Dialogs Dialogs = new Dialogs();
            public readonly string Capture = Path.GetTempFileName();
            readonly Process socat;

            public Sink()
            {
                // -u copies only from the pty to the file; nothing is written back, so the form
                // never gets a reply.
                socat = Process.Start(new ProcessStartInfo("socat", "-u pty,raw,echo=0,link=/dev/ttyUSB3 OPEN:" + Capture + ",append") { UseShellExecute = false });
                Pump(() => File.Exists("/dev/ttyUSB3"));
                // ClosePort drops the form's current meter, and the same SerialPort object is then
                // reopened on the capture pty.
                Call(Form, "ClosePort");
                SerialPort port = Get<SerialPort>(Form, "serialPort1");
                port.PortName = "/dev/ttyUSB3";
                port.Open();
            }

            //读取 min-max 组 → 确定，返回写出的字节
            public byte[] Request(string min, string max)
            {
                // Only bytes written after this length belong to this request.
                long before = new FileInfo(Capture).Length;
                Get<TextBox>(Form, "MinTextBox").Text = min;
                Get<TextBox>(Form, "MaxTextBox").Text = max;
                // Calls the Yes handler directly, skipping the Read click and its wait for the
                // group count; the tests set maxGroupNumber themselves instead.
                Call(Form, "YesButton_Click", null, EventArgs.Empty);
                // Writes reach the file through socat asynchronously, hence the pause.
                Wait(200);
                return File.ReadAllBytes(Capture).Skip((int)before).ToArray();
            }

            public void Dispose()
            {
                Form.Dispose();
                Dialogs.Dispose();
                Unplug(socat);
                File.Delete(Capture);
            }
        }

        [Fact]
        public void ReadRequestEncodesGroupNumbersAndRefusesBadInput()
        {
            using (Sink sink = new Sink())
            {
                // Set large so that the encoding cases pass the range check.
                Set(sink.Form, "maxGroupNumber", 999999);
                // Each group number is sent as three base-100 digits between 0xAA and 0x55: 12345
                // becomes 1, 23, 45 and 123456 becomes 12, 34, 56.
                Assert.Equal(new byte[] { 0xAA, 0, 0, 7, 0, 0, 42, 0x55 }, sink.Request("7", "42"));
                Assert.Equal(new byte[] { 0xAA, 0, 1, 23, 0, 45, 67, 0x55 }, sink.Request("123", "4567"));
                Assert.Equal(new byte[] { 0xAA, 1, 23, 45, 12, 34, 56, 0x55 }, sink.Request("12345", "123456"));
                Set(sink.Form, "maxGroupNumber", 4);
                // Each refused input sends nothing: max 5 over 4 stored, min above max, min 0, and
                // a non-number; their messages follow in the same order.
                Assert.Empty(sink.Request("1", "5"));
                Assert.Empty(sink.Request("3", "2"));
                Assert.Empty(sink.Request("0", "2"));
                Assert.Empty(sink.Request("a", "2"));
                Assert.Equal(new[] { "超出范围，最大组数为4请重新输入", "输入异常，请重新输入", "输入的最小值应大于0，请重新输入", "输入异常，请重新输入" }, sink.Dialogs.Texts);
                //全部：电流表没有存储数据（0 组）时照样发出 1-0 组的请求
                Set(sink.Form, "maxGroupNumber", 0);
                Get<RadioButton>(sink.Form, "AllRadioButton").Checked = true;
                // With All chosen, the empty range boxes still give a request.
                Assert.Equal(new byte[] { 0xAA, 0, 0, 1, 0, 0, 0, 0x55 }, sink.Request("", ""));
            }
        }

        [Fact]
        public void ProgressCompletesExactlyAtTheLastGroup()
        {
            using (Sink sink = new Sink())
            {
                // Three groups are requested, so only the frame carrying group 3 may end the read.
                Set(sink.Form, "maxGroupNumber", 3);
                sink.Request("1", "3");
                ProgressBar progress = Get<ProgressBar>(sink.Form, "progressBar1");
                for (byte group = 1; group <= 3; group++)
                {
                    // No box yet and Read still disabled show that groups 1 and 2 do not end the
                    // read early.
                    Assert.Empty(sink.Dialogs.Texts);
                    Assert.False(Get<Button>(sink.Form, "ReadButton").Enabled);
                    // The form's public receive buffer is filled as one reply frame, laid out as
                    // the meter writes it: 0xAA start, unit code 0x32, group number in byte 17 and
                    // the read command 0x55 in byte 19.
                    byte[] frame = sink.Form.Com_dataframe;
                    frame[0] = 0xAA;
                    frame[3] = 0x32;
                    frame[17] = group;
                    frame[19] = 0x55;
                    // Processes the buffer directly, because no serial data ever arrives through
                    // Sink.
                    Call(sink.Form, "DataReceived_Process", (object)null);
                    Wait(100);
                }
                Assert.Equal(new[] { "数据读取完毕" }, sink.Dialogs.Texts);
                Assert.Equal(3, progress.Value);
                Assert.True(Get<Button>(sink.Form, "ReadButton").Enabled);
            }
        }

        [Fact]
        public void ExportSheetStartsANewSheetAtTheRowLimit()
        {
            DataTable table = new DataTable();
            foreach (string column in new[] { "组数", "一路电流", "二路电流", "三路电流", "时间", "电量" })
                table.Columns.Add(column, typeof(string));
            for (int group = 1; group <= 5; group++)
                table.Rows.Add("NO.00000" + group, "1A", "2A", "3A", "2024/04/19/10:30", "80");
            using (Form1 form = new Form1())
            using (Dialogs dialogs = new Dialogs())
            {
                IWorkbook one = new XSSFWorkbook();
                // With a per-sheet limit of 5, all five rows fit: one sheet with the header and
                // rows 1 to 5, and no message.
                Call(form, "ExportSheet", one, table, 5, 5);
                Assert.Equal(1, one.NumberOfSheets);
                Assert.Equal(5, one.GetSheetAt(0).LastRowNum);
                Assert.Empty(dialogs.Texts);
                IWorkbook three = new XSSFWorkbook();
                // A limit of 2 gives sheets holding 2, 2 and 1 rows, each under its own header,
                // plus one message naming the sheet count.
                Call(form, "ExportSheet", three, table, 5, 2);
                Assert.Equal(new[] { "数据量过大以分3个sheet进行保存" }, dialogs.Texts);
                Assert.Equal(new[] { 2, 2, 1 }, Enumerable.Range(0, three.NumberOfSheets).Select(i => three.GetSheetAt(i).LastRowNum));
                Assert.Equal("组数", three.GetSheetAt(2).GetRow(0).GetCell(0).StringCellValue);
                // NO.000005 is exported as NO.5, as in the saved-file test.
                Assert.Equal("NO.5", three.GetSheetAt(2).GetRow(1).GetCell(0).StringCellValue);
            }
        }
    }
}
