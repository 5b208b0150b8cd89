namespace IUploader
{
    partial class MessageForm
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
            this.WarningMessageBtn = new System.Windows.Forms.Button();
            this.WarningMessageLabel = new System.Windows.Forms.Label();
            this.WarningTitleLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // WarningMessageBtn
            // 
            this.WarningMessageBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.WarningMessageBtn.Location = new System.Drawing.Point(12, 181);
            this.WarningMessageBtn.Name = "WarningMessageBtn";
            this.WarningMessageBtn.Size = new System.Drawing.Size(669, 42);
            this.WarningMessageBtn.TabIndex = 0;
            this.WarningMessageBtn.Text = "OK";
            this.WarningMessageBtn.UseVisualStyleBackColor = true;
            // 
            // WarningMessageLabel
            // 
            this.WarningMessageLabel.AutoSize = true;
            this.WarningMessageLabel.Font = new System.Drawing.Font("MS UI Gothic", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.WarningMessageLabel.Location = new System.Drawing.Point(16, 83);
            this.WarningMessageLabel.Name = "WarningMessageLabel";
            this.WarningMessageLabel.Size = new System.Drawing.Size(676, 60);
            this.WarningMessageLabel.TabIndex = 1;
            this.WarningMessageLabel.Text = "To Update Network Equipment, only one MFD shall exist in the network.\r\n\r\nMake sure that all other MFDs are turned off.\r\n";
            // 
            // WarningTitleLabel
            // 
            this.WarningTitleLabel.AutoSize = true;
            this.WarningTitleLabel.Font = new System.Drawing.Font("MS UI Gothic", 17F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.WarningTitleLabel.Location = new System.Drawing.Point(16, 25);
            this.WarningTitleLabel.Name = "WarningTitleLabel";
            this.WarningTitleLabel.Size = new System.Drawing.Size(119, 23);
            this.WarningTitleLabel.TabIndex = 2;
            this.WarningTitleLabel.Text = "CAUTION:";
            // 
            // MessageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(693, 227);
            this.ControlBox = false;
            this.Controls.Add(this.WarningTitleLabel);
            this.Controls.Add(this.WarningMessageLabel);
            this.Controls.Add(this.WarningMessageBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button WarningMessageBtn;
        private System.Windows.Forms.Label WarningMessageLabel;
        private System.Windows.Forms.Label WarningTitleLabel;
    }
}
