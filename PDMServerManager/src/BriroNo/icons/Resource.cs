using System.Drawing;
using System.IO;

namespace BriroNo.icons
{
    /// <summary>
    /// The manager's icons. The art is not part of the sources, so each is a plain 32x32
    /// placeholder made here: the program and help icons are blank (transparent), the status
    /// icons a plain green or red square.
    /// </summary>
    internal class Resource
    {
        private static Icon renvonixLg;
        private static Icon greenIcon;
        private static Icon redIcon;
        private static Icon helpIcon;

        internal static Icon renvonix_lg
        {
            get { return renvonixLg ?? (renvonixLg = makeIcon(Color.Transparent)); }
        }

        internal static Icon green
        {
            get { return greenIcon ?? (greenIcon = makeIcon(Color.Green)); }
        }

        internal static Icon red
        {
            get { return redIcon ?? (redIcon = makeIcon(Color.Red)); }
        }

        internal static Icon help
        {
            get { return helpIcon ?? (helpIcon = makeIcon(Color.Transparent)); }
        }

        /// <summary>
        /// An .ico image of one 32x32 32-bit entry filled with the color.
        /// </summary>
        private static Icon makeIcon(Color color)
        {
            const int size = 32;
            int maskSize = size * size / 8;
            int imageSize = 40 + size * size * 4 + maskSize;
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            // icon directory with one entry
            writer.Write((short)0); writer.Write((short)1); writer.Write((short)1);
            writer.Write((byte)size); writer.Write((byte)size); writer.Write((byte)0); writer.Write((byte)0);
            writer.Write((short)1); writer.Write((short)32); writer.Write(imageSize); writer.Write(6 + 16);
            // bitmap header (height counts the image and its mask)
            writer.Write(40); writer.Write(size); writer.Write(size * 2); writer.Write((short)1); writer.Write((short)32);
            writer.Write(0); writer.Write(size * size * 4 + maskSize); writer.Write(0); writer.Write(0); writer.Write(0); writer.Write(0);
            for (int i = 0; i < size * size; i++)
            {
                writer.Write(color.B); writer.Write(color.G); writer.Write(color.R); writer.Write(color.A);
            }
            writer.Write(new byte[maskSize]);
            writer.Flush();
            stream.Position = 0;
            return new Icon(stream);
        }
    }
}
