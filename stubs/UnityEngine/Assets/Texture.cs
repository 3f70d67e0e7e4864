// Stand-in for the Unity engine's Texture, Texture2D and their enums (not the engine): plain holders of size and bytes.
using System;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }

    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        protected int _width;
        protected int _height;

        public virtual int width { get { return _width; } set { _width = value; } }
        public virtual int height { get { return _height; } set { _height = value; } }
        public TextureWrapMode wrapMode { get; set; }
        public FilterMode filterMode { get; set; }
    }

    public class Texture2D : Texture
    {
        private static readonly byte[] _blankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
        private byte[] _bytes;

        public Texture2D(int width, int height)
        {
            _width = width;
            _height = height;
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
        {
            format = textureFormat;
        }

        internal Texture2D() : this(2, 2) { }

        public TextureFormat format { get; private set; } = TextureFormat.RGBA32;

        /// <summary>
        /// Only the width and height are read, from a PNG header or a JPEG start-of-frame segment,
        /// and the bytes are kept. No pixels are decoded, unlike Unity.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24)
            {
                return false;
            }
            if (data[0] == 0x89 && data[1] == 0x50 && data[2] == 0x4E && data[3] == 0x47)
            {
                _width = ReadInt32BigEndian(data, 16);
                _height = ReadInt32BigEndian(data, 20);
                _bytes = data;
                return true;
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length && data[i] == 0xFF)
                {
                    byte marker = data[i + 1];
                    int length = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        _height = (data[i + 5] << 8) | data[i + 6];
                        _width = (data[i + 7] << 8) | data[i + 8];
                        _bytes = data;
                        return true;
                    }
                    i += 2 + length;
                }
            }
            return false;
        }

        public byte[] EncodeToPNG()
        {
            // Gives back the loaded PNG bytes, or else a fixed stored image, rather than encoding
            // the current pixels as Unity does.
            return _bytes != null && _bytes[0] == 0x89 ? (byte[])_bytes.Clone() : (byte[])_blankPng.Clone();
        }

        public void Apply() { }

        private static int ReadInt32BigEndian(byte[] data, int offset)
        {
            return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
        }
    }
}
