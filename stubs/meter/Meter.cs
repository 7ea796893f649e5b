// 三通道电流表的替身（stub）：不是真实设备，只为在没有电流表的机器上运行本程序。
// 在标准输入/输出上按电流表的串口协议应答（stubs/run.sh 用 socat 把它接到 /dev/ttyUSB<i> 上）。
// 存储的数据就是命令行给出的记录文件，每次请求都重新读取；文件不在时如同关机，什么也不回答。
// 记录文件每行一组，按行序编号 1、2、3…：I1 I2 I3 yy MM dd hh mm 电量，
// 电流写作 b1,b2,code，code 为协议中的十六进制代码（12,34,32 即 12.34A，100,0,0 即 OL）；# 开头的行和空行跳过。
using System;
using System.Collections.Generic;
using System.IO;

class Meter
{
    static Stream output;

    static void Main(string[] args)
    {
        Stream input = Console.OpenStandardInput();
        output = Console.OpenStandardOutput();
        //命令帧：AA p1 p2 p3 p4 p5 p6 CMD
        byte[] command = new byte[8];
        int n = 0;
        int b;
        while ((b = input.ReadByte()) >= 0)
        {
            if (b == 0xAA)
                n = 0;
            command[n++] = (byte)b;
            if (n == 8)
            {
                n = 0;
                if (command[0] == 0xAA)
                    Answer(args[0], command);
            }
        }
    }

    static void Answer(string path, byte[] command)
    {
        List<byte[]> groups = Load(path);
        if (groups == null)
            return;
        byte cmd = command[7];
        if (cmd == 0x55)
        {
            //读取第 first 到 last 组，每组一帧
            int first = command[1] * 10000 + command[2] * 100 + command[3];
            int last = command[4] * 10000 + command[5] * 100 + command[6];
            for (int g = Math.Max(first, 1); g <= last && g <= groups.Count; g++)
                Send(groups[g - 1], cmd);
            return;
        }
        byte[] frame = new byte[20];
        frame[0] = 0xAA;
        if (cmd == 0x22)
            PutGroup(frame, groups.Count);
        else if (cmd == 0x33 && groups.Count > 0)
            Array.Copy(groups[groups.Count - 1], 1, frame, 1, 9);
        else if (cmd != 0x11 && cmd != 0x33)
            return;
        Send(frame, cmd);
    }

    static void Send(byte[] frame, byte cmd)
    {
        frame[19] = cmd;
        output.Write(frame, 0, 20);
        output.Flush();
    }

    //组号写作三个百进制位，放在第 15–17 字节
    static void PutGroup(byte[] frame, int number)
    {
        frame[15] = (byte)(number / 10000);
        frame[16] = (byte)(number / 100 % 100);
        frame[17] = (byte)(number % 100);
    }

    static List<byte[]> Load(string path)
    {
        if (!File.Exists(path))
            return null;
        List<byte[]> groups = new List<byte[]>();
        foreach (string text in File.ReadAllLines(path))
        {
            string line = text.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            string[] fields = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            byte[] frame = new byte[20];
            frame[0] = 0xAA;
            for (int c = 0; c < 3; c++)
            {
                string[] current = fields[c].Split(',');
                frame[1 + 3 * c] = byte.Parse(current[0]);
                frame[2 + 3 * c] = byte.Parse(current[1]);
                frame[3 + 3 * c] = Convert.ToByte(current[2], 16);
            }
            for (int k = 0; k < 5; k++)
                frame[10 + k] = byte.Parse(fields[3 + k]);
            PutGroup(frame, groups.Count + 1);
            frame[18] = byte.Parse(fields[8]);
            groups.Add(frame);
        }
        return groups;
    }
}
