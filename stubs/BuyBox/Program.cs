// Stand-in of the external purchase program BuyBox for this build: it opens the shared memory
// that BuyBox.cs writes through Win32Mess ("BuyBox Share"; on Linux a file of that name in the temp
// folder) and prints each "Event=...|Params=...;" it reads. It never reports a purchase.
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Threading;

public static class Program
{
    public static int Main(string[] args)
    {
        string name = "BuyBox Share";
        int size = 2048;
        Console.WriteLine("BuyBox stand-in started " + string.Join(" ", args));
        string path = Path.Combine(Path.GetTempPath(), name);
        while (!File.Exists(path) || new FileInfo(path).Length < size)
        {
            Thread.Sleep(20);
        }
        using (var map = MemoryMappedFile.CreateFromFile(path, FileMode.Open, null, size, MemoryMappedFileAccess.ReadWrite))
        using (var view = map.CreateViewAccessor(0, size))
        {
            char[] chars = new char[size / 2];
            while (true)
            {
                int n = 0;
                while (n < chars.Length && (chars[n] = view.ReadChar(n * 2)) != '\0')
                {
                    n++;
                }
                if (n > 0)
                {
                    // The message is consumed: the first char goes back to 0, so the same text sent again is seen again.
                    view.Write(0, '\0');
                    foreach (string message in new string(chars, 0, n).Split(';', StringSplitOptions.RemoveEmptyEntries))
                    {
                        Console.WriteLine(message + ";");
                    }
                    Console.Out.Flush();
                }
                Thread.Sleep(10);
            }
        }
    }
}
