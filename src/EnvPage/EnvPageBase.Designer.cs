namespace CLaunch2.EnvPage {
	partial class EnvPageBase {
		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.Panel PnlFixViewPoint;
		private void InitializeComponent() {
			this.PnlFixViewPoint = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			//
			// PnlFixViewPoint
			//
			this.PnlFixViewPoint.Location = new System.Drawing.Point(625, 475);
			this.PnlFixViewPoint.Name = "PnlFixViewPoint";
			this.PnlFixViewPoint.Size = new System.Drawing.Size(10, 10);
			this.PnlFixViewPoint.TabIndex = 15;
			//
			// EnvPageBase
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.PnlFixViewPoint);
			this.Name = "EnvPageBase";
			this.Size = new System.Drawing.Size(635, 485);
			this.ResumeLayout(false);
		}
	}
}
