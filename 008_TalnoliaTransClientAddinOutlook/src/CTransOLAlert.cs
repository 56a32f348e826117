using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Talnolia.TransClient.Addin.Outlook
{
	/// <summary>
	/// Summary description for TransOLAlert.
	/// </summary>
	public class CTransOLAlert : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblOLAlert;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Guards Dispose so that components and the base form are released only once, even if
		/// Dispose is called again.
		/// </summary>
		private bool DisposedFlag;

		/// <summary>
		/// The notice has no control box, stays on top and is kept out of the taskbar, so the code
		/// that shows it must close it.
		/// </summary>
		public CTransOLAlert()
		{
			//
			// Required for Windows Form Designer support
			//
			DisposedFlag = false;
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( !DisposedFlag )
			{
				if( disposing )
				{
					if (components != null) 
					{
						components.Dispose();
					}
				}
				base.Dispose( disposing );
				DisposedFlag = true;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTransOLAlert));
			this.lblOLAlert = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblOLAlert
			// 
			resources.ApplyResources(this.lblOLAlert, "lblOLAlert");
			this.lblOLAlert.Name = "lblOLAlert";
			// 
			// TransOLAlert
			// 
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ControlBox = false;
			this.Controls.Add(this.lblOLAlert);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CTransOLAlert";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
