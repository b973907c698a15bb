// Stand-in for the console game, which is not here: it draws the screens a player sees in a run
// (diary menu, floor banners after a fade to black, the map, each dungeon's end, the inn) in
// plain shapes and text, white on black, with a Debian font. No game art.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;

namespace GameStandIn
{
    public static class GameScreens
    {
        public const int Width = 576;
        public const int Height = 432;
        public const string FontName = "Noto Sans CJK JP";

        public const int NumberFontSize = 60;
        public const int NameFontSize = 44;
        public const int MessageFontSize = 26;
        /// <summary>Right end of the floor number and left end of the floor name on the banner.</summary>
        public const int NumberRight = 127;
        public const int NameLeft = 155;
        public const int BannerCenterY = 151;

        public static readonly Rectangle MenuBox = new Rectangle(115, 130, 346, 138);
        public static readonly Rectangle MessageBox = new Rectangle(17, 302, 542, 113);
        public static readonly Rectangle NextBox = new Rectangle(357, 173, 138, 78);
        public static readonly Point MessageTextAt = new Point(40, 318);

        public static readonly Dictionary<string, string> MenuLabels = new Dictionary<string, string>
        {
            { "new", "メニュー（新規）" },
            { "has_empty", "メニュー（空き有）" },
            { "full", "メニュー（空き無）" },
        };

        static readonly Dictionary<(char, int), (Bitmap ink, int top)> glyphCache = new Dictionary<(char, int), (Bitmap, int)>();

        /// <summary>
        /// One glyph, cropped to its ink, and the ink's offset below the drawing origin (so glyphs
        /// keep one baseline).
        /// </summary>
        static (Bitmap ink, int top) Glyph(char c, int size)
        {
            lock (glyphCache)
            {
                if (glyphCache.TryGetValue((c, size), out var cached)) return cached;
                using (var canvas = new Bitmap(size * 2, size * 2, PixelFormat.Format32bppArgb))
                using (var g = Graphics.FromImage(canvas))
                using (var font = new Font(FontName, size, GraphicsUnit.Pixel))
                {
                    g.Clear(Color.Black);
                    g.TextRenderingHint = TextRenderingHint.AntiAlias;
                    g.DrawString(c.ToString(), font, Brushes.White, size / 2f, size / 4f, StringFormat.GenericTypographic);
                    int l = int.MaxValue, t = int.MaxValue, r = -1, b = -1;
                    for (int y = 0; y < canvas.Height; y++)
                        for (int x = 0; x < canvas.Width; x++)
                            if (canvas.GetPixel(x, y).R > 60)
                            {
                                l = Math.Min(l, x); t = Math.Min(t, y); r = Math.Max(r, x); b = Math.Max(b, y);
                            }
                    var glyph = r < 0
                        ? (null, 0)
                        : (canvas.Clone(new Rectangle(l, t, r - l + 1, b - t + 1), PixelFormat.Format32bppArgb), t - size / 4);
                    glyphCache[(c, size)] = glyph;
                    return glyph;
                }
            }
        }

        /// <summary>
        /// Draws text glyph by glyph with a fixed gap between inks, its origin at (x, y); returns
        /// the ink box. A space advances half the font size.
        /// </summary>
        public static Rectangle DrawText(Graphics g, string text, int size, int x, int y)
        {
            var gap = Math.Max(2, size / 11);
            Rectangle ink = Rectangle.Empty;
            foreach (var c in text)
            {
                var (bmp, top) = Glyph(c, size);
                if (bmp == null) { x += size / 2; continue; }
                var box = new Rectangle(x, y + top, bmp.Width, bmp.Height);
                g.DrawImageUnscaled(bmp, box.Location);
                ink = ink.IsEmpty ? box : Rectangle.Union(ink, box);
                x += bmp.Width + gap;
            }
            return ink;
        }

        public static Size MeasureText(string text, int size)
        {
            using (var bmp = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bmp))
            {
                var ink = DrawText(g, text, size, 0, 0);
                return ink.Size;
            }
        }

        /// <summary>A label's ink alone, white on black: the placeholder templates are made of this.</summary>
        public static Bitmap Label(string text, int size)
        {
            var s = MeasureText(text, size);
            var bmp = new Bitmap(s.Width, s.Height, PixelFormat.Format24bppRgb);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Black);
                var ink = DrawText(g, text, size, 0, 0);
                g.Clear(Color.Black);
                DrawText(g, text, size, -ink.X, -ink.Y);
            }
            return bmp;
        }

        /// <summary>A window (white frame on black) with its label centred in it.</summary>
        public static Bitmap Window(string text, int size, Size boxSize)
        {
            var bmp = new Bitmap(boxSize.Width, boxSize.Height, PixelFormat.Format24bppRgb);
            using (var g = Graphics.FromImage(bmp))
            {
                DrawWindow(g, text, size, new Rectangle(Point.Empty, boxSize));
            }
            return bmp;
        }

        static void DrawWindow(Graphics g, string text, int size, Rectangle box)
        {
            DrawFrame(g, box);
            using (var label = Label(text, size))
            {
                g.DrawImageUnscaled(label, box.X + (box.Width - label.Width) / 2, box.Y + (box.Height - label.Height) / 2);
            }
        }

        /// <summary>A black box with a 3-pixel white frame inside its bounds.</summary>
        static void DrawFrame(Graphics g, Rectangle box)
        {
            g.FillRectangle(Brushes.White, box);
            g.FillRectangle(Brushes.Black, Rectangle.Inflate(box, -3, -3));
        }

        static Bitmap NewScreen(out Graphics g)
        {
            var bmp = new Bitmap(Width, Height, PixelFormat.Format24bppRgb);
            g = Graphics.FromImage(bmp);
            g.Clear(Color.Black);
            return bmp;
        }

        public static Bitmap DiaryMenu(string variant)
        {
            var bmp = NewScreen(out var g);
            using (g)
            {
                DrawText(g, "ふういんの　にっき", 22, 190, 70);
                DrawWindow(g, MenuLabels[variant], 32, MenuBox);
            }
            return bmp;
        }

        /// <summary>
        /// Black screen with the floor banner: the number right-aligned, a gap, then the name.
        /// A number of 0 or less shows the name alone (villages and the inn).
        /// </summary>
        public static Bitmap Banner(int number, string name)
        {
            var bmp = NewScreen(out var g);
            using (g)
            {
                if (number > 0)
                {
                    var text = number.ToString();
                    var s = MeasureText(text, NumberFontSize);
                    DrawTextCentredY(g, text, NumberFontSize, NumberRight - s.Width);
                }
                DrawTextCentredY(g, name, NameFontSize, NameLeft);
            }
            return bmp;
        }

        static void DrawTextCentredY(Graphics g, string text, int size, int left)
        {
            using (var label = Label(text, size))
            {
                g.DrawImageUnscaled(label, left, BannerCenterY - label.Height / 2);
            }
        }

        /// <summary>
        /// The map of a floor: status line on top, rooms and corridors, the player; the message
        /// window at the bottom when a message is given.
        /// </summary>
        public static Bitmap Map(string status, int seed, string message = null)
        {
            var rnd = new Random(seed);
            var bmp = NewScreen(out var g);
            using (g)
            {
                DrawText(g, status, 20, 20, 6);
                using (var floor = new SolidBrush(Color.FromArgb(92, 74, 52)))
                using (var wall = new Pen(Color.FromArgb(70, 60, 45), 2))
                {
                    var rooms = new List<Rectangle>();
                    for (int i = 0; i < 4; i++)
                    {
                        var r = new Rectangle(30 + (i % 2) * 280 + rnd.Next(0, 60), 60 + (i / 2) * 170 + rnd.Next(0, 40),
                                              90 + rnd.Next(0, 80), 60 + rnd.Next(0, 40));
                        rooms.Add(r);
                        g.FillRectangle(floor, r);
                    }
                    g.DrawLine(wall, Center(rooms[0]), Center(rooms[1]));
                    g.DrawLine(wall, Center(rooms[0]), Center(rooms[2]));
                    g.DrawLine(wall, Center(rooms[1]), Center(rooms[3]));
                    var p = Center(rooms[rnd.Next(0, 4)]);
                    g.FillEllipse(Brushes.Gold, p.X - 6, p.Y - 6, 12, 12);
                    var st = Center(rooms[rnd.Next(0, 4)]);
                    g.FillRectangle(Brushes.SlateGray, st.X + 14, st.Y + 8, 12, 12);
                }
                if (message != null)
                {
                    DrawFrame(g, MessageBox);
                    DrawText(g, message, MessageFontSize, MessageTextAt.X, MessageTextAt.Y);
                }
            }
            return bmp;
        }

        /// <summary>The table mountain's last choice: status line and the すすむ window on black.</summary>
        public static Bitmap NextWindow(string status)
        {
            var bmp = NewScreen(out var g);
            using (g)
            {
                DrawText(g, status, 20, 20, 6);
                DrawWindow(g, "すすむ", 30, NextBox);
            }
            return bmp;
        }

        /// <summary>The screen darkened to the given brightness (1 = as is, 0 = black).</summary>
        public static Bitmap Darken(Bitmap src, float brightness)
        {
            var bmp = new Bitmap(src.Width, src.Height, PixelFormat.Format24bppRgb);
            using (var g = Graphics.FromImage(bmp))
            using (var attr = new ImageAttributes())
            {
                g.Clear(Color.Black);
                var m = new ColorMatrix { Matrix00 = brightness, Matrix11 = brightness, Matrix22 = brightness };
                attr.SetColorMatrix(m);
                g.DrawImage(src, new Rectangle(0, 0, src.Width, src.Height), 0, 0, src.Width, src.Height, GraphicsUnit.Pixel, attr);
            }
            return bmp;
        }

        static Point Center(Rectangle r) => new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
    }
}
