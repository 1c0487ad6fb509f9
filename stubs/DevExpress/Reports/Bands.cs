// Stands in for the DevExpress XtraReports bands: Band and its kinds, the band collection and group fields.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraReports.UI {
	public class Band : XRControl {
	}

	public class ReportHeaderBand : Band {
	}

	public class PageHeaderBand : Band {
	}

	public class GroupHeaderBand : Band {
		List<GroupField> groupFields = new List<GroupField>();
		public List<GroupField> GroupFields { get { return groupFields; } }
		/// <summary>Nesting: the higher level is the outer group.</summary>
		public int Level { get; set; }
	}

	public class DetailBand : Band {
	}

	/// <summary>Closes the group of the GroupHeaderBand with the same Level.</summary>
	public class GroupFooterBand : Band {
		public int Level { get; set; }
	}

	public class ReportFooterBand : Band {
	}

	public class BandCollection : Collection<Band> {
		XRControl owner;
		internal BandCollection(XRControl owner) {
			this.owner = owner;
		}
		public Band this[string name] {
			get {
				foreach (Band b in this)
					if (b.Name == name)
						return b;
				return null;
			}
		}
		public void AddRange(Band[] bands) {
			foreach (Band b in bands)
				Add(b);
		}
		protected override void InsertItem(int index, Band item) {
			item.Parent = owner;
			base.InsertItem(index, item);
		}
	}

	public class GroupField {
		public GroupField(string fieldName) {
			FieldName = fieldName;
		}
		public string FieldName { get; private set; }
	}
}
