namespace IUploader
{
    partial class FuiError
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
            this.ErrorBtn = new System.Windows.Forms.Button();
            this.ErrorMessageLabel = new System.Windows.Forms.Label();
            this.ErrorTitleLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ErrorBtn
            // 
            this.ErrorBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ErrorBtn.Location = new System.Drawing.Point(12, 141);
            this.ErrorBtn.Name = "ErrorBtn";
            this.ErrorBtn.Size = new System.Drawing.Size(669, 42);
            this.ErrorBtn.TabIndex = 0;
            this.ErrorBtn.Text = "OK";
            this.ErrorBtn.UseVisualStyleBackColor = true;
            // 
            // ErrorMessageLabel
            // 
            this.ErrorMessageLabel.AutoSize = true;
            this.ErrorMessageLabel.Font = new System.Drawing.Font("MS UI Gothic", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ErrorMessageLabel.Location = new System.Drawing.Point(16, 83);
            this.ErrorMessageLabel.Name = "ErrorMessageLabel";
            this.ErrorMessageLabel.Size = new System.Drawing.Size(560, 20);
            this.ErrorMessageLabel.TabIndex = 1;
            this.ErrorMessageLabel.Text = "The update program could not be started.";
            // 
            // ErrorTitleLabel
            // 
            this.ErrorTitleLabel.AutoSize = true;
            this.ErrorTitleLabel.Font = new System.Drawing.Font("MS UI Gothic", 17F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ErrorTitleLabel.Location = new System.Drawing.Point(16, 25);
            this.ErrorTitleLabel.Name = "ErrorTitleLabel";
            this.ErrorTitleLabel.Size = new System.Drawing.Size(119, 23);
            this.ErrorTitleLabel.TabIndex = 2;
            this.ErrorTitleLabel.Text = "ERROR:";
            // 
            // FuiError
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(693, 187);
            this.ControlBox = false;
            this.Controls.Add(this.ErrorTitleLabel);
            this.Controls.Add(this.ErrorMessageLabel);
            this.Controls.Add(this.ErrorBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FuiError";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button ErrorBtn;
        private System.Windows.Forms.Label ErrorMessageLabel;
        private System.Windows.Forms.Label ErrorTitleLabel;
    }
}
