/*
 * Shows a fixed-size about dialog. Its captions come from per-language strings, and its body text
 * comes from files in the install directory. The constructor builds the controls, stores the
 * user's email, then picks a caption set from the user's localisation language id. The Load
 * handler later copies those captions onto the controls and reads the about and acknowledgement
 * files. The buttons open a support URL, open the license PDF, or close the form, and every way of
 * closing leaves AboutTCCViewMode set to OK for the caller to read.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Talnolia.TransClient.Common.Interfaces;
using Talnolia.TransClient.Common;
using Talnolia.Common;

namespace Talnolia.AddIn.IE.QualaVel
{
	public class AboutUS : System.Windows.Forms.Form
	{
		#region MemberVariables
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.Button BtnOK;
		private System.Windows.Forms.Button BtnLicenseAgreement;
		private System.Windows.Forms.Button BtnTechSupport;
		/// <summary>
		/// Read by the caller after the dialog closes; this class only ever assigns it OK, from
		/// both the OK button and the Closing handler.
		/// </summary>
		public AboutUSDialogMode AboutTCCViewMode;

		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblVersion;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label4;

		private CTransLanguagePair _objLanguagePair;
		private string _EmailAddress="";
		private string _ActivationCode="";
		private CTransClientUser _objUser= new CTransClientUser();

		/// <summary>
		/// Caption and message strings filled by _localizeOnLoad; for a language id it does not
		/// match, the fields without an initializer stay null and the others stay empty.
		/// </summary>
		private string _TalnoliaConfirmation;
		private string _IEMessage1;
		private string _IEMessage2 = "";
		private string _IEAboutUsOK = "";
		private string _IEAboutUsTitle;
		private string _IEAboutUsLogo;
		private string _IEAboutUsCopyright;
		private string _IEAboutUsAck;
		private string _IEAboutUsTechSupp;
		private string _IEAboutUsLicenceAgree;
		private string _txtVersion;		
		private string _txtLicenseNo="";
		#endregion


		public AboutUS(string pEmailId, string pActivationCode)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_EmailAddress=pEmailId;
			_ActivationCode=pActivationCode;

			// The email is assigned before LocalisationLanguageId is read from the same user
			// object.
			_objUser.EmailAddress=_EmailAddress;

			_objLanguagePair = new CTransLanguagePair(_objUser.LocalisationLanguageId);

			// Must run after InitializeComponent and before the form is shown, because AboutU_Load
			// copies the fields set here onto the controls when the form loads.
			_localizeOnLoad(_objUser.LocalisationLanguageId);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Contained components are released only on an explicit dispose, not on the finalizer
			// path.
			if( disposing )
			{
				if (components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutUS));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.BtnOK = new System.Windows.Forms.Button();
			this.BtnLicenseAgreement = new System.Windows.Forms.Button();
			this.BtnTechSupport = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.AccessibleDescription = null;
			this.pictureBox1.AccessibleName = null;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.BackgroundImage = null;
			this.pictureBox1.Font = null;
			this.pictureBox1.ImageLocation = null;
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			this.label2.AccessibleDescription = null;
			this.label2.AccessibleName = null;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Font = null;
			this.label2.Name = "label2";
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = null;
			this.groupBox1.AccessibleName = null;
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.BackgroundImage = null;
			this.groupBox1.Font = null;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// richTextBox1
			// 
			this.richTextBox1.AccessibleDescription = null;
			this.richTextBox1.AccessibleName = null;
			resources.ApplyResources(this.richTextBox1, "richTextBox1");
			this.richTextBox1.BackgroundImage = null;
			this.richTextBox1.Font = null;
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.ReadOnly = true;
			// 
			// BtnOK
			// 
			this.BtnOK.AccessibleDescription = null;
			this.BtnOK.AccessibleName = null;
			resources.ApplyResources(this.BtnOK, "BtnOK");
			this.BtnOK.BackgroundImage = null;
			this.BtnOK.Font = null;
			this.BtnOK.Name = "BtnOK";
			this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
			// 
			// BtnLicenseAgreement
			// 
			this.BtnLicenseAgreement.AccessibleDescription = null;
			this.BtnLicenseAgreement.AccessibleName = null;
			resources.ApplyResources(this.BtnLicenseAgreement, "BtnLicenseAgreement");
			this.BtnLicenseAgreement.BackgroundImage = null;
			this.BtnLicenseAgreement.Font = null;
			this.BtnLicenseAgreement.Name = "BtnLicenseAgreement";
			this.BtnLicenseAgreement.Click += new System.EventHandler(this.BtnLicenseAgreement_Click);
			// 
			// BtnTechSupport
			// 
			this.BtnTechSupport.AccessibleDescription = null;
			this.BtnTechSupport.AccessibleName = null;
			resources.ApplyResources(this.BtnTechSupport, "BtnTechSupport");
			this.BtnTechSupport.BackgroundImage = null;
			this.BtnTechSupport.Font = null;
			this.BtnTechSupport.Name = "BtnTechSupport";
			this.BtnTechSupport.Click += new System.EventHandler(this.BtnTechSupport_Click);
			// 
			// label3
			// 
			this.label3.AccessibleDescription = null;
			this.label3.AccessibleName = null;
			resources.ApplyResources(this.label3, "label3");
			this.label3.Font = null;
			this.label3.Name = "label3";
			// 
			// lblVersion
			// 
			this.lblVersion.AccessibleDescription = null;
			this.lblVersion.AccessibleName = null;
			resources.ApplyResources(this.lblVersion, "lblVersion");
			this.lblVersion.Font = null;
			this.lblVersion.Name = "lblVersion";
			// 
			// label4
			// 
			this.label4.AccessibleDescription = null;
			this.label4.AccessibleName = null;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Font = null;
			this.label4.Name = "label4";
			// 
			// AboutUS
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.label4);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.BtnOK);
			this.Controls.Add(this.BtnLicenseAgreement);
			this.Controls.Add(this.BtnTechSupport);
			this.Controls.Add(this.richTextBox1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutUS";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.AboutU_Closing);
			this.Load += new System.EventHandler(this.AboutU_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void BtnTechSupport_Click(object sender, System.EventArgs e)
		{
			try
			{

				// The URL comes from the configuration object and is handed to a browser process
				// as its argument; any failure is only written to the event log, and the user sees
				// nothing.
				CTransConfig transconfig= new CTransConfig();
				string strurl= transconfig.AboutTechSupportURL;
				System.Diagnostics.Process.Start("IExplore.exe",strurl);
			}
			catch(Exception ex)
			{				
				CTransEvents.Log(this,System.Diagnostics.EventLogEntryType.Error,ex);	
			}

		}

		private void BtnLicenseAgreement_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The license PDF is looked up in the directory the registry names; when it
				// exists, starting the path lets the shell open it with whatever program handles
				// that file type.
				string directoryName =  CTransRegistry.GetDirectoryNameFromRegistry();
				string path = Path.Combine( directoryName, "TalnoliaLicenseAgreement.pdf" );

					if (File.Exists( path ))
					{
						System.Diagnostics.Process.Start(path );
					}
					else
					{						
						MessageBox.Show(_IEMessage1,
							_TalnoliaConfirmation , MessageBoxButtons.OK, 
							MessageBoxIcon.Information);
					}
			}
			catch
			{
				// Any exception in the try block, including one from the registry lookup or from
				// starting a file with no program for it, shows the message saying a PDF reader is
				// not installed.
				MessageBox.Show(_IEMessage2,
					_TalnoliaConfirmation, MessageBoxButtons.OK, 
					MessageBoxIcon.Information);
			
			}
		}


		/// <summary>
		/// Picks one caption set by exact, case-sensitive string match on the id, so "0x040C"
		/// matches but "0x040c" falls to default, which assigns nothing.
		/// </summary>
		private void _localizeOnLoad(string _PLCID)
		{
			switch (_PLCID)
			{
				
				case "0x0809":
					this._IEMessage1 = "Licence Agreement file not available";
					this._IEMessage2="Abobe Reader is not installed on your system and is required to view PDF files. To download Adobe Reader free of charge go to the Talnolia download page and click on the Adobe icon.";
					this._TalnoliaConfirmation = "Talnolia Information";
					this._IEAboutUsTitle = "About Talnolia";
					this._IEAboutUsLogo = "Breaking the Language Barrier";
					this._IEAboutUsCopyright = "Copyright © 2004-2007, Talnolia Limited. All rights reserved.";
					this._IEAboutUsAck = "Acknowledgements";
					this._IEAboutUsTechSupp = "Tech Support";
					this._IEAboutUsLicenceAgree = "License Agreement";					
					this._IEAboutUsOK="OK";
					this._txtVersion="Version: ";
					this._txtLicenseNo="License No. - ";
					break;


				case "0x7C04":
					this._IEMessage1 = "用戶協定文件不可用";
					this._IEMessage2="您的系統中沒有安裝用于查看PDF檔案的Adobe Reader。要下載免費的 Adobe Reader請到 Talnolia 下載頁並點擊Adobe 圖標。";
					this._TalnoliaConfirmation = "Talnolia 信息";
					this._IEAboutUsTitle = "關於 Talnolia";
					this._IEAboutUsLogo = "打破語言障礙";
					this._IEAboutUsCopyright = "版權 © 2004-2007, Talnolia 有限公司版權所有。";
					this._IEAboutUsAck = "鳴謝";
					this._IEAboutUsTechSupp = "技術支持";
					this._IEAboutUsLicenceAgree = "用戶協定";					
					this._IEAboutUsOK="確定";
					this._txtVersion="版本: ";
					this._txtLicenseNo="執照號: - ";
					break;

				// Assigns the same strings as the first case.
				case "0x0004":
					this._IEMessage1 = "Licence Agreement file not available";
					this._IEMessage2="Abobe Reader is not installed on your system and is required to view PDF files. To download Adobe Reader free of charge go to the Talnolia download page and click on the Adobe icon.";
					this._TalnoliaConfirmation = "Talnolia Information";
					this._IEAboutUsTitle = "About Talnolia";
					this._IEAboutUsLogo = "Breaking the Language Barrier";
					this._IEAboutUsCopyright = "Copyright © 2004-2007, Talnolia Limited. All rights reserved.";
					this._IEAboutUsAck = "Acknowledgements";
					this._IEAboutUsTechSupp = "Tech Support";
					this._IEAboutUsLicenceAgree = "License Agreement";					
					this._IEAboutUsOK="OK";
					this._txtVersion="Version: ";
					this._txtLicenseNo="License No. - ";
					break;

				case "0x040C":
					this._IEMessage1 = "Fichier du contrat de licence non disponible";
					this._IEMessage2="Pour afficher des fichiers PDF, vous devez installer Adobe Acrobat Reader sur votre ordinateur. Pour télécharger cette application gratuitement, accédez à la page de téléchargement Talnolia et cliquez sur l'icône Adobe.";
					this._TalnoliaConfirmation = "Informations Talnolia";
					this._IEAboutUsTitle = "A propos de Talnolia";
					this._IEAboutUsLogo = "Communiquer sans frontières";
					this._IEAboutUsCopyright = "Copyright © 2004-2007, Talnolia Limited. Tous droits réservés.";
					this._IEAboutUsAck = "Remerciements";
					this._IEAboutUsTechSupp = "Support technique";
					this._IEAboutUsLicenceAgree = "Contrat de licence";					
					this._IEAboutUsOK="OK";					
					this._txtVersion="Version :  ";
					this._txtLicenseNo="N° de licence -  ";
					break;

				case "0x0407":
					this._IEMessage1 = "Die Lizenzvertragsdatei ist nicht verfügbar";
					this._IEMessage2="Der Adobe Reader zur Anzeige von PDF-Dateien ist nicht auf Ihrem Rechner installiert. Zum kostenlosen Download des Adobe Readers wechseln Sie bitte auf die Download-Seite von Talnolia und klicken auf das Adobe-Symbol.";
					this._TalnoliaConfirmation = "Talnolia-Informationen";
					this._IEAboutUsTitle = "Info";
					this._IEAboutUsLogo = "Überwinden der Sprachbarriere";
					this._IEAboutUsCopyright = "Copyright © 2004-2007, Talnolia Limited. Alle Rechte vorbehalten.";
					this._IEAboutUsAck = "Dankesworte";
					this._IEAboutUsTechSupp = "Technischer Support";
					this._IEAboutUsLicenceAgree = "Lizenzvertrag";					
					this._IEAboutUsOK="OK";					
					this._txtVersion="Version: ";
					this._txtLicenseNo="Lizenznr. -  ";
					break;

				case "0x0410":
					this._IEMessage1 = "Il file del Contratto di licenza non è disponibile";
					this._IEMessage2="Abobe Reader non è installato nel sistema ed è necessario per visualizzare file PDF. Per scaricare gratuitamente Adobe Reader, andare alla pagina download di Talnolia e fare clic sull'icona Adobe.";
					this._TalnoliaConfirmation = "Informazioni su Talnolia";
					this._IEAboutUsTitle = "Informazioni su Talnolia";
					this._IEAboutUsLogo = "Superare le barriere linguistiche";
					this._IEAboutUsCopyright = "Copyright © 2004-2007, Talnolia Limited. Tutti i diritti riservati.";
					this._IEAboutUsAck = "Riconoscimenti";
					this._IEAboutUsTechSupp = "Assistenza tecnica";
					this._IEAboutUsLicenceAgree = "Contratto di licenza";					
					this._IEAboutUsOK="OK";
					this._txtVersion="Versione: ";
					this._txtLicenseNo="Numero licenza - ";
					break;

				case "0x0C0A":
					this._IEMessage1 = "El Contrato de licencia no está disponible.";
					this._IEMessage2="Para ver documentos en formato PDF se necesita tener instalado el Adobe Acrobat Reader. Para descargar Adobe Reader gratuitamente, vaya a la página de descarga de Talnolia y haga clic en el icono Adobe.";
					this._TalnoliaConfirmation = "Información sobre Talnolia";
					this._IEAboutUsTitle = "Sobre Talnolia";
					this._IEAboutUsLogo = "Rompiendo la barrera del lenguaje";
					this._IEAboutUsCopyright = "Copyright © 2004-2007, Talnolia Limited. Todos los derechos reservados.";
					this._IEAboutUsAck = "Agradecimientos";
					this._IEAboutUsTechSupp = "Soporte Técnico";
					this._IEAboutUsLicenceAgree = "Contrato de licencia";					
					this._IEAboutUsOK="OK";
					this._txtVersion="Versión: ";
					this._txtLicenseNo="Nº de licencia: ";
					break;

				default:
					break;

			}

		}


		#region " Private Functions"
		private void BtnOK_Click(object sender, System.EventArgs e)
		{
			// Close raises Closing, which sets the same value again.
			AboutTCCViewMode=AboutUSDialogMode.OK;
			Close();
		}

		/// <summary>
		/// Runs on every close, including the title-bar button, so the caller sees OK however the
		/// dialog was dismissed.
		/// </summary>
		private void AboutU_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			AboutTCCViewMode=AboutUSDialogMode.OK;	
		}
		private string RetrunAcknowledgemnet()
		{
			return FileString("Acknowledgements.txt");
		}
		private string ReturnAboutText()
		{
			return FileString("TalnoliaAbout.txt");

		}



		/// <summary>
		/// Builds the path with a plain backslash, loads the file through the decryption call into
		/// a stream, and joins its lines with no separator, so a file holding the lines "ab" and
		/// "cd" yields "abcd". A missing file gives a fixed English message whatever language was
		/// chosen.
		/// </summary>
		private string FileString(string pFileName)
		{
			string directoryName = CTransRegistry.GetDirectoryNameFromRegistry();					
			string path = directoryName  + "\\"+ pFileName;
			if (File.Exists( path ))
			{
				Stream fileContent = CTransEncryption.DecryptAndLoadFileToStream( path );
				StreamReader objStreamReader = new StreamReader(fileContent);
				string strText="";
				string strFinalString="";
				// ReadLine returns null at end of stream, which both skips the append and ends the
				// loop; an empty file returns an empty string.
				while(strText!=null)
				{
					strText=objStreamReader.ReadLine();
					if(strText!=null)
					{
						strFinalString+=strText;
					}
				}
				return strFinalString;
			}
			else
				return "About information is not available";
		}



		private void AboutU_Load(object sender, System.EventArgs e)
		{
			// Runs when the form is first shown, after the constructor has filled the caption
			// fields; a language id with no case leaves these texts null or empty.
			this.Text=this._IEAboutUsTitle;
			this.label1.Text=this._IEAboutUsLogo;
			this.label4.Text=this._IEAboutUsCopyright;
			this.label3.Text=this._IEAboutUsAck;
			this.BtnTechSupport.Text=this._IEAboutUsTechSupp;
			this.BtnLicenseAgreement.Text=this._IEAboutUsLicenceAgree;
			this.BtnOK.Text=this._IEAboutUsOK;
			// Both texts are read from disk each time a new dialog loads, so edits to the files
			// appear the next time it opens.
			label2.Text=ReturnAboutText();
			richTextBox1.Text=RetrunAcknowledgemnet();
			// The version number is fixed in code and prefixed with the localised label, giving
			// for example "Version: 2.0.2".
			string strTCCToolbarSBProductVersion="2.0.2";
			lblVersion.Text=_txtVersion + strTCCToolbarSBProductVersion;
		}



		#endregion


	}
}
