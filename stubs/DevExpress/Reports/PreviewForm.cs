// Stands in for the DevExpress print preview window: shows a rendered report (or grid) as text laid out band by band.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI {
	internal class PreviewItem {
		public Rectangle Bounds;
		public string Text;
		public Font Font;
		public Color Color;
		public TextAlignment Alignment;
		public BorderSide Borders;
		public PreviewItem(Rectangle bounds, string text, Font font, Color color, TextAlignment alignment, BorderSide borders) {
			Bounds = bounds;
			Text = text;
			Font = font;
			Color = color;
			Alignment = alignment;
			Borders = borders;
		}
	}

	/// <summary>The page is painted, not built of controls, so long reports stay light; its Text holds the plain text.</summary>
	internal class PreviewForm : Form {
		const int Gap = 30;
		List<PreviewItem> items;
		Panel page = new Panel();

		public PreviewForm(string name, List<PreviewItem> items, int width, int height, string text) {
			this.items = items;
			Text = "Предварительный просмотр" + (string.IsNullOrEmpty(name) ? "" : " - " + name);
			Size = new Size(900, 700);
			StartPosition = FormStartPosition.CenterScreen;
			foreach (PreviewItem i in items)
				width = System.Math.Max(width, i.Bounds.Right);
			page.Dock = DockStyle.Fill;
			page.BackColor = Color.White;
			page.AutoScroll = true;
			page.AutoScrollMinSize = new Size(width + 2 * Gap, height + 2 * Gap);
			page.Text = text;
			page.Paint += PaintPage;
			page.Scroll += delegate { page.Invalidate(); };
			page.MouseWheel += delegate { page.Invalidate(); };
			Controls.Add(page);
		}

		void PaintPage(object sender, PaintEventArgs e) {
			Graphics g = e.Graphics;
			Point o = page.AutoScrollPosition;
			foreach (PreviewItem i in items) {
				Rectangle r = i.Bounds;
				r.Offset(o.X + Gap, o.Y + Gap);
				if (!r.IntersectsWith(e.ClipRectangle))
					continue;
				if ((i.Borders & BorderSide.Left) != 0) g.DrawLine(Pens.Black, r.Left, r.Top, r.Left, r.Bottom);
				if ((i.Borders & BorderSide.Top) != 0) g.DrawLine(Pens.Black, r.Left, r.Top, r.Right, r.Top);
				if ((i.Borders & BorderSide.Right) != 0) g.DrawLine(Pens.Black, r.Right, r.Top, r.Right, r.Bottom);
				if ((i.Borders & BorderSide.Bottom) != 0) g.DrawLine(Pens.Black, r.Left, r.Bottom, r.Right, r.Bottom);
				int a = (int)i.Alignment;
				StringFormat f = new StringFormat();
				// Justify values (after BottomRight) are drawn left-aligned on their row.
				f.Alignment = a > 8 ? StringAlignment.Near : (StringAlignment)(a % 3);
				f.LineAlignment = (StringAlignment)(a > 8 ? a - 9 : a / 3);
				r.Inflate(-2, 0);
				using (Brush b = new SolidBrush(i.Color))
					g.DrawString(i.Text, i.Font, b, r, f);
			}
		}
	}
}
