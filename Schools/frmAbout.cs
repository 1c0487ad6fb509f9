/*
 * Fixed dialog showing three configuration texts and a close button. On Load it fetches the config
 * through Manager.Instance.GetConfig() and copies AboutTitle, AboutContent and AboutContact into
 * the labels. Nothing is cached, so each opening reads the config again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QUANODEX.BusinessLayer.Core;

namespace Schools
{
	/// <summary>
	/// Окно "О программе": название, описание и контакты из tbl_Config.
	/// </summary>
	public class frmAbout : Form
	{
		private System.ComponentModel.IContainer components = null;
		private Label lblTitle;
		private Label lblAbout;
		private Label lblContact;
		private Button btnClose;

		public frmAbout()
		{
			InitializeComponent();
		}

		private void frmAbout_Load(object sender, EventArgs e)
		{
			Config conf = Manager.Instance.GetConfig();
			lblTitle.Text = conf.AboutTitle;
			lblAbout.Text = conf.AboutContent;
			lblContact.Text = conf.AboutContact;
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblTitle = new Label();
			this.lblAbout = new Label();
			this.lblContact = new Label();
			this.btnClose = new Button();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new Font("Tahoma", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.lblTitle.Location = new Point(12, 12);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new Size(456, 50);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// lblAbout
			// 
			this.lblAbout.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.lblAbout.Location = new Point(12, 70);
			this.lblAbout.Name = "lblAbout";
			this.lblAbout.Size = new Size(456, 100);
			this.lblAbout.TabIndex = 1;
			// 
			// lblContact
			// 
			this.lblContact.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.lblContact.Location = new Point(12, 176);
			this.lblContact.Name = "lblContact";
			this.lblContact.Size = new Size(456, 40);
			this.lblContact.TabIndex = 2;
			// 
			// btnClose
			// 
			this.btnClose.Font = new Font("Tahoma", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			this.btnClose.Location = new Point(352, 222);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(116, 23);
			this.btnClose.TabIndex = 3;
			this.btnClose.Text = "Закрыть";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			// 
			// frmAbout
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(480, 257);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblAbout);
			this.Controls.Add(this.lblContact);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAbout";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "О программе";
			this.Load += new EventHandler(this.frmAbout_Load);
			this.ResumeLayout(false);
		}
	}
}
