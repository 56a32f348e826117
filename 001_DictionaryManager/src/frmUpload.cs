/*
 * Shows the current user's compile-log entries in a list view and lets the user clear them.
 * LoadUploads is the single path that fills the list. It empties the list, asks CDictionaryCompile
 * for the logs of the user's email address and adds one row per record. Both the Load handler and
 * Clear call it inside try blocks. Any failure is logged as an error event and shown in a message
 * box, and the window stays open.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Talnolia.TransClient.TDM;
using Talnolia.Common;

namespace DictionaryManager
{
	/// <summary>
	/// The uploads of the dictionary to the compilation server, from the compile log (TDMLog.dict):
	/// queue id, date, status and status text of each request. Clear removes the finished ones
	/// (CDictionaryCompile.ClearLog keeps those still queued).
	/// </summary>
	public class frmUpload : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblUploads;
		private System.Windows.Forms.ListView lsvUploads;
		private System.Windows.Forms.ColumnHeader colQueueId;
		private System.Windows.Forms.ColumnHeader colDate;
		private System.Windows.Forms.ColumnHeader colStatus;
		private System.Windows.Forms.ColumnHeader colDescription;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.Button btnClose;
		private System.ComponentModel.Container components = null;

		public frmUpload()
		{
			InitializeComponent();
		}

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
		private void InitializeComponent()
		{
			this.lblUploads = new System.Windows.Forms.Label();
			this.lsvUploads = new System.Windows.Forms.ListView();
			this.colQueueId = new System.Windows.Forms.ColumnHeader();
			this.colDate = new System.Windows.Forms.ColumnHeader();
			this.colStatus = new System.Windows.Forms.ColumnHeader();
			this.colDescription = new System.Windows.Forms.ColumnHeader();
			this.btnClear = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblUploads
			// 
			this.lblUploads.Location = new System.Drawing.Point(12, 12);
			this.lblUploads.Name = "lblUploads";
			this.lblUploads.Size = new System.Drawing.Size(496, 20);
			this.lblUploads.Text = "Dictionary uploads for compilation on the server:";
			// 
			// lsvUploads
			// 
			this.lsvUploads.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colQueueId,
			this.colDate,
			this.colStatus,
			this.colDescription});
			this.lsvUploads.FullRowSelect = true;
			this.lsvUploads.Location = new System.Drawing.Point(12, 36);
			this.lsvUploads.MultiSelect = false;
			this.lsvUploads.Name = "lsvUploads";
			this.lsvUploads.Size = new System.Drawing.Size(496, 200);
			this.lsvUploads.TabIndex = 0;
			this.lsvUploads.View = System.Windows.Forms.View.Details;
			// 
			// colQueueId
			// 
			this.colQueueId.Text = "Queue Id";
			this.colQueueId.Width = 70;
			// 
			// colDate
			// 
			this.colDate.Text = "Date";
			this.colDate.Width = 140;
			// 
			// colStatus
			// 
			this.colStatus.Text = "Status";
			this.colStatus.Width = 50;
			// 
			// colDescription
			// 
			this.colDescription.Text = "Description";
			this.colDescription.Width = 220;
			// 
			// btnClear
			// 
			this.btnClear.BackColor = System.Drawing.Color.PeachPuff;
			this.btnClear.Location = new System.Drawing.Point(352, 246);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(75, 23);
			this.btnClear.TabIndex = 1;
			this.btnClear.Text = "Clear";
			this.btnClear.UseVisualStyleBackColor = false;
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// btnClose
			// 
			this.btnClose.BackColor = System.Drawing.Color.PeachPuff;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(433, 246);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = false;
			// 
			// frmUpload
			// 
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(520, 281);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.lsvUploads);
			this.Controls.Add(this.lblUploads);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmUpload";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Uploads";
			this.Load += new System.EventHandler(this.frmUpload_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void LoadUploads()
		{
			// Clearing first means a reload never duplicates rows, and an empty or missing log
			// leaves an empty list.
			lsvUploads.Items.Clear();
			DataSet objLogs = new CDictionaryCompile().GetCLogs(CUserClientProperties.strEmailAddress);
			// Without a CLog table there is nothing to show, so the list stays empty.
			if (!objLogs.Tables.Contains("CLog"))
			{
				return;
			}
			foreach (DataRow objRow in objLogs.Tables["CLog"].Rows)
			{
				// ToString turns database nulls into empty text, so missing values show as blank
				// cells. The column order here must match the four headers.
				ListViewItem objItem = lsvUploads.Items.Add(objRow["L_QID"].ToString());
				objItem.SubItems.Add(objRow["L_DT"].ToString());
				objItem.SubItems.Add(objRow["L_Status"].ToString());
				objItem.SubItems.Add(objRow["L_StatusDesc"].ToString());
			}
		}

		private void frmUpload_Load(object sender, System.EventArgs e)
		{
			try
			{
				LoadUploads();
			}
			catch (Exception objEx)
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, objEx);
				MessageBox.Show(objEx.Message);
			}
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			try
			{
				new CDictionaryCompile().ClearLog(CUserClientProperties.strEmailAddress);
				// Reloading after ClearLog shows what the log kept, not what the list held before.
				LoadUploads();
			}
			catch (Exception objEx)
			{
				CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, objEx);
				MessageBox.Show(objEx.Message);
			}
		}
	}
}
