/*
 * Lets the user narrow a quantity report by oblast, district and institution, then builds and
 * previews it. Load fills the combo boxes, choosing an oblast reloads the district list, and
 * choosing a district reloads the institution list. The institution can also be picked through a
 * modal dialog that leaves its ID in a global value. On OK, DefineLevel picks the deepest selected
 * level, then btnOk_Click fetches the data and binds report bands looked up by name, setting
 * grouping and sums for that level. _handleSelIndex becomes true only at the end of Load, so
 * binding during Load does not run the oblast handler.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using QUANODEX.BusinessLayer.Core;

namespace Schools
{
	/// <summary>
	/// Форма формирования протокола.
	/// </summary>
	public partial class frmProtocol : Form
	{
		/// <summary>
		/// Коллекция областей.
		/// </summary>
		List<OblRajon> _obl = null;
		/// <summary>
		/// Коллекция районов.
		/// </summary>
		List<OblRajon> _rajon = null;
		/// <summary>
		/// Коллекция уровня образования.
		/// </summary>
		List<EducationLevel> _eduLevel = null;
		/// <summary>
		/// Сообщение о возникшей ошибке.
		/// </summary>
		StringBuilder strErr = null;
		/// <summary>
		/// Обработка события изменения выбора.
		/// </summary>
		bool _handleSelIndex;
		/// <summary>
		/// Протокол.
		/// </summary>
		protocolReport protocol;
		/// <summary>
		/// Коллекция учреждений.
		/// </summary>
		List<School> _schools_original = null;
		/// <summary>
		/// Уровень справки.
		/// </summary>
		ProtocolLevel _level;

		/// <summary>
		/// Констуктор.
		/// </summary>
		public frmProtocol()
		{
			InitializeComponent();
		}

		#region Load Event

		/// <summary>
		/// Событие загрузки формы
		/// </summary>
		/// <param name="sender">кто вызвал</param>
		/// <param name="e">параметры события</param>
		private void frmProtocol_Load(object sender, EventArgs e)
		{
			_obl = Manager.Instance.GetObls();
			_eduLevel = Manager.Instance.GetEducationLevels();
			_schools_original = new List<School>();

			// Уровень образования
			cmbLevel.DataSource = _eduLevel;
			cmbLevel.DisplayMember = "LevelName";
			cmbLevel.ValueMember = "ID";
			// Binding a DataSource normally selects the first item, so the index is reset to -1
			// and the form opens with nothing chosen.
			cmbLevel.SelectedIndex = -1;
			
			// Области
			cmbObls.DataSource = _obl;
			cmbObls.DisplayMember = "Name";
			cmbObls.ValueMember = "Obl";
			// Setting this DataSource raises SelectedValueChanged, but the handler does nothing
			// yet because _handleSelIndex is still false.
			cmbObls.SelectedIndex = -1;
			
			// Районы
			cmbRajons.DataSource = _rajon;
			// _rajon is still null here, so the district list stays empty until an oblast is
			// chosen.
			cmbRajons.DisplayMember = "Name";
			cmbRajons.ValueMember = "Rajon";
			cmbRajons.SelectedIndex = -1;
			
			//УВЗ
			cmbUVZ.DataSource = _schools_original;
			// _schools_original is a new empty list, so the institution list starts empty.
			cmbUVZ.DisplayMember = "SchoolName";
			cmbUVZ.ValueMember = "ID";
			cmbUVZ.SelectedIndex = -1;
			
			//обрабатывать события возможно
			_handleSelIndex = true;
		}

		#endregion

		#region Events

		/// <summary>
		/// Reloads districts for the chosen oblast code. Rebinding cmbRajons and resetting its
		/// index to -1 raises cmbRajons_SelectedIndexChanged, which then unbinds the institution
		/// list.
		/// </summary>
		private void cmbObls_SelectedValueChanged(object sender, EventArgs e)
		{
			if (_handleSelIndex)
			{
				_rajon = Manager.Instance.GetRajons(cmbObls.SelectedValue.ToString());
				cmbRajons.DataSource = _rajon;
				cmbRajons.DisplayMember = "Name";
				cmbRajons.ValueMember = "Rajon";
				cmbRajons.SelectedIndex = -1;

				// Clears any institution selection so DefineLevel cannot report the UVZ level from
				// a choice made under another oblast.
				cmbUVZ.SelectedIndex = -1;
			}
		}

		#endregion

		#region Buttons

		private void btnOk_Click(object sender, EventArgs e)
		{
			// DefineLevel reads strErr.Length, so the builder must exist before that call.
			strErr = new StringBuilder();
			string obl = "";
			string rajon = "";
			string level = "";
			string uvz = "";

			// When DefineLevel returns false, no report is built.
			if (DefineLevel())
			{
				protocol = new protocolReport();
				// Combos with no selection leave an empty string. For example, with only an oblast
				// chosen, GetProtocol gets that oblast code plus empty district and institution.
				if (cmbObls.SelectedValue != null)
					obl = cmbObls.SelectedValue.ToString();
				if (cmbRajons.SelectedValue != null)
					rajon = cmbRajons.SelectedValue.ToString();
				if (cmbUVZ.SelectedValue != null)
					uvz = cmbUVZ.SelectedValue.ToString();

				// level is not assigned above, so it is passed as an empty string.
				Protocol prot = Manager.Instance.GetProtocol(level, obl, rajon, uvz);

				// A new protocolReport is created on each click, so bindings and group fields
				// added below do not pile up across clicks.
				protocol.DataSource = prot.lstProtocolEntities;
				DevExpress.XtraReports.UI.XRBinding binding = new DevExpress.XtraReports.UI.XRBinding("Text", prot.lstProtocolEntities,
					"Quantity");
				// Controls are reached by name through band, table, row and cell; these names must
				// match the report layout.
				protocol.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["Quantity"].DataBindings.Add(binding);
				protocol.Bands["ReportHeader1"].Controls["lblTitle"].Text = "Количественные характеристики базы данных";
				binding = new DevExpress.XtraReports.UI.XRBinding("Text", prot.lstProtocolEntities,
					"Year", "{0}");
				protocol.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["Year"].DataBindings.Add(binding);

				binding = new DevExpress.XtraReports.UI.XRBinding("Text", prot.lstProtocolEntities,
					"Vid", "{0}");
				protocol.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["Vid"].DataBindings.Add(binding);

				//Protocols for different levels
				if (_level == ProtocolLevel.UVZ)
				{
					// Institution level shows the district name in the group header and the
					// institution name in the detail cell. The second footer is labelled as the
					// institution total.
					binding = new DevExpress.XtraReports.UI.XRBinding("Text", prot.lstProtocolEntities,
						"RajonName", "{0}");
					protocol.Bands["GroupHeader2"].Controls["RajonName"].DataBindings.Add(binding);

					binding = new DevExpress.XtraReports.UI.XRBinding("Text", prot.lstProtocolEntities,
						"SchoolName", "{0}");
					protocol.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["SchoolName"].DataBindings.Add(binding);

					protocol.Bands["GroupFooter2"].Controls["lblItog"].Text = "ИТОГО по учреждению";
				}
				else if (_level == ProtocolLevel.Rajons)
				{
					// District level shows the district name in the detail cell, hides the
					// district header and the second footer, and relabels the column and the
					// yearly total for districts.
					binding = new DevExpress.XtraReports.UI.XRBinding("Text", prot.lstProtocolEntities,
						"RajonName", "{0}");
					protocol.Bands["GroupHeader2"].Controls["RajonName"].DataBindings.Add(binding);
					protocol.Bands["GroupHeader2"].Controls["RajonName"].Visible = false;

					binding = new DevExpress.XtraReports.UI.XRBinding("Text", prot.lstProtocolEntities,
						"RajonName", "{0}");
					protocol.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["SchoolName"].DataBindings.Add(binding);

					protocol.Bands["PageHeader"].Controls["lblNaimenovan"].Text = "Район (город)";
					protocol.Bands["GroupFooter1"].Controls["lblTotal"].Text = "Всего по району за год";
					protocol.Bands["GroupFooter2"].Visible = false;
				}
				else if (_level == ProtocolLevel.Oblast)
				{
					// Oblast level shows the oblast name in the detail cell and hides both names
					// in the group header. Only the oblast-level captions remain.
					protocol.Bands["GroupHeader2"].Controls["OblName"].Visible = false;
					protocol.Bands["GroupHeader2"].Controls["RajonName"].Visible = false;

					binding = new DevExpress.XtraReports.UI.XRBinding("Text", prot.lstProtocolEntities,
						"OblName", "{0}");
					protocol.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["SchoolName"].DataBindings.Add(binding);

					protocol.Bands["PageHeader"].Controls["lblNaimenovan"].Text = "Область";
					protocol.Bands["GroupFooter1"].Controls["lblTotal"].Text = "Всего по области за год";
					protocol.Bands["GroupFooter2"].Visible = false;
				}
				else if (_level == ProtocolLevel.Republic)
				{
					// Same layout as the oblast level.
					protocol.Bands["GroupHeader2"].Controls["OblName"].Visible = false;
					protocol.Bands["GroupHeader2"].Controls["RajonName"].Visible = false;

					binding = new DevExpress.XtraReports.UI.XRBinding("Text", prot.lstProtocolEntities,
						"OblName", "{0}");
					protocol.Bands["Detail"].Controls["xrTable1"].Controls["xrTableRow1"].Controls["SchoolName"].DataBindings.Add(binding);

					protocol.Bands["PageHeader"].Controls["lblNaimenovan"].Text = "Область";
					protocol.Bands["GroupFooter1"].Controls["lblTotal"].Text = "Всего по области за год";
					protocol.Bands["GroupFooter2"].Visible = false;
				}

				// GroupHeader1 groups by Year, and at institution level by SchoolName first, so
				// each institution gets its own rows per year.
				DevExpress.XtraReports.UI.GroupHeaderBand hb = (DevExpress.XtraReports.UI.GroupHeaderBand)protocol.Bands["GroupHeader1"];
				DevExpress.XtraReports.UI.GroupField GroupHeaderField;
				if(_level == ProtocolLevel.UVZ)
				{
					GroupHeaderField = new DevExpress.XtraReports.UI.GroupField("SchoolName");
					hb.GroupFields.Add(GroupHeaderField);
				}
				GroupHeaderField = new DevExpress.XtraReports.UI.GroupField("Year");
				hb.GroupFields.Add(GroupHeaderField);

				// GroupHeader2 groups by OblName, and at district level also by RajonName.
				DevExpress.XtraReports.UI.GroupHeaderBand hb2 = (DevExpress.XtraReports.UI.GroupHeaderBand)protocol.Bands["GroupHeader2"];
				DevExpress.XtraReports.UI.GroupField GroupHeaderField2 = new DevExpress.XtraReports.UI.GroupField("OblName");
				hb2.GroupFields.Add(GroupHeaderField2);
				if (_level == ProtocolLevel.Rajons)
				{
					DevExpress.XtraReports.UI.GroupField GroupHeaderField3 = new DevExpress.XtraReports.UI.GroupField("RajonName");
					hb2.GroupFields.Add(GroupHeaderField3);
				}

				binding = new DevExpress.XtraReports.UI.XRBinding("Text", prot.lstProtocolEntities,
						"OblName", "{0}");
				protocol.Bands["GroupHeader2"].Controls["OblName"].DataBindings.Add(binding);

				binding = new DevExpress.XtraReports.UI.XRBinding("Text", prot.lstProtocolEntities,
					"Quantity", "{0}");
				protocol.Bands["GroupFooter1"].Controls["total"].DataBindings.Add(binding);

				binding = new DevExpress.XtraReports.UI.XRBinding("Text", prot.lstProtocolEntities,
					"Quantity", "{0}");
				protocol.Bands["GroupFooter2"].Controls["itogTotal"].DataBindings.Add(binding);

				binding = new DevExpress.XtraReports.UI.XRBinding("Text", prot.lstProtocolEntities,
					"Year", "{0}");
				protocol.Bands["GroupFooter1"].Controls["lblTotalYear"].DataBindings.Add(binding);

				// Summing with Group running gives the total of Quantity within each group. For
				// example, rows of 10 and 15 in the same year show 25.
				DevExpress.XtraReports.UI.XRSummary summGroupFooter = ((DevExpress.XtraReports.UI.XRLabel)protocol.Bands["GroupFooter1"].Controls["total"]).Summary;
				summGroupFooter.Func = DevExpress.XtraReports.UI.SummaryFunc.Sum;
				summGroupFooter.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;

				DevExpress.XtraReports.UI.XRSummary summGroup2Footer = ((DevExpress.XtraReports.UI.XRLabel)protocol.Bands["GroupFooter2"].Controls["itogTotal"]).Summary;
				summGroup2Footer.Func = DevExpress.XtraReports.UI.SummaryFunc.Sum;
				summGroup2Footer.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;

				//Report Footer
				binding = new DevExpress.XtraReports.UI.XRBinding("Text", prot.lstProtocolEntities, "Quantity", "{0}");
				protocol.Bands["ReportFooter"].Controls["protocolTotal"].DataBindings.Add(binding);

				DevExpress.XtraReports.UI.XRSummary summReportFooter = ((DevExpress.XtraReports.UI.XRLabel)protocol.Bands["ReportFooter"].Controls["protocolTotal"]).Summary;
				summReportFooter.Func = DevExpress.XtraReports.UI.SummaryFunc.Sum;
				// Report running sums every row, giving the grand total across all groups.
				summReportFooter.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
				
				//альбомная ориентация страницы
				protocol.Landscape = true;

				protocol.ShowPreview();
			}
		}

		#endregion

		/// <summary>
		/// Определяет уровень для протокола.
		/// </summary>
		/// <returns>истина-ЛОЖЬ</returns>
		private bool DefineLevel()
		{
			// Republic is the default. The deepest selection wins: institution over district over
			// oblast. With an oblast and district chosen but no institution, the result is Rajons.
			_level = ProtocolLevel.Republic;
		
			if (cmbUVZ.SelectedValue != null)
			{
				_level = ProtocolLevel.UVZ;
			}
			else if (cmbRajons.SelectedValue != null)
			{
				_level = ProtocolLevel.Rajons;
			}
			else if (cmbObls.SelectedValue != null)
			{
				_level = ProtocolLevel.Oblast;
			}
					
			// strErr holds only what CheckField has appended since btnOk_Click recreated it. Any
			// message stops report building and is shown to the user.
			if (strErr.Length != 0)
			{
				MessageBox.Show("Ошибки при заполнении следующих параметров:\n" + strErr, "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			else
			{
				return true;
			}
		}

		#region Check Methods

		/// <summary>
		/// Appends msg to strErr when the value is null or an empty string, so several failed
		/// checks collect into one message list.
		/// </summary>
		public void CheckField(object strToCompare, string msg)
		{
			if (strToCompare == null)
			{
				if (strErr.Length != 0)
				{
					// A newline is added only between messages, so the text never starts with a
					// blank line.
					strErr.Append("\n");
				}
				strErr.Append(msg);
			}
			else
			{
				if (strToCompare.GetType() == typeof(string))
				{
					if(strToCompare.ToString() == "")
					{
						if (strErr.Length != 0)
						{
							strErr.Append("\n");
						}
						strErr.Append(msg);
					}
				}
				else if (strToCompare.GetType() == typeof(Int32))
				{
					if (strToCompare.ToString() == "")
					{
						if (strErr.Length != 0)
						{
							strErr.Append("\n");
						}
						strErr.Append(msg);
					}
				}
				else if (strToCompare.GetType() == typeof(DateTime))
				{
					DateTime dt = Convert.ToDateTime(strToCompare);
					if (dt < DateTime.MinValue || dt > DateTime.MaxValue)
					{
						if (strErr.Length != 0)
						{
							strErr.Append("\n");
						}
						strErr.Append(msg);
					}
				}
			}
		}

		#endregion

		private void btnUVZ_Click(object sender, EventArgs e)
		{
			// Opens the institution picker modally. Afterwards the choice is read from
			// PublicVariables.CurrentSchoolID.
			frmSchools f = new frmSchools(DictionaryShow.SelectDialog);
			f.ShowDialog(this);
			// Forms shown with ShowDialog are not disposed when closed, so they are disposed here.
			f.Dispose();
			//Берем значение из Глобальной публичной переменной
			if (PublicVariables.CurrentSchoolID != 0)
			{
				// Setting SelectedValue only selects an item when that ID is in the currently
				// bound institution list.
				cmbUVZ.SelectedValue = PublicVariables.CurrentSchoolID;
			}
		}

		private void cmbRajons_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index -1 also occurs when the oblast handler resets the district list. That path
			// unbinds institutions instead of reading a null SelectedValue.
			if (cmbRajons.SelectedIndex != -1)
			{
				// Institutions are fetched for the current oblast and district codes together.
				_schools_original = Manager.Instance.GetSchools(cmbObls.SelectedValue.ToString(), cmbRajons.SelectedValue.ToString());
				cmbUVZ.DataSource = _schools_original;
				cmbUVZ.DisplayMember = "SchoolName";
				cmbUVZ.ValueMember = "ID";
				cmbUVZ.SelectedIndex = -1;
			}
			else
			{
				// Unbinding empties the list and makes SelectedValue null, so DefineLevel will not
				// choose the institution level.
				cmbUVZ.DataSource = null;
			}
		}

	}
}
