namespace Schools
{
    partial class FrmDouble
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
            this.PogonyaAll = new System.Windows.Forms.RadioButton();
            this.BeforePogonya = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.AfterPogonya = new System.Windows.Forms.RadioButton();
            this.Pogonya = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PogonyaAll
            // 
            this.PogonyaAll.AutoSize = true;
            this.PogonyaAll.Checked = true;
            this.PogonyaAll.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.PogonyaAll.Location = new System.Drawing.Point(16, 22);
            this.PogonyaAll.Name = "PogonyaAll";
            this.PogonyaAll.Size = new System.Drawing.Size(170, 20);
            this.PogonyaAll.TabIndex = 32;
            this.PogonyaAll.TabStop = true;
            this.PogonyaAll.Text = "за весь период времени";
            this.PogonyaAll.UseVisualStyleBackColor = true;
            // 
            // BeforePogonya
            // 
            this.BeforePogonya.AutoSize = true;
            this.BeforePogonya.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.BeforePogonya.Location = new System.Drawing.Point(16, 42);
            this.BeforePogonya.Name = "BeforePogonya";
            this.BeforePogonya.Size = new System.Drawing.Size(102, 20);
            this.BeforePogonya.TabIndex = 28;
            this.BeforePogonya.Text = "до 1992 года";
            this.BeforePogonya.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
            this.groupBox1.Controls.Add(this.PogonyaAll);
            this.groupBox1.Controls.Add(this.BeforePogonya);
            this.groupBox1.Controls.Add(this.AfterPogonya);
            this.groupBox1.Controls.Add(this.Pogonya);
            this.groupBox1.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.groupBox1.Location = new System.Drawing.Point(25, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(248, 108);
            this.groupBox1.TabIndex = 35;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Поиск продублированных документов";
            // 
            // AfterPogonya
            // 
            this.AfterPogonya.AutoSize = true;
            this.AfterPogonya.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.AfterPogonya.Location = new System.Drawing.Point(16, 82);
            this.AfterPogonya.Name = "AfterPogonya";
            this.AfterPogonya.Size = new System.Drawing.Size(122, 20);
            this.AfterPogonya.TabIndex = 31;
            this.AfterPogonya.Text = "после 1995 года";
            this.AfterPogonya.UseVisualStyleBackColor = true;
            // 
            // Pogonya
            // 
            this.Pogonya.AutoSize = true;
            this.Pogonya.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.Pogonya.Location = new System.Drawing.Point(16, 62);
            this.Pogonya.Name = "Pogonya";
            this.Pogonya.Size = new System.Drawing.Size(201, 20);
            this.Pogonya.TabIndex = 30;
            this.Pogonya.Text = "в период с 1992 г.  по 1995 г.";
            this.Pogonya.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnOk.Location = new System.Drawing.Point(107, 126);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 25);
            this.btnOk.TabIndex = 36;
            this.btnOk.Text = "Искать";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnCancel.Location = new System.Drawing.Point(193, 126);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 25);
            this.btnCancel.TabIndex = 37;
            this.btnCancel.Text = "Закрыть";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FrmDouble
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(298, 158);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox1);
            this.Name = "FrmDouble";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Продублированные документы";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RadioButton PogonyaAll;
        private System.Windows.Forms.RadioButton BeforePogonya;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton AfterPogonya;
        private System.Windows.Forms.RadioButton Pogonya;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
