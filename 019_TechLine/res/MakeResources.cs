// Writes the blank placeholder resources of 019 TechLine (the originals are not in the repo):
// locked.gif (lock-mode icon), WaveRect.cur (cursor over the K-line area) and the image
// entries of TechLineControl.resources / ToolBarControl.resources.
// Build and run with Mono:  mcs -r:System.Drawing.dll MakeResources.cs && mono MakeResources.exe
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;

class MakeResources
{
    static Bitmap Blank(int w, int h)
    {
        Bitmap b = new Bitmap(w, h, PixelFormat.Format32bppArgb);
        using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.Transparent);
        return b;
    }

    static void Main()
    {
        using (Bitmap b = Blank(16, 16)) b.Save("locked.gif", ImageFormat.Gif);
        File.WriteAllBytes("WaveRect.cur", Cursor32());
        using (ResourceWriter w = new ResourceWriter("TechLineControl.resources"))
        {
            w.AddResource("btnSetting.Image", Blank(16, 16));
            w.AddResource("btnSetSmall.Image", Blank(16, 16));
        }
        using (ResourceWriter w = new ResourceWriter("ToolBarControl.resources"))
        {
            w.AddResource("btnZoomOut.Image", Blank(16, 16));
            w.AddResource("btnZoomIn.Image", Blank(16, 16));
            w.AddResource("btnSetting.Image", Blank(16, 16));
        }
    }

    // A 32x32 monochrome .cur: a thin cross, hot spot in the middle.
    static byte[] Cursor32()
    {
        MemoryStream m = new MemoryStream();
        BinaryWriter w = new BinaryWriter(m);
        int size = 40 + 8 + 128 + 128;
        w.Write((short)0); w.Write((short)2); w.Write((short)1);                 // CURSORDIR
        w.Write((byte)32); w.Write((byte)32); w.Write((byte)2); w.Write((byte)0);  // entry
        w.Write((short)15); w.Write((short)15); w.Write(size); w.Write(6 + 16);
        w.Write(40); w.Write(32); w.Write(64); w.Write((short)1); w.Write((short)1); // BITMAPINFOHEADER
        w.Write(0); w.Write(128 + 128); w.Write(0); w.Write(0); w.Write(2); w.Write(0);
        w.Write(0); w.Write(0xFFFFFF);                                              // palette
        for (int y = 31; y >= 0; y--)                                               // XOR mask
            for (int x = 0; x < 32; x += 8)
            {
                byte v = 0;
                for (int k = 0; k < 8; k++)
                    if (x + k == 15 || y == 15) v |= (byte)(0x80 >> k);
                w.Write(v);
            }
        for (int y = 31; y >= 0; y--)                                               // AND mask
            for (int x = 0; x < 32; x += 8)
            {
                byte v = 0;
                for (int k = 0; k < 8; k++)
                    if (!(x + k == 15 || y == 15)) v |= (byte)(0x80 >> k);
                w.Write(v);
            }
        w.Flush();
        return m.ToArray();
    }
}
