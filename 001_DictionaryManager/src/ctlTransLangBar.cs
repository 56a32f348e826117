/*
 * Builds a bar of language buttons for a translation client. LoadData empties the control, adds a
 * 24 by 23 pixel ".." button at the top-left whose tooltip names the current source language, then
 * passes the control and the source code m_SL to CButtonArray for the other languages. Clicking
 * that button opens a language dialog, and a different choice is stored in m_SL and the bar is
 * rebuilt. InitHandler copies the client e-mail address into the user object that supplies the
 * tooltip's localisation language id.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data.OleDb;
using System.Data;

using Talnolia.TransClient.Common;

namespace DictionaryManager
{
	public class ctlTransLangBar : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Button btnLangBar;
	
		CTransClientUser objTransUser = new CTransClientUser ();

		private string m_SL;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Keeps a copy of the tooltip text last set on the language button.
		/// </summary>
		private string m_TT;

		public ctlTransLangBar()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		
		}

		
		public string SourceLanguage	// Language code for language of source
		{
			get
			{
				return m_SL;
			}
			set
			{
				m_SL = value;
			}
		}

		private void createLangButton ()
		{
			Button newButton = new Button ();
			this.Controls.Add (newButton);
			newButton.Width = 24;
			newButton.Height = 23;
			newButton.Location = new Point (0, 0);
			newButton.FlatStyle = FlatStyle.Popup;
			newButton.BackColor = Color.PeachPuff;
			newButton.Font = new System.Drawing.Font ("Microsoft Sans Serif", 11F, FontStyle.Bold );
		
			ToolTip newToolTip = new ToolTip ();
			
			// The resource text holds a $$LANG$$ placeholder, which is replaced by the source
			// language's name localised into the user's localisation language.
			string sText = frmDM.GetResourceString ("TDMMessage166");
			CTransLanguagePair objLang = new CTransLanguagePair (objTransUser.LocalisationLanguageId);
			sText = sText.Replace ("$$LANG$$", objLang.GetLocalisedLanguage (m_SL) );
			
			newToolTip.SetToolTip (newButton, sText );
			m_TT = sText;

			newButton.Text = "..";
			newButton.Click += new EventHandler(aButton_Click);

		}

		/// <summary>
		/// Rebuilds the bar from scratch using m_SL as it stands at call time, so it must run again
		/// whenever SourceLanguage changes.
		/// </summary>
		public void LoadData ()
		{
			// Clear the Containper
			for (int i = this.Controls.Count -1; i >= 0; i-- )
			{
				// Counting down keeps the remaining indices valid as the collection shrinks; this
				// also removes the designer-created btnLangBar.
				this.Controls.RemoveAt (i);
			}		
		
			// Create + Add the language dropdown menu
			createLangButton ();
			// Get all the other languages and create some buttons for em
			CButtonArray objButtons = new CButtonArray (this, m_SL );
		}

		public void InitHandler ()
		{
			objTransUser.EmailAddress = CUserClientProperties.strEmailAddress;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctlTransLangBar));
			this.btnLangBar = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnLangBar
			// 
			this.btnLangBar.AccessibleDescription = resources.GetString("btnLangBar.AccessibleDescription");
			this.btnLangBar.AccessibleName = resources.GetString("btnLangBar.AccessibleName");
			this.btnLangBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnLangBar.Anchor")));
			this.btnLangBar.BackColor = System.Drawing.Color.PeachPuff;
			this.btnLangBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnLangBar.BackgroundImage")));
			this.btnLangBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnLangBar.Dock")));
			this.btnLangBar.Enabled = ((bool)(resources.GetObject("btnLangBar.Enabled")));
			this.btnLangBar.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnLangBar.FlatStyle")));
			this.btnLangBar.Font = ((System.Drawing.Font)(resources.GetObject("btnLangBar.Font")));
			this.btnLangBar.Image = ((System.Drawing.Image)(resources.GetObject("btnLangBar.Image")));
			this.btnLangBar.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnLangBar.ImageAlign")));
			this.btnLangBar.ImageIndex = ((int)(resources.GetObject("btnLangBar.ImageIndex")));
			this.btnLangBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnLangBar.ImeMode")));
			this.btnLangBar.Location = ((System.Drawing.Point)(resources.GetObject("btnLangBar.Location")));
			this.btnLangBar.Name = "btnLangBar";
			this.btnLangBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnLangBar.RightToLeft")));
			this.btnLangBar.Size = ((System.Drawing.Size)(resources.GetObject("btnLangBar.Size")));
			this.btnLangBar.TabIndex = ((int)(resources.GetObject("btnLangBar.TabIndex")));
			this.btnLangBar.Text = resources.GetString("btnLangBar.Text");
			this.btnLangBar.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnLangBar.TextAlign")));
			this.btnLangBar.Visible = ((bool)(resources.GetObject("btnLangBar.Visible")));
			this.btnLangBar.Click += new System.EventHandler(this.btnLangBar_Click);
			// 
			// ctlTransLangBar
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.btnLangBar);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ctlTransLangBar";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.ctlTransLangBar_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnLangBar_Click(object sender, System.EventArgs e)
		{
		}

		private void aButton_Click(object sender, System.EventArgs e)
		{
			frmLangBarChangeLanguage objChangeLang = new frmLangBarChangeLanguage();
			objChangeLang.SourceLanguage = m_SL;
			objChangeLang.ShowDialog ();

			// Rebuilding only on a changed code avoids recreating every button when the dialog
			// returns the same language.
			if (objChangeLang.SourceLanguage != m_SL )
			{
				m_SL = objChangeLang.SourceLanguage.ToString ();
				LoadData ();
			}
		}

	
		private void ctlTransLangBar_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
