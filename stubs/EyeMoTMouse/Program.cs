// Stand-in for the eye-tracker helper EyeMoTMouse.exe (a device; not rebuilt). It speaks the
// helper's protocol on standard input and output: "StartUp" when it starts; on "mouse_on" it
// prints "0" and from then on "10" (eyes seen) 30 times a second; on "mouse_off" it prints "1"
// and stops the "10"s; on "exit" it ends. It moves no pointer.
using System;
using System.Threading;

static class Program
{
    static volatile bool mouseOn;
    static readonly object output = new object();

    static void Print(string line)
    {
        lock (output)
        {
            Console.WriteLine(line);
            Console.Out.Flush();
        }
    }

    static int Main(string[] args)
    {
        new Thread(() =>
        {
            while (true)
            {
                Thread.Sleep(1000 / 30);
                if (mouseOn) Print("10");
            }
        }) { IsBackground = true }.Start();

        Print("StartUp");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            switch (line.Trim())
            {
                case "mouse_on":
                    Print("0");
                    mouseOn = true;
                    break;
                case "mouse_off":
                    mouseOn = false;
                    Print("1");
                    break;
                case "exit":
                    return 0;
            }
        }
        return 0;
    }
}
