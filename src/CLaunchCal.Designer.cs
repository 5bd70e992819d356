namespace CLaunch2 {
    partial class CLaunchCal {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // CLaunchCal
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(200, 200);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CLaunchCal";
            this.Text = "カレンダー";
            this.TopMost = true;
            this.Activated += new System.EventHandler(this.CLaunchCal_Activated);
            this.Deactivate += new System.EventHandler(this.CLaunchCal_Deactivate);
            this.Shown += new System.EventHandler(this.CLaunchCal_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CLaunchCal_Paint);
            this.DoubleClick += new System.EventHandler(this.CLaunchCal_DoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CLaunchCal_MouseDown);
            this.MouseEnter += new System.EventHandler(this.CLaunchCal_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.CLaunchCal_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CLaunchCal_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CLaunchCal_MouseUp);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
