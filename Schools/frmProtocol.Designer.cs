namespace Schools
{
	partial class frmProtocol
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components holds only container-owned items; the combo boxes and buttons are
			// disposed by base.Dispose as child controls.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.btnUVZ = new System.Windows.Forms.Button();
			this.cmbLevel = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cmbRajons = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cmbObls = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cmbUVZ = new System.Windows.Forms.ComboBox();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnOk);
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 154);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(587, 35);
			this.panel1.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.btnOk.Location = new System.Drawing.Point(336, 6);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(126, 23);
			this.btnOk.TabIndex = 14;
			this.btnOk.Text = "Сформировать";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.btnCancel.Location = new System.Drawing.Point(468, 6);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(116, 23);
			this.btnCancel.TabIndex = 15;
			this.btnCancel.Text = "Закрыть";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label4);
			this.panel2.Controls.Add(this.cmbUVZ);
			this.panel2.Controls.Add(this.btnUVZ);
			this.panel2.Controls.Add(this.cmbLevel);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.cmbRajons);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.cmbObls);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(587, 154);
			this.panel2.TabIndex = 1;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label4.Location = new System.Drawing.Point(22, 117);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(161, 16);
			this.label4.TabIndex = 20;
			this.label4.Text = "Учреждение образования";
			// 
			// btnUVZ
			// 
			this.btnUVZ.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.btnUVZ.Location = new System.Drawing.Point(538, 117);
			this.btnUVZ.Name = "btnUVZ";
			this.btnUVZ.Size = new System.Drawing.Size(46, 23);
			this.btnUVZ.TabIndex = 18;
			this.btnUVZ.Text = "...";
			this.btnUVZ.UseVisualStyleBackColor = true;
			this.btnUVZ.Click += new System.EventHandler(this.btnUVZ_Click);
			// 
			// cmbLevel
			// 
			this.cmbLevel.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cmbLevel.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cmbLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbLevel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cmbLevel.FormattingEnabled = true;
			this.cmbLevel.Location = new System.Drawing.Point(189, 80);
			this.cmbLevel.Name = "cmbLevel";
			this.cmbLevel.Size = new System.Drawing.Size(225, 24);
			this.cmbLevel.TabIndex = 17;
			this.cmbLevel.Visible = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label3.Location = new System.Drawing.Point(22, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(137, 16);
			this.label3.TabIndex = 16;
			this.label3.Text = "Уровень образования";
			this.label3.Visible = false;
			// 
			// cmbRajons
			// 
			this.cmbRajons.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cmbRajons.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cmbRajons.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbRajons.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cmbRajons.FormattingEnabled = true;
			this.cmbRajons.Location = new System.Drawing.Point(189, 47);
			this.cmbRajons.Name = "cmbRajons";
			this.cmbRajons.Size = new System.Drawing.Size(225, 24);
			this.cmbRajons.TabIndex = 15;
			this.cmbRajons.SelectedIndexChanged += new System.EventHandler(this.cmbRajons_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label2.Location = new System.Drawing.Point(22, 55);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(43, 16);
			this.label2.TabIndex = 14;
			this.label2.Text = "Район";
			// 
			// cmbObls
			// 
			this.cmbObls.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cmbObls.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cmbObls.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbObls.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cmbObls.FormattingEnabled = true;
			this.cmbObls.Location = new System.Drawing.Point(189, 13);
			this.cmbObls.Name = "cmbObls";
			this.cmbObls.Size = new System.Drawing.Size(225, 24);
			this.cmbObls.TabIndex = 13;
			this.cmbObls.SelectedValueChanged += new System.EventHandler(this.cmbObls_SelectedValueChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label1.Location = new System.Drawing.Point(22, 21);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(57, 16);
			this.label1.TabIndex = 12;
			this.label1.Text = "Область";
			// 
			// cmbUVZ
			// 
			this.cmbUVZ.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cmbUVZ.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cmbUVZ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbUVZ.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cmbUVZ.FormattingEnabled = true;
			this.cmbUVZ.Location = new System.Drawing.Point(189, 114);
			this.cmbUVZ.Name = "cmbUVZ";
			this.cmbUVZ.Size = new System.Drawing.Size(343, 24);
			this.cmbUVZ.TabIndex = 19;
			// 
			// frmProtocol
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(587, 189);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "frmProtocol";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Cформировать протокол";
			this.Load += new System.EventHandler(this.frmProtocol_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Fields used by the code-behind by name; renaming them in the designer also requires
		/// updating frmProtocol.cs.
		/// </summary>
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cmbRajons;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cmbObls;
		private System.Windows.Forms.ComboBox cmbLevel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnUVZ;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cmbUVZ;

	}
}
