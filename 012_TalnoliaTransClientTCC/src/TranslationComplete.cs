/*
 * Shows a fixed, topmost dialog after a translation finishes, with a caller-supplied message and
 * file name, and lets the user open, move or delete the file at the path given to the constructor.
 * All three button handlers act on that one stored path. Open and Delete close the form. Save As
 * closes it only when the move succeeds. Exceptions from moving or deleting the file are shown in
 * a message box and are not rethrown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace Talnolia.TransClient.TCC
{
	public class TranslationComplete : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button BtnOpen;		
		private System.Windows.Forms.Button BtnSaveAs;		
		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Label LblTranslated;
		private System.Windows.Forms.Label LblTranslatedFilePath;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Starts as Cancel, and none of the button handlers below change it.
		/// </summary>
		public DialogMode Mode = DialogMode.Cancel;
		/// <summary>
		/// Path of the file that every button acts on. If it is empty, Open launches nothing.
		/// </summary>
		private string _TranslatedFilePath = "";
		/// <summary>
		/// MessageOnWindow and FileName only fill the two labels, so the file name shown to the
		/// user can differ from pTranslatedFilePath, which the buttons actually use.
		/// </summary>
		public TranslationComplete(String MessageOnWindow, String FileName, String pTranslatedFilePath)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			LblTranslated.Text = MessageOnWindow;
			LblTranslatedFilePath.Text = FileName;			
			this._TranslatedFilePath = pTranslatedFilePath;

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.LblTranslated = new System.Windows.Forms.Label();			
			this.BtnOpen = new System.Windows.Forms.Button();
			this.BtnSaveAs = new System.Windows.Forms.Button();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.LblTranslatedFilePath = new System.Windows.Forms.Label();
			this.SuspendLayout();			
			// 
			// LblTranslated
			// 
			this.LblTranslated.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.LblTranslated.Location = new System.Drawing.Point(80, 8);
			this.LblTranslated.Name = "LblTranslated";
			this.LblTranslated.Size = new System.Drawing.Size(416, 24);
			this.LblTranslated.TabIndex = 0;			
			this.LblTranslated.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// BtnOpen
			// 
			this.BtnOpen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.BtnOpen.Location = new System.Drawing.Point(108, 72);
			this.BtnOpen.Name = "BtnOpen";
			this.BtnOpen.Size = new System.Drawing.Size(96, 23);
			this.BtnOpen.TabIndex = 1;
			this.BtnOpen.Text = "&Open";
			this.BtnOpen.Click += new System.EventHandler(this.BtnOpen_Click);			
			// 
			// BtnSaveAs
			// 
			this.BtnSaveAs.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.BtnSaveAs.Location = new System.Drawing.Point(212, 72);
			this.BtnSaveAs.Name = "BtnSaveAs";
			this.BtnSaveAs.Size = new System.Drawing.Size(96, 23);
			this.BtnSaveAs.TabIndex = 2;
			this.BtnSaveAs.Text = "Save &As";
			this.BtnSaveAs.Click += new System.EventHandler(this.BtnSaveAs_Click);
			// 
			// BtnCancel
			// 
			this.BtnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.BtnCancel.Location = new System.Drawing.Point(316, 72);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new System.Drawing.Size(96, 23);
			this.BtnCancel.TabIndex = 3;
			this.BtnCancel.Text = "&Delete";
			this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// LblTranslatedFilePath
			// 
			this.LblTranslatedFilePath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.LblTranslatedFilePath.Location = new System.Drawing.Point(64, 32);
			this.LblTranslatedFilePath.Name = "LblTranslatedFilePath";
			this.LblTranslatedFilePath.Size = new System.Drawing.Size(448, 23);
			this.LblTranslatedFilePath.TabIndex = 4;
			this.LblTranslatedFilePath.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// TranslationComplete
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(520, 101);
			this.Controls.Add(this.LblTranslatedFilePath);
			this.Controls.Add(this.BtnCancel);
			this.Controls.Add(this.BtnSaveAs);
			this.Controls.Add(this.BtnOpen);
			this.Controls.Add(this.LblTranslated);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;			
			this.MaximizeBox = false;
			this.Name = "TranslationComplete";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Talnolia Information";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.TranslationComplete_Load);           
			this.ResumeLayout(false);

		}
		#endregion

		private void BtnOpen_Click(object sender, System.EventArgs e)
		{
			// An empty path skips the launch, but the dialog still closes.
			if (this._TranslatedFilePath != "")
			{
				System.Diagnostics.Process.Start(this._TranslatedFilePath);
			}
			this.Close();
		}

		private void BtnSaveAs_Click(object sender, System.EventArgs e)
		{
			string[] aTemplateFilePathCollection;
			string aTemplateFileName = "";
			string aTemplateFolderPath = "";
			string aTemplateFilePath = this._TranslatedFilePath;
			// For example, "C:\out\doc.txt" splits into "C:", "out" and "doc.txt", which gives the
			// file name "doc.txt" and the folder "C:\out\". A path with no backslash gives an
			// empty folder.
			aTemplateFilePathCollection = aTemplateFilePath.Split('\\');
			aTemplateFileName = aTemplateFilePathCollection[aTemplateFilePathCollection.Length - 1].ToString();

			// Joins every segment except the last one, adding a backslash after each.
			for (int index = 0; index < aTemplateFilePathCollection.Length - 1 ; index++)
			{
				aTemplateFolderPath = aTemplateFolderPath + aTemplateFilePathCollection[index].ToString() + "\\";
			}
			System.Windows.Forms.SaveFileDialog saveFileDialogProject = new SaveFileDialog();
			saveFileDialogProject.Title = "Save As";
			saveFileDialogProject.InitialDirectory = aTemplateFolderPath;
			saveFileDialogProject.FileName = aTemplateFileName;
			saveFileDialogProject.AddExtension = true;							
			// If the user cancels the save dialog, this form stays open.
			if (saveFileDialogProject.ShowDialog() == DialogResult.OK && saveFileDialogProject.FileName!="")
			{
				try
				{
					// This moves the file rather than copying it, so nothing is left at the old
					// path. If the move throws, the form stays open and the user can try again.
					File.Move(this._TranslatedFilePath, saveFileDialogProject.FileName);
					this.Close();
				}
				catch(Exception ex)
				{					
					MessageBox.Show(ex.Message, "");
				}
			}
		}

		private void TranslationComplete_Load(object sender, System.EventArgs e)
		{
		
		}

		private void BtnCancel_Click(object sender, System.EventArgs e)
		{
            DialogResult result = MessageBox.Show(" Are you sure you want to delete this translation ? ", "Talnolia Information",
              MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            // Answering No leaves the file alone and keeps the dialog open.
            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    if (File.Exists(this._TranslatedFilePath))
                    {
                        File.Delete(this._TranslatedFilePath);
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "");
                }

                // Runs even when the delete threw, after the error message has been shown.
                this.Close();
            }
		}
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Assigns the style rather than combining it with the base value, so any class
                // style bits set by the base form are replaced.
                cp.ClassStyle = 520;
                return cp;
            }
        }
    }
}
