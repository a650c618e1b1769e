/*
 * Stand-in for the C1.C1Pdf component, which cannot be had here. It holds only the members that
 * GeneratePDFReport calls and hands the real drawing to PDFsharp. Positions and sizes are points
 * from the top-left corner of a Letter page. Text is word-wrapped here and drawn line by line.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
namespace C1.C1Pdf
{
    public enum ImageSizeModeEnum
    {
        /// <summary>Scales the image to fit the rectangle, keeping its aspect.</summary>
        Scale
    }

    public class C1PdfDocument
    {
        PdfDocument document;
        // One drawing surface for each page, kept open until Save so any page can be drawn on again.
        List<XGraphics> graphics;
        int current;

        static C1PdfDocument()
        {
            GlobalFontSettings.FontResolver = new LiberationFontResolver();
        }

        public C1PdfDocument()
        {
            Clear();
        }

        /// <summary>
        /// Starts over with an empty document of one page.
        /// </summary>
        public void Clear()
        {
            document = new PdfDocument();
            graphics = new List<XGraphics>();
            NewPage();
        }

        public PdfDocumentInformation DocumentInfo
        {
            get { return document.Info; }
        }

        public PdfPages Pages
        {
            get { return document.Pages; }
        }

        /// <summary>
        /// The index of the page that drawing goes to.
        /// </summary>
        public int CurrentPage
        {
            get { return current; }
            set { current = value; }
        }

        public RectangleF PageRectangle
        {
            get { return new RectangleF(0, 0, (float)Page.PageSize.Width, (float)Page.PageSize.Height); }
        }

        XGraphics Page
        {
            get { return graphics[current]; }
        }

        /// <summary>
        /// Adds a Letter page at the end and makes it the current page.
        /// </summary>
        public void NewPage()
        {
            PdfPage page = document.AddPage();
            page.Size = PdfSharp.PageSize.Letter;
            graphics.Add(XGraphics.FromPdfPage(page));
            current = graphics.Count - 1;
        }

        public SizeF MeasureString(string text, Font font)
        {
            return MeasureString(text, font, float.MaxValue);
        }

        public SizeF MeasureString(string text, Font font, float width)
        {
            return MeasureString(text, font, width, new StringFormat());
        }

        /// <summary>
        /// The size the text takes when word-wrapped to width: its widest line by its line count.
        /// </summary>
        public SizeF MeasureString(string text, Font font, float width, StringFormat format)
        {
            text = text ?? "";
            XFont xfont = ToXFont(font);
            List<int[]> lines = Wrap(text, xfont, width);
            double widest = 0;
            foreach (int[] line in lines)
            {
                widest = Math.Max(widest, Width(text, line[0], line[1], xfont));
            }
            return new SizeF((float)widest, (float)(lines.Count * xfont.GetHeight()));
        }

        public int DrawString(string text, Font font, Brush brush, RectangleF rc)
        {
            return DrawString(text, font, brush, rc, new StringFormat());
        }

        /// <summary>
        /// Draws the text word-wrapped inside rc, placed by the format's Alignment and LineAlignment.
        /// Only whole lines that fit in rc's height are drawn. Returns the index of the first
        /// character left out, or the text's length when all of it fit.
        /// </summary>
        public int DrawString(string text, Font font, Brush brush, RectangleF rc, StringFormat format)
        {
            text = text ?? "";
            XFont xfont = ToXFont(font);
            XBrush xbrush = ToXBrush(brush);
            double lineHeight = xfont.GetHeight();
            List<int[]> lines = Wrap(text, xfont, rc.Width);
            int fit = Math.Min(lines.Count, (int)((rc.Height + 0.01) / lineHeight));
            // Near, Center and Far are 0, 1 and 2: the share of the free space put before the text.
            double y = rc.Y + (rc.Height - fit * lineHeight) * (int)format.LineAlignment / 2;
            for (int i = 0; i < fit; i++)
            {
                string line = Expand(text, lines[i][0], lines[i][1]);
                double x = rc.X + (rc.Width - Page.MeasureString(line, xfont).Width) * (int)format.Alignment / 2;
                Page.DrawString(line, xfont, xbrush, x, y + i * lineHeight, XStringFormats.TopLeft);
            }
            return fit < lines.Count ? lines[fit][0] : text.Length;
        }

        public void FillRectangle(Brush brush, RectangleF rc)
        {
            Page.DrawRectangle(ToXBrush(brush), rc.X, rc.Y, rc.Width, rc.Height);
        }

        public void DrawRectangle(Pen pen, RectangleF rc)
        {
            Page.DrawRectangle(ToXPen(pen), rc.X, rc.Y, rc.Width, rc.Height);
        }

        public void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
        {
            Page.DrawLine(ToXPen(pen), x1, y1, x2, y2);
        }

        /// <summary>
        /// Draws the image as large as fits in rc with its aspect kept, placed by align.
        /// </summary>
        public void DrawImage(Image image, RectangleF rc, ContentAlignment align, ImageSizeModeEnum mode)
        {
            MemoryStream png = new MemoryStream();
            image.Save(png, ImageFormat.Png);
            png.Position = 0;
            XImage ximage = XImage.FromStream(png);
            double scale = Math.Min(rc.Width / image.Width, rc.Height / image.Height);
            double width = image.Width * scale;
            double height = image.Height * scale;
            // ContentAlignment has one bit each: 0x001, 0x002, 0x004 for the top row, 0x010 to 0x040
            // for the middle row and 0x100 to 0x400 for the bottom row.
            int a = (int)align;
            double across = (a & 0x111) != 0 ? 0 : (a & 0x222) != 0 ? 0.5 : 1;
            double down = a < 0x10 ? 0 : a < 0x100 ? 0.5 : 1;
            Page.DrawImage(ximage, rc.X + (rc.Width - width) * across, rc.Y + (rc.Height - height) * down, width, height);
        }

        /// <summary>
        /// Registers a named destination at the top-left corner of rc on the current page.
        /// </summary>
        public void AddTarget(string name, RectangleF rc)
        {
            // PDF positions count up from the bottom of the page.
            document.AddNamedDestination(name, current + 1,
                PdfNamedDestinationParameters.CreatePosition(rc.X, PageRectangle.Height - rc.Y, null));
        }

        public void Save(Stream stream)
        {
            foreach (XGraphics page in graphics)
            {
                page.Dispose();
            }
            document.Save(stream, false);
        }

        /// <summary>
        /// Splits text into lines, each an array of its first and end character index: at every
        /// line break, then between words where a line would be wider than width. A word wider
        /// than width on its own is broken between characters.
        /// </summary>
        List<int[]> Wrap(string text, XFont font, double width)
        {
            List<int[]> lines = new List<int[]>();
            int start = 0;
            while (true)
            {
                int end = text.IndexOf('\n', start);
                if (end < 0)
                {
                    end = text.Length;
                }
                int stop = (end > start && text[end - 1] == '\r') ? end - 1 : end;
                while (true)
                {
                    int fit = start;
                    for (int k = start + 1; k <= stop; k++)
                    {
                        if (k < stop && text[k] != ' ')
                        {
                            continue;
                        }
                        if (Width(text, start, k, font) > width + 0.01)
                        {
                            break;
                        }
                        fit = k;
                    }
                    if (fit == start && start < stop)
                    {
                        fit = start + 1;
                        while (fit < stop && Width(text, start, fit + 1, font) <= width + 0.01)
                        {
                            fit++;
                        }
                    }
                    lines.Add(new[] { start, fit });
                    start = fit;
                    while (start < stop && text[start] == ' ')
                    {
                        start++;
                    }
                    if (start >= stop)
                    {
                        break;
                    }
                }
                if (end == text.Length)
                {
                    return lines;
                }
                start = end + 1;
            }
        }

        double Width(string text, int start, int end, XFont font)
        {
            return Page.MeasureString(Expand(text, start, end), font).Width;
        }

        /// <summary>
        /// The characters from start to end, with each tab widened to four spaces of indent.
        /// </summary>
        static string Expand(string text, int start, int end)
        {
            return text.Substring(start, end - start).Replace("\t", "    ");
        }

        static XFont ToXFont(Font font)
        {
            // Bold and Italic have the same values in both enums.
            return new XFont(font.Name, font.SizeInPoints, (XFontStyleEx)(font.Style & (FontStyle.Bold | FontStyle.Italic)));
        }

        static XBrush ToXBrush(Brush brush)
        {
            return new XSolidBrush(XColor.FromArgb(((SolidBrush)brush).Color.ToArgb()));
        }

        static XPen ToXPen(Pen pen)
        {
            return new XPen(XColor.FromArgb(((SolidBrush)pen.Brush).Color.ToArgb()), pen.Width);
        }
    }

    /// <summary>
    /// Serves Liberation Sans from Debian's fonts-liberation for every family asked for: it has
    /// Arial's metrics, and Arial is the only family the report uses.
    /// </summary>
    class LiberationFontResolver : IFontResolver
    {
        const string Folder = "/usr/share/fonts/truetype/liberation/";

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            return new FontResolverInfo(bold ? "LiberationSans-Bold" : "LiberationSans-Regular", false, italic);
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(Folder + faceName + ".ttf");
        }
    }
}
