namespace BrideVex.Forms
{
    partial class SplashForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashForm));
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.pictureBoxCoding = new System.Windows.Forms.PictureBox();
            this.Splashlabel = new MetroFramework.Controls.MetroLabel();
            this.pictureBox_hintergrund = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCoding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_hintergrund)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Image = global::BrideVex.Properties.Resources._01_alneVia_Hauptlogo_Neutral;
            this.pictureBoxLogo.Location = new System.Drawing.Point(58, 77);
            this.pictureBoxLogo.Name = "pictureBox1";
            this.pictureBoxLogo.Size = new System.Drawing.Size(526, 135);
            this.pictureBoxLogo.TabIndex = 0;
            this.pictureBoxLogo.TabStop = false;
            // 
            // pictureBoxCoding
            // 
            this.pictureBoxCoding.Image = global::BrideVex.Properties.Resources.animation_coding;
            this.pictureBoxCoding.Location = new System.Drawing.Point(38, 77);
            this.pictureBoxCoding.Name = "pictureBox2";
            this.pictureBoxCoding.Size = new System.Drawing.Size(84, 83);
            this.pictureBoxCoding.TabIndex = 1;
            this.pictureBoxCoding.TabStop = false;
            // 
            // Splashlabel
            // 
            this.Splashlabel.BackColor = System.Drawing.Color.Transparent;
            this.Splashlabel.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.Splashlabel.ForeColor = System.Drawing.Color.FromArgb(0, 135, 191);
            this.Splashlabel.Location = new System.Drawing.Point(397, 241);
            this.Splashlabel.Name = "Splashlabel";
            this.Splashlabel.Size = new System.Drawing.Size(215, 20);
            this.Splashlabel.Style = MetroFramework.MetroColorStyle.Black;
            this.Splashlabel.TabIndex = 2;
            this.Splashlabel.Text = "t";
            this.Splashlabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.Splashlabel.UseCustomBackColor = true;
            this.Splashlabel.UseCustomForeColor = true;
            // 
            // pictureBox_hintergrund
            // 
            this.pictureBox_hintergrund.Image = global::BrideVex.Properties.Resources.hintergrund;
            this.pictureBox_hintergrund.Location = new System.Drawing.Point(0, 501);
            this.pictureBox_hintergrund.Name = "pictureBox_hintergrund";
            this.pictureBox_hintergrund.Size = new System.Drawing.Size(920, 80);
            this.pictureBox_hintergrund.TabIndex = 11;
            this.pictureBox_hintergrund.TabStop = false;
            // 
            // SplashForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(614, 264);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox_hintergrund);
            this.Controls.Add(this.Splashlabel);
            this.Controls.Add(this.pictureBoxCoding);
            this.Controls.Add(this.pictureBoxLogo);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCoding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_hintergrund)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.PictureBox pictureBoxCoding;
        private MetroFramework.Controls.MetroLabel Splashlabel;
        private System.Windows.Forms.PictureBox pictureBox_hintergrund;
    }
}
