namespace BrideVex.Forms
{
    partial class Freischaltung
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Freischaltung));
            this.metroTile_BT_OK = new MetroFramework.Controls.MetroTile();
            this.textBox_freischaltung = new System.Windows.Forms.TextBox();
            this.metroTile_help = new MetroFramework.Controls.MetroTile();
            this.label_freischaltung = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox_hintergrund = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.metroLabel_freischaltung = new MetroFramework.Controls.MetroLabel();
            this.metroLabel_freischaltung_online = new MetroFramework.Controls.MetroLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_hintergrund)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // metroTile_BT_OK
            // 
            this.metroTile_BT_OK.ActiveControl = null;
            this.metroTile_BT_OK.BackColor = System.Drawing.Color.Firebrick;
            this.metroTile_BT_OK.Location = new System.Drawing.Point(565, 329);
            this.metroTile_BT_OK.Name = "metroTile_BT_OK";
            this.metroTile_BT_OK.Size = new System.Drawing.Size(50, 29);
            this.metroTile_BT_OK.TabIndex = 14;
            this.metroTile_BT_OK.Text = "OK";
            this.metroTile_BT_OK.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.metroTile_BT_OK.TileTextFontWeight = MetroFramework.MetroTileTextWeight.Regular;
            this.metroTile_BT_OK.UseCustomBackColor = true;
            this.metroTile_BT_OK.UseSelectable = true;
            this.metroTile_BT_OK.Click += new System.EventHandler(this.metroTile_BT_OK_Click);
            // 
            // textBox_freischaltung
            // 
            this.textBox_freischaltung.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_freischaltung.Location = new System.Drawing.Point(317, 329);
            this.textBox_freischaltung.MaxLength = 10;
            this.textBox_freischaltung.Name = "textBox_freischaltung";
            this.textBox_freischaltung.Size = new System.Drawing.Size(240, 29);
            this.textBox_freischaltung.TabIndex = 13;
            this.textBox_freischaltung.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // metroTile_help
            // 
            this.metroTile_help.ActiveControl = null;
            this.metroTile_help.Location = new System.Drawing.Point(20, 20);
            this.metroTile_help.Name = "metroTile_help";
            this.metroTile_help.Size = new System.Drawing.Size(50, 29);
            this.metroTile_help.TabIndex = 12;
            this.metroTile_help.Text = "Help";
            this.metroTile_help.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.metroTile_help.UseSelectable = true;
            this.metroTile_help.Click += new System.EventHandler(this.metroTile_help_Click);
            // 
            // label_freischaltung
            // 
            this.label_freischaltung.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_freischaltung.Image = global::BrideVex.Properties.Resources.pin_freischaltung;
            this.label_freischaltung.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_freischaltung.Location = new System.Drawing.Point(317, 199);
            this.label_freischaltung.Name = "label_freischaltung";
            this.label_freischaltung.Size = new System.Drawing.Size(298, 94);
            this.label_freischaltung.TabIndex = 18;
            this.label_freischaltung.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::BrideVex.Properties.Resources.keyboard;
            this.pictureBox2.Location = new System.Drawing.Point(0, 549);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(40, 30);
            this.pictureBox2.TabIndex = 17;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // pictureBox_hintergrund
            // 
            this.pictureBox_hintergrund.Image = global::BrideVex.Properties.Resources.hintergrund;
            this.pictureBox_hintergrund.Location = new System.Drawing.Point(0, 499);
            this.pictureBox_hintergrund.Name = "pictureBox_hintergrund";
            this.pictureBox_hintergrund.Size = new System.Drawing.Size(920, 80);
            this.pictureBox_hintergrund.TabIndex = 16;
            this.pictureBox_hintergrund.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::BrideVex.Properties.Resources.LoginHere;
            this.pictureBox1.Location = new System.Drawing.Point(320, 199);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(295, 60);
            this.pictureBox1.TabIndex = 15;
            this.pictureBox1.TabStop = false;
            // 
            // metroLabel_freischaltung
            // 
            this.metroLabel_freischaltung.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.metroLabel_freischaltung.ForeColor = System.Drawing.Color.Red;
            this.metroLabel_freischaltung.Location = new System.Drawing.Point(317, 293);
            this.metroLabel_freischaltung.Name = "metroLabel_freischaltung";
            this.metroLabel_freischaltung.Size = new System.Drawing.Size(298, 33);
            this.metroLabel_freischaltung.TabIndex = 19;
            this.metroLabel_freischaltung.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.metroLabel_freischaltung.UseCustomForeColor = true;
            // 
            // metroLabel_freischaltung_online
            // 
            this.metroLabel_freischaltung_online.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel_freischaltung_online.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel_freischaltung_online.ForeColor = System.Drawing.Color.Red;
            this.metroLabel_freischaltung_online.Location = new System.Drawing.Point(302, 361);
            this.metroLabel_freischaltung_online.Name = "metroLabel_freischaltung_online";
            this.metroLabel_freischaltung_online.Size = new System.Drawing.Size(331, 33);
            this.metroLabel_freischaltung_online.TabIndex = 20;
            this.metroLabel_freischaltung_online.Text = "Für Diesen Vorgang muss eine Onlineverbindung bestehen !";
            this.metroLabel_freischaltung_online.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.metroLabel_freischaltung_online.UseCustomForeColor = true;
            // 
            // Freischaltung
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(920, 580);
            this.Controls.Add(this.metroLabel_freischaltung_online);
            this.Controls.Add(this.metroLabel_freischaltung);
            this.Controls.Add(this.label_freischaltung);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox_hintergrund);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.metroTile_BT_OK);
            this.Controls.Add(this.textBox_freischaltung);
            this.Controls.Add(this.metroTile_help);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Freischaltung";
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.DropShadow;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_hintergrund)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private MetroFramework.Controls.MetroTile metroTile_BT_OK;
        private System.Windows.Forms.TextBox textBox_freischaltung;
        private MetroFramework.Controls.MetroTile metroTile_help;
        private System.Windows.Forms.Label label_freischaltung;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox_hintergrund;
        private System.Windows.Forms.PictureBox pictureBox1;
        private MetroFramework.Controls.MetroLabel metroLabel_freischaltung;
        private MetroFramework.Controls.MetroLabel metroLabel_freischaltung_online;
    }
}
