namespace BelmeRex
{
    partial class FrmForceTags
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
            this.txtTagName = new System.Windows.Forms.TextBox();
            this.BtnLock = new System.Windows.Forms.Button();
            this.BtnForce = new System.Windows.Forms.Button();
            this.btnRelease = new System.Windows.Forms.Button();
            this.txtForceValue = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtTagName
            // 
            this.txtTagName.Location = new System.Drawing.Point(12, 12);
            this.txtTagName.Multiline = true;
            this.txtTagName.Name = "txtTagName";
            this.txtTagName.ReadOnly = true;
            this.txtTagName.Size = new System.Drawing.Size(354, 41);
            this.txtTagName.TabIndex = 0;
            // 
            // BtnLock
            // 
            this.BtnLock.Location = new System.Drawing.Point(12, 87);
            this.BtnLock.Name = "BtnLock";
            this.BtnLock.Size = new System.Drawing.Size(68, 27);
            this.BtnLock.TabIndex = 1;
            this.BtnLock.Text = "Lock";
            this.BtnLock.UseVisualStyleBackColor = true;
            this.BtnLock.Click += new System.EventHandler(this.BtnLock_Click);
            // 
            // BtnForce
            // 
            this.BtnForce.Location = new System.Drawing.Point(133, 87);
            this.BtnForce.Name = "BtnForce";
            this.BtnForce.Size = new System.Drawing.Size(77, 27);
            this.BtnForce.TabIndex = 2;
            this.BtnForce.Text = "Force";
            this.BtnForce.UseVisualStyleBackColor = true;
            this.BtnForce.Click += new System.EventHandler(this.BtnForce_Click);
            // 
            // btnRelease
            // 
            this.btnRelease.Location = new System.Drawing.Point(260, 87);
            this.btnRelease.Name = "btnRelease";
            this.btnRelease.Size = new System.Drawing.Size(73, 27);
            this.btnRelease.TabIndex = 3;
            this.btnRelease.Text = "Release ";
            this.btnRelease.UseVisualStyleBackColor = true;
            this.btnRelease.Click += new System.EventHandler(this.btnRelease_Click);
            // 
            // txtForceValue
            // 
            this.txtForceValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtForceValue.Location = new System.Drawing.Point(12, 59);
            this.txtForceValue.Name = "txtForceValue";
            this.txtForceValue.Size = new System.Drawing.Size(354, 22);
            this.txtForceValue.TabIndex = 4;
            // 
            // FrmForceTags
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(378, 124);
            this.Controls.Add(this.txtForceValue);
            this.Controls.Add(this.btnRelease);
            this.Controls.Add(this.BtnForce);
            this.Controls.Add(this.BtnLock);
            this.Controls.Add(this.txtTagName);
            this.MaximizeBox = false;
            this.Name = "FrmForceTags";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Tag Force Window";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtTagName;
        private System.Windows.Forms.Button BtnLock;
        private System.Windows.Forms.Button BtnForce;
        private System.Windows.Forms.Button btnRelease;
        private System.Windows.Forms.TextBox txtForceValue;
    }
}
