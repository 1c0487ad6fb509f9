// Stands in for the DevExpress XtraReport: a report of bands rendered from its DataSource into a preview window.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using DevExpress.Data;

namespace DevExpress.XtraReports.UI {
	public class XtraReport : XRControl {
		BandCollection bands;
		List<PreviewItem> items;
		StringBuilder plain;
		int top;

		public XtraReport() {
			bands = new BandCollection(this);
		}
		public BandCollection Bands { get { return bands; } }
		public object DataSource { get; set; }
		public bool Landscape { get; set; }

		/// <summary>Renders the report and shows it in a window that does not block the caller.</summary>
		public void ShowPreview() {
			items = new List<PreviewItem>();
			plain = new StringBuilder();
			top = 0;
			List<object> all = new List<object>();
			IEnumerable source = (DataSource ?? FirstBindingSource(this)) as IEnumerable;
			if (source != null)
				foreach (object r in source)
					all.Add(r);
			List<GroupHeaderBand> groups = bands.OfType<GroupHeaderBand>().OrderByDescending(g => g.Level).ToList();
			IOrderedEnumerable<object> ordered = null;
			foreach (GroupHeaderBand g in groups)
				foreach (GroupField f in g.GroupFields) {
					string n = f.FieldName;
					ordered = ordered == null ? all.OrderBy(r => DataHelper.Value(r, n)) : ordered.ThenBy(r => DataHelper.Value(r, n));
				}
			List<object> rows = ordered == null ? all : ordered.ToList();

			object first = rows.FirstOrDefault();
			EmitAll<ReportHeaderBand>(rows, first, rows);
			// Page headers are laid out once, at the top of one long page with no page breaks,
			// whereas XtraReport repeats them on every printed page.
			EmitAll<PageHeaderBand>(rows, first, rows);
			int[] start = new int[groups.Count];
			for (int i = 0; i <= rows.Count; i++) {
				int changed = 0;
				if (i > 0 && i < rows.Count)
					while (changed < groups.Count && SameGroup(groups[changed], rows[i - 1], rows[i]))
						changed++;
				if (i > 0)
					for (int k = groups.Count - 1; k >= changed; k--) {
						List<object> scope = rows.GetRange(start[k], i - start[k]);
						foreach (GroupFooterBand f in bands.OfType<GroupFooterBand>().Where(f => f.Level == groups[k].Level))
							Emit(f, scope, rows[i - 1], rows);
					}
				if (i == rows.Count)
					break;
				for (int k = changed; k < groups.Count; k++) {
					start[k] = i;
					int end = i + 1;
					while (end < rows.Count && Enumerable.Range(0, k + 1).All(j => SameGroup(groups[j], rows[i], rows[end])))
						end++;
					Emit(groups[k], rows.GetRange(i, end - i), rows[i], rows);
				}
				List<object> detailScope = groups.Count == 0 ? rows : rows.GetRange(start[groups.Count - 1], i - start[groups.Count - 1] + 1);
				EmitAll<DetailBand>(detailScope, rows[i], rows);
			}
			EmitAll<ReportFooterBand>(rows, rows.LastOrDefault(), rows);
			new PreviewForm(Name, items, Landscape ? 1100 : 850, top, plain.ToString()).Show();
		}

		static object FirstBindingSource(XRControl c) {
			foreach (XRBinding b in c.DataBindings)
				if (b.DataSource != null)
					return b.DataSource;
			IEnumerable<XRControl> children = c is XtraReport ? ((XtraReport)c).bands.Cast<XRControl>() : c.Controls;
			foreach (XRControl child in children) {
				object s = FirstBindingSource(child);
				if (s != null)
					return s;
			}
			return null;
		}

		static bool SameGroup(GroupHeaderBand g, object a, object b) {
			foreach (GroupField f in g.GroupFields)
				if (!Equals(DataHelper.Value(a, f.FieldName), DataHelper.Value(b, f.FieldName)))
					return false;
			return true;
		}

		void EmitAll<T>(List<object> scope, object row, List<object> all) where T : Band {
			foreach (T b in bands.OfType<T>())
				Emit(b, scope, row, all);
		}

		/// <summary>Lays out one band at the current height: scope is the rows its Group summaries add up.</summary>
		void Emit(Band band, List<object> scope, object row, List<object> all) {
			if (!band.Visible)
				return;
			int start = items.Count;
			int bottom = band.Height;
			foreach (XRControl c in band.Controls)
				bottom = Math.Max(bottom, Place(c, c.Location.X, top + c.Location.Y, c.Size, scope, row, all) - top);
			plain.AppendLine(string.Join("\t", items.Skip(start).Select(p => p.Text).Where(t => t != "")));
			top += bottom;
		}

		int Place(XRControl c, int x, int y, Size size, List<object> scope, object row, List<object> all) {
			if (!c.Visible)
				return y;
			if (!(c is XRTable || c is XRTableRow)) {
				items.Add(new PreviewItem(new Rectangle(x, y, size.Width, size.Height), TextOf(c, scope, row, all), c.Font, c.ForeColor, c.TextAlignment, c.Borders));
				return y + size.Height;
			}
			// Table rows stack down the table; cells share the row's width, unsized cells equally.
			bool table = c is XRTable;
			List<XRControl> parts = c.Controls.Where(p => p.Visible).ToList();
			int fixedSum = parts.Sum(p => table ? p.Height : p.Width);
			int unsized = parts.Count(p => (table ? p.Height : p.Width) <= 0);
			int share = unsized == 0 ? 0 : Math.Max(0, (table ? size.Height : size.Width) - fixedSum) / unsized;
			int pos = table ? y : x;
			foreach (XRControl p in parts) {
				int len = (table ? p.Height : p.Width) > 0 ? (table ? p.Height : p.Width) : share;
				if (table)
					Place(p, x, pos, new Size(size.Width, len), scope, row, all);
				else
					Place(p, pos, y, new Size(len, size.Height), scope, row, all);
				pos += len;
			}
			return table ? Math.Max(pos, y + size.Height) : y + size.Height;
		}

		static string TextOf(XRControl c, List<object> scope, object row, List<object> all) {
			XRBinding b = c.DataBindings["Text"];
			if (b == null)
				return c.Text ?? "";
			XRLabel label = c as XRLabel;
			// The summary's Func is never read here, so every running summary adds up the bound
			// values no matter which function is set.
			SummaryRunning running = label == null ? SummaryRunning.None : label.Summary.Running;
			object value;
			if (running == SummaryRunning.None)
				value = DataHelper.Value(row, b.DataMember);
			else {
				decimal sum = 0;
				foreach (object r in running == SummaryRunning.Group ? scope : all) {
					object v = DataHelper.Value(r, b.DataMember);
					if (v != null && !(v is DBNull))
						sum += Convert.ToDecimal(v);
				}
				value = sum;
			}
			string format = label != null && running != SummaryRunning.None && !string.IsNullOrEmpty(label.Summary.FormatString) ? label.Summary.FormatString : b.FormatString;
			if (value == null)
				return "";
			return string.IsNullOrEmpty(format) ? Convert.ToString(value) : string.Format(format, value);
		}
	}
}
