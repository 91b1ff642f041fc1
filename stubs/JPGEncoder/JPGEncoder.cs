// Replacement for the JPGEncoder script: encodes a texture (bottom row first, as the engine keeps it)
// to JPEG bytes at the given quality, on BitMiracle.LibJpeg.NET.
using System.IO;
using BitMiracle.LibJpeg;
using UnityEngine;

public class JPGEncoder
{
    readonly Texture2D _texture;
    readonly int _quality;
    byte[] _bytes;
    public bool isDone { get; private set; }

    public JPGEncoder(Texture2D texture, float quality)
    {
        _texture = texture;
        _quality = (int)quality;
    }

    public void doEncoding()
    {
        int w = _texture.width, h = _texture.height;
        Color32[] pixels = _texture.GetPixels32();
        var rows = new SampleRow[h];
        for (int row = 0; row < h; row++)
        {
            var line = new byte[w * 3];
            for (int x = 0; x < w; x++)
            {
                Color32 c = pixels[(h - 1 - row) * w + x];
                line[x * 3] = c.r;
                line[x * 3 + 1] = c.g;
                line[x * 3 + 2] = c.b;
            }
            rows[row] = new SampleRow(line, w, 8, 3);
        }
        using (var image = new JpegImage(rows, Colorspace.RGB))
        using (var stream = new MemoryStream())
        {
            image.WriteJpeg(stream, new CompressionParameters { Quality = _quality });
            _bytes = stream.ToArray();
        }
        isDone = true;
    }

    public byte[] GetBytes() { return _bytes; }
}
