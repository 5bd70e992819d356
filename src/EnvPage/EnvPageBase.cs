/*
 * Base settings page for the environment dialog: it keeps the dialog and form given at
 * construction, reads the previous form, menu and calendar from that dialog, and stores the
 * environment from SetEnv.
 */
using System.Windows.Forms;


namespace CLaunch2.EnvPage {
	public partial class EnvPageBase:UserControl {
		protected DlgEnv _DlgEnv;
		
		protected CLaunchEnv _CEnv;
		protected CLaunchForm _CForm;
		protected CLaunchForm _PrevCForm { get { return _DlgEnv.PrevCForm; } }
		protected CLaunchMenu _PrevCMenu { get { return _DlgEnv.PrevCMenu; } }
		protected CLaunchCal _PrevCal { get { return _DlgEnv.PrevCal; } }

		protected bool _IsSetup=false;
		
		public EnvPageBase() {
			this.InitializeComponent();
		}
		public EnvPageBase(DlgEnv de,CLaunchForm cf) {
			this.InitializeComponent();
			// The 10x10 panel fills the bottom-right corner of the 635x485 page; sending it back
			// keeps it behind the other controls.
			this.PnlFixViewPoint.SendToBack();
			this._DlgEnv=de;
			this._CForm=cf;
		}
		public virtual bool SetEnv(CLaunchEnv env) {
			_CEnv=env;
			return true;
		}
		public virtual bool GetEnv() {
			// GetEnv returns false until SetEnv has stored a non-null environment.
			if (_CEnv==null) return false;
			return true;
		}
		protected override void Dispose(bool disposing) {
			if(disposing&&components!=null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
