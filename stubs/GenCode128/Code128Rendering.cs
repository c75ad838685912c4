// Stand-in for GenCode128 (the CodeProject Code 128 barcode generator, namespace GenCode128), which
// no package registry serves. Only Code128Rendering.MakeBarcodeImage, the one member the project
// calls. Encodes with code set B (start B, data, modulo-103 checksum, stop) and draws the bars
// with System.Drawing.
using System;
using System.Drawing;

namespace GenCode128
{
    public static class Code128Rendering
    {
        // Element widths (bar, space, bar, space, bar, space[, bar]) of symbol values 0..106,
        // from the Code 128 symbology table. 104 = Start B, 106 = Stop.
        private static readonly string[] Patterns =
        {
            "212222","222122","222221","121223","121322","131222","122213","122312","132212","221213",
            "221312","231212","112232","122132","122231","113222","123122","123221","223211","221132",
            "221231","213212","223112","312131","311222","321122","321221","312212","322112","322211",
            "212123","212321","232121","111323","131123","131321","112313","132113","132311","211313",
            "231113","231311","112133","112331","132131","113123","113321","133121","313121","211331",
            "231131","213113","213311","213131","311123","311321","331121","312113","312311","332111",
            "314111","221411","431111","111224","111422","121124","121421","141122","141221","112214",
            "112412","122114","122411","142112","142211","241211","221114","413111","241112","134111",
            "111242","121142","121241","114212","124112","124211","411212","421112","421211","212141",
            "214121","412121","111143","111341","131141","114113","114311","411113","411311","113141",
            "114131","311141","411131","211412","211214","211232","2331112"
        };

        private const int StartB = 104, Stop = 106, QuietModules = 10;

        /// <summary>Symbol values for the data in code set B: start, data, checksum, stop.</summary>
        internal static int[] Encode(string data)
        {
            if (data == null) throw new ArgumentNullException("InputData");
            int[] codes = new int[data.Length + 3];
            codes[0] = StartB;
            int sum = StartB;
            for (int i = 0; i < data.Length; i++)
            {
                char c = data[i];
                if (c < 32 || c > 127)
                    throw new ArgumentException("Code 128 set B cannot encode character " + (int)c + " in \"" + data + "\"", "InputData");
                codes[i + 1] = c - 32;
                sum += (i + 1) * (c - 32);
            }
            codes[data.Length + 1] = sum % 103;
            codes[data.Length + 2] = Stop;
            return codes;
        }

        /// <summary>Draws the barcode of InputData; BarWeight is the width in pixels of the narrowest bar.</summary>
        public static Image MakeBarcodeImage(string InputData, int BarWeight, bool AddQuietZone)
        {
            if (BarWeight < 1) BarWeight = 1;
            int[] codes = Encode(InputData);
            int modules = 0;
            foreach (int code in codes)
                foreach (char w in Patterns[code]) modules += w - '0';
            int quiet = AddQuietZone ? QuietModules : 0;
            int width = (modules + 2 * quiet) * BarWeight;
            int height = Math.Max(50, width * 15 / 100);

            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                int x = quiet * BarWeight;
                foreach (int code in codes)
                {
                    string p = Patterns[code];
                    for (int e = 0; e < p.Length; e++)
                    {
                        int w = (p[e] - '0') * BarWeight;
                        if (e % 2 == 0) g.FillRectangle(Brushes.Black, x, 0, w, height);
                        x += w;
                    }
                }
            }
            return bmp;
        }
    }
}
