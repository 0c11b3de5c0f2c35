// The shared memory BuyBox.cs writes for the external BuyBox program: a named memory map on Windows;
// where named maps don't exist (Linux), a memory-mapped file of that name in the temp folder.
using System;
using System.IO;
using System.IO.MemoryMappedFiles;

public class Win32Mess
{
    private MemoryMappedFile map;
    private MemoryMappedViewAccessor view;
    private long size;

    public void Init(string name, uint size)
    {
        Close();
        this.size = size;
        if (OperatingSystem.IsWindows())
        {
            map = MemoryMappedFile.CreateOrOpen(name, size);
        }
        else
        {
            string path = Path.Combine(Path.GetTempPath(), name);
            long capacity = File.Exists(path) && new FileInfo(path).Length >= size ? 0 : size;
            map = MemoryMappedFile.CreateFromFile(path, FileMode.OpenOrCreate, null, capacity, MemoryMappedFileAccess.ReadWrite);
        }
        view = map.CreateViewAccessor(0, size);
    }

    /// <summary>
    /// Puts count chars of buf (from offset) at the start of the map as UTF-16, then a 0 char;
    /// what doesn't fit in the map is cut off. The first char goes in last, so a reader waiting for
    /// a non-0 first char sees the whole message.
    /// </summary>
    public void Write(char[] buf, int offset, int count)
    {
        if (view == null)
        {
            return;
        }
        int max = (int)(size / 2) - 1;
        if (count > max)
        {
            count = max;
        }
        if (count <= 0)
        {
            return;
        }
        view.WriteArray(2, buf, offset + 1, count - 1);
        view.Write(count * 2L, '\0');
        view.Write(0, buf[offset]);
        view.Flush();
    }

    public void Close()
    {
        if (view != null)
        {
            view.Dispose();
            view = null;
        }
        if (map != null)
        {
            map.Dispose();
            map = null;
        }
    }
}
