/*
 * Lets the tests drive the real Form1 on a live X display. Start shows it as Program does. Get,
 * Set and Call reach its private fields and methods by reflection. Pump keeps the UI message loop
 * running while a test waits for a condition. Dialogs works through that same loop, so it acts
 * only while a test is pumping or a modal box runs its own loop. PlugMeter and Unplug attach and
 * detach an extra meter on a pseudo-terminal through socat, whose /dev link exists until socat
 * exits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

//测试共用 X 显示和 /dev/ttyUSB*，依次运行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsFormsApp1.Tests
{
    //测试辅助：像 Program 那样创建并显示 Form1，读写它的私有成员，等待时处理消息，关闭弹出的对话框，接上或拔掉电流表替身
    static class Harness
    {
        /// <summary>
        /// Six directories above the test binaries' folder; the other paths join src/... and
        /// stubs/... onto it, using it as the repository root.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../.."));
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static Form1 Start()
        {
            Form1 form = new Form1();
            form.Show();
            // Handles the messages queued while showing the form before a test reads it.
            Application.DoEvents();
            return form;
        }

        static FieldInfo Field(Type type, string name)
        {
            // Type.GetField does not return private fields declared on a base class, so each level
            // is searched on its own, most-derived first; a name found nowhere throws
            // MissingFieldException.
            for (; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (field != null)
                    return field;
            }
            throw new MissingFieldException(name);
        }

        public static T Get<T>(object target, string name)
        {
            return (T)Field(target.GetType(), name).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            Field(target.GetType(), name).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            // Looks up by name only, so an overloaded name makes GetMethod throw
            // AmbiguousMatchException; exceptions thrown by the method arrive wrapped in
            // TargetInvocationException.
            return target.GetType().GetMethod(name, Members).Invoke(target, args);
        }

        //处理消息直到条件成立，超时返回 false
        public static bool Pump(Func<bool> done, int milliseconds = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The condition is checked before any waiting, so a condition that already holds
            // returns at once; otherwise it is rechecked about every 10 ms until the limit,
            // roughly 500 checks for the default 5000 ms.
            while (!done())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static void Wait(int milliseconds)
        {
            // The condition never holds, so this always pumps messages for the full time, and the
            // false result is dropped.
            Pump(() => false, milliseconds);
        }

        //测试目录中的记录文件复制到临时文件，测试可以删除它
        public static string CopyRecords(string name)
        {
            // GetTempFileName already creates an empty file, hence the overwrite flag on the copy.
            string path = Path.GetTempFileName();
            File.Copy(Path.Combine(Root, "src/C__winform_example_2/WindowsFormsApp1.Tests/meters", name), path, true);
            return path;
        }

        //接上第 i 台电流表替身，与 stubs/run.sh 同样的 socat 命令
        public static Process PlugMeter(int i, string records)
        {
            // socat creates a pseudo-terminal linked as /dev/ttyUSB<i> and connects its other end
            // to Meter.exe under mono, which gets the records file as its argument.
            Process socat = Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=/dev/ttyUSB" + i + " \"EXEC:mono " + Root + "/stubs/build/Meter.exe " + records + "\"") { UseShellExecute = false });
            // Waits up to the default 5 s for the link to appear; the result is not checked.
            Pump(() => File.Exists("/dev/ttyUSB" + i));
            return socat;
        }

        public static void Unplug(Process socat)
        {
            // An exited socat needs no stopping, so tests can call this in their body and again in
            // finally.
            if (socat.HasExited)
                return;
            //SIGTERM：socat 退出时删除 /dev/ttyUSB<i> 链接
            Process.Start("kill", socat.Id.ToString()).WaitForExit();
            // Returns only after socat has finished, so its cleanup is done before the caller goes
            // on.
            socat.WaitForExit();
        }
    }

    //在等待期间出现的对话框：消息框记下文字并以 Answer 关闭；保存对话框填入 SaveAs 并确定
    sealed class Dialogs : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        public DialogResult Answer = DialogResult.OK;
        public string SaveAs;
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread through the message loop, so it can touch
        /// open forms, but it fires only while messages are processed.
        /// </summary>
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 20 };

        public Dialogs()
        {
            timer.Tick += delegate
            {
                // The list is copied first, because closing a form changes Application.OpenForms
                // during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    // Matched by the runtime type names and private fields of the message box and
                    // file dialog forms in Mono's WinForms, which the tests run on.
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        Texts.Add(Harness.Get<string>(form, "msgbox_text"));
                        // Setting DialogResult on a modal form closes it, and the blocked Show
                        // call returns this value.
                        form.DialogResult = Answer;
                    }
                    else if (form.GetType().Name == "DialogForm" && SaveAs != null)
                    {
                        // The visible form belongs to the file dialog object held in its owner
                        // field; filling that object's name box and clicking its button accepts
                        // SaveAs as the target.
                        object dialog = Harness.Get<object>(form, "owner");
                        Harness.Get<ComboBox>(dialog, "fileNameComboBox").Text = SaveAs;
                        Harness.Get<Button>(dialog, "openSaveButton").PerformClick();
                    }
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
