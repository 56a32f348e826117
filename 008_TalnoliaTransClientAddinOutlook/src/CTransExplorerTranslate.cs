/*
 * Shows a fixed dialog that lists the mail items of an Outlook explorer selection, lets the user
 * set translation options for each one, and submits the checked mails for translation. On load,
 * MakeTranslateDataSet builds one DataTable row per mail item, and the grid binds to that table.
 * Each row holds a CTransMailTranslationProperties object plus check, sender and word-count
 * columns. Selecting a row copies its properties into the option controls through SelectMail, and
 * each control's change handler writes edits back into the properties of the grid's current row.
 * The Translate button runs one validator chosen by the user's tier, then sends each eligible mail
 * with its properties.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace Talnolia.TransClient.Addin.Outlook
{
    /// <summary>
    /// Outlook Explorer's CTransExplorerTranslate
    /// </summary>
    public class CTransExplorerTranslate : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs Translate; the dialog closes only when Translate returns true, so a failed
        /// validation keeps the user's per-row edits on screen.
        /// </summary>
        private System.Windows.Forms.Button btnTranslate;
        /// <summary>
        /// Its DialogResult is Cancel in InitializeComponent, so besides the Click handler's Close
        /// it also sets the form's result when the form is shown with ShowDialog.
        /// </summary>
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlGrid;
        /// <summary>
        /// This checkbox and the other controls in grpGlobalProp show the selected row's settings.
        /// SelectMail fills them, and their change handlers push edits back into that row's
        /// CTransMailTranslationProperties.
        /// </summary>
        private System.Windows.Forms.CheckBox chkTranslateSubjectField;
        private System.Windows.Forms.CheckBox chkAllowAlternateTranslation;
        private System.Windows.Forms.Label lblFormality;
        /// <summary>
        /// Holds two resource items. Index 0 maps to Formality true and index 1 to false, both in
        /// SelectMail and in cmbFormality_SelectedIndexChanged, so reordering the items flips the
        /// meaning.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbFormality;
        /// <summary>
        /// Bound in Load to the sorted profile view with DisplayMember P_Name and ValueMember
        /// P_GUID, so SelectedValue is the GUID that gets stored into the row's DictionaryProfile.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbDictionaryProfile;
        private System.Windows.Forms.Label lblDictionaryProfile;
        private System.Windows.Forms.Label lblSource;
        /// <summary>
        /// Sorted, and refilled from localised language names on each SelectMail, so code finds
        /// entries with FindString by name and never relies on a fixed index.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbSource;       
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Flag used to check if the object was already disposed or not and prevent the crash.
        /// </summary>
        bool DisposedFlag;

        /// <summary>
        /// Read-only preview of the selected row's subject; txtEmailBody below previews the body
        /// text that is stored in the row and later sent.
        /// </summary>
        private System.Windows.Forms.TextBox txtSubject;
        private System.Windows.Forms.GroupBox grpGlobalProp;
        private System.Windows.Forms.GroupBox grpEmail;
        /// <summary>
        /// Bound to TranslateDataTable in Load. Its MouseUp handler, not Click, drives row
        /// selection and the read-only warnings.
        /// </summary>
        private CTransDataGrid grdEmail;
        private System.Windows.Forms.Label lblTarget;
        private System.Windows.Forms.ComboBox cmbTarget;
        /// <summary>
        /// Disabled at the end of Load, so the user cannot toggle it; its state only changes when
        /// SelectMail assigns it from the row.
        /// </summary>
        private System.Windows.Forms.CheckBox chkTransNewMsgBlk;
        private System.Windows.Forms.Label lblEmailBody;
        private System.Windows.Forms.TextBox txtEmailBody;
        private System.Windows.Forms.Label lblSubject;
        /// <summary>
        /// HelpNamespace is set in Load from the help file path; per-control keywords and
        /// navigators come from the form's resources.
        /// </summary>
        private System.Windows.Forms.HelpProvider TalnoliaHelpProvider;
        /// <summary>
        /// TransOutlookAddin
        /// </summary>
        private CTransOutlookAddin _TransOutlookAddin = null;
        /// <summary>
        /// TransClientUser
        /// </summary>
        private Talnolia.TransClient.Common.CTransClientUser _TransClientUser = null;
        /// <summary>
        /// OutlookSelection
        /// </summary>
        private CSelection _OutlookSelection = null;
        /// <summary>
        /// TransLanguagePair
        /// </summary>
        private Talnolia.TransClient.Common.CTransLanguagePair _TransLanguagePair = null;
        /// <summary>
        /// TranslateTableStyle
        /// </summary>
        private System.Windows.Forms.DataGridTableStyle _TranslateTableStyle = null;
        /// <summary>
        /// TranslateDataSet
        /// </summary>
        private System.Data.DataSet _TranslateDataSet = null;
        /// <summary>
        /// TranslateDataTable
        /// </summary>
        private System.Data.DataTable _TranslateDataTable = null;
        /// <summary>
        /// MailDataDataColumn
        /// </summary>
        private System.Data.DataColumn _MailDataDataColumn = null;
        /// <summary>
        /// TranslateThisMailDataColumn
        /// </summary>
        private System.Data.DataColumn _TranslateThisMailDataColumn = null;
        /// <summary>
        /// FromAddressDataColumn
        /// </summary>
        private System.Data.DataColumn _FromAddressDataColumn = null;
        /// <summary>
        /// SizeDataColumn
        /// </summary>
        private System.Data.DataColumn _SizeDataColumn = null;
        /// <summary>
        /// DataGridBoolColumnEx - TranslateThisMailStyle
        /// </summary>
        private DataGridBoolColumnEx _TranslateThisMailStyle = null;
        /// <summary>
        /// Used once in Load to fetch the user's profiles; the first table of the result feeds
        /// _DictionaryProfileDataView, which the profile combo binds to.
        /// </summary>
        private Talnolia.TransClient.TDM.CDictionaryProfile _DictionaryProfile = null;
        private System.Data.DataSet _DictionaryProfileDataSet = null;
        private System.Data.DataView _DictionaryProfileDataView = null;
        /// <summary>
        /// Stays false until the grid is bound and styled in Load. Every option change handler
        /// returns at once while it is false, so events raised during InitializeComponent and by
        /// the initial profile selection write nothing into rows.
        /// </summary>
        private bool _FormLoaded = false;
        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="pTransClientUser"></param>
        /// <param name="pOutlookSelection"></param>
        public CTransExplorerTranslate(Talnolia.TransClient.Common.CTransClientUser pTransClientUser, CSelection pOutlookSelection)
        {
            //
            // Required for Windows Form Designer support
            //
            DisposedFlag = false;

            // Runs before the try block so the controls exist even if the lookups below fail.
            InitializeComponent();

            // An exception here is only logged. Fields assigned after the failing line stay null,
            // and Load and the handlers then log their own exceptions when they reach them.
            try
            {
                // The add-in and the user both come from the shared Connect.Addin instance.
                _TransOutlookAddin = Connect.Addin.TransOutlookAddin;
                _TransClientUser = Connect.Addin.TransClientUser;
                _OutlookSelection = pOutlookSelection;
                // The language pair is built for the user's localisation language, so it works in
                // localised display names. The handlers therefore convert between those names and
                // culture ids through it.
                _TransLanguagePair = new Talnolia.TransClient.Common.CTransLanguagePair(_TransClientUser.LocalisationLanguageId);
                _DictionaryProfile = new Talnolia.TransClient.TDM.CDictionaryProfile();
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Dispose can be reached more than once, because btnTranslate_Click calls it right
            // after Close. The flag turns every call after the first into a no-op.
            if (!DisposedFlag)
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }

                base.Dispose(disposing);

                // Set only after base.Dispose returns. If the base call throws, a later Dispose
                // will try again.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTransExplorerTranslate));
            this.btnTranslate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.grpEmail = new System.Windows.Forms.GroupBox();
            this.lblEmailBody = new System.Windows.Forms.Label();
            this.txtEmailBody = new System.Windows.Forms.TextBox();
            this.lblSubject = new System.Windows.Forms.Label();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.grpGlobalProp = new System.Windows.Forms.GroupBox();
            this.chkTransNewMsgBlk = new System.Windows.Forms.CheckBox();
            this.chkTranslateSubjectField = new System.Windows.Forms.CheckBox();
            this.chkAllowAlternateTranslation = new System.Windows.Forms.CheckBox();
            this.lblFormality = new System.Windows.Forms.Label();
            this.cmbFormality = new System.Windows.Forms.ComboBox();
            this.cmbDictionaryProfile = new System.Windows.Forms.ComboBox();
            this.lblDictionaryProfile = new System.Windows.Forms.Label();
            this.lblTarget = new System.Windows.Forms.Label();
            this.cmbTarget = new System.Windows.Forms.ComboBox();
            this.lblSource = new System.Windows.Forms.Label();
            this.cmbSource = new System.Windows.Forms.ComboBox();
            this.pnlGrid = new System.Windows.Forms.Panel();
            this.grdEmail = new Talnolia.TransClient.Addin.Outlook.CTransDataGrid();
            this.TalnoliaHelpProvider = new System.Windows.Forms.HelpProvider();
            this.pnlMain.SuspendLayout();
            this.grpEmail.SuspendLayout();
            this.grpGlobalProp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdEmail)).BeginInit();
            this.SuspendLayout();
            // 
            // btnTranslate
            // 
            this.TalnoliaHelpProvider.SetHelpKeyword(this.btnTranslate, resources.GetString("btnTranslate.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.btnTranslate, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnTranslate.HelpNavigator"))));
            resources.ApplyResources(this.btnTranslate, "btnTranslate");
            this.btnTranslate.Name = "btnTranslate";
            this.TalnoliaHelpProvider.SetShowHelp(this.btnTranslate, ((bool)(resources.GetObject("btnTranslate.ShowHelp"))));
            this.btnTranslate.Click += new System.EventHandler(this.btnTranslate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.TalnoliaHelpProvider.SetHelpKeyword(this.btnCancel, resources.GetString("btnCancel.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.btnCancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnCancel.HelpNavigator"))));
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.TalnoliaHelpProvider.SetShowHelp(this.btnCancel, ((bool)(resources.GetObject("btnCancel.ShowHelp"))));
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMain.Controls.Add(this.grpEmail);
            this.pnlMain.Controls.Add(this.grpGlobalProp);
            this.TalnoliaHelpProvider.SetHelpKeyword(this.pnlMain, resources.GetString("pnlMain.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.pnlMain, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pnlMain.HelpNavigator"))));
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.Name = "pnlMain";
            this.TalnoliaHelpProvider.SetShowHelp(this.pnlMain, ((bool)(resources.GetObject("pnlMain.ShowHelp"))));
            this.pnlMain.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlMain_Paint);
            // 
            // grpEmail
            // 
            this.grpEmail.Controls.Add(this.lblEmailBody);
            this.grpEmail.Controls.Add(this.txtEmailBody);
            this.grpEmail.Controls.Add(this.lblSubject);
            this.grpEmail.Controls.Add(this.txtSubject);
            this.TalnoliaHelpProvider.SetHelpKeyword(this.grpEmail, resources.GetString("grpEmail.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.grpEmail, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("grpEmail.HelpNavigator"))));
            resources.ApplyResources(this.grpEmail, "grpEmail");
            this.grpEmail.Name = "grpEmail";
            this.TalnoliaHelpProvider.SetShowHelp(this.grpEmail, ((bool)(resources.GetObject("grpEmail.ShowHelp"))));
            this.grpEmail.TabStop = false;
            // 
            // lblEmailBody
            // 
            this.TalnoliaHelpProvider.SetHelpKeyword(this.lblEmailBody, resources.GetString("lblEmailBody.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.lblEmailBody, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblEmailBody.HelpNavigator"))));
            resources.ApplyResources(this.lblEmailBody, "lblEmailBody");
            this.lblEmailBody.Name = "lblEmailBody";
            this.TalnoliaHelpProvider.SetShowHelp(this.lblEmailBody, ((bool)(resources.GetObject("lblEmailBody.ShowHelp"))));
            // 
            // txtEmailBody
            // 
            this.TalnoliaHelpProvider.SetHelpKeyword(this.txtEmailBody, resources.GetString("txtEmailBody.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.txtEmailBody, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtEmailBody.HelpNavigator"))));
            resources.ApplyResources(this.txtEmailBody, "txtEmailBody");
            this.txtEmailBody.Name = "txtEmailBody";
            this.txtEmailBody.ReadOnly = true;
            this.TalnoliaHelpProvider.SetShowHelp(this.txtEmailBody, ((bool)(resources.GetObject("txtEmailBody.ShowHelp"))));
            // 
            // lblSubject
            // 
            this.TalnoliaHelpProvider.SetHelpKeyword(this.lblSubject, resources.GetString("lblSubject.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.lblSubject, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblSubject.HelpNavigator"))));
            resources.ApplyResources(this.lblSubject, "lblSubject");
            this.lblSubject.Name = "lblSubject";
            this.TalnoliaHelpProvider.SetShowHelp(this.lblSubject, ((bool)(resources.GetObject("lblSubject.ShowHelp"))));
            // 
            // txtSubject
            // 
            this.TalnoliaHelpProvider.SetHelpKeyword(this.txtSubject, resources.GetString("txtSubject.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.txtSubject, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtSubject.HelpNavigator"))));
            resources.ApplyResources(this.txtSubject, "txtSubject");
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.ReadOnly = true;
            this.TalnoliaHelpProvider.SetShowHelp(this.txtSubject, ((bool)(resources.GetObject("txtSubject.ShowHelp"))));
            // 
            // grpGlobalProp
            // 
            this.grpGlobalProp.Controls.Add(this.chkTransNewMsgBlk);
            this.grpGlobalProp.Controls.Add(this.chkTranslateSubjectField);
            this.grpGlobalProp.Controls.Add(this.chkAllowAlternateTranslation);
            this.grpGlobalProp.Controls.Add(this.lblFormality);
            this.grpGlobalProp.Controls.Add(this.cmbFormality);
            this.grpGlobalProp.Controls.Add(this.cmbDictionaryProfile);
            this.grpGlobalProp.Controls.Add(this.lblDictionaryProfile);
            this.grpGlobalProp.Controls.Add(this.lblTarget);
            this.grpGlobalProp.Controls.Add(this.cmbTarget);
            this.grpGlobalProp.Controls.Add(this.lblSource);
            this.grpGlobalProp.Controls.Add(this.cmbSource);
            this.TalnoliaHelpProvider.SetHelpKeyword(this.grpGlobalProp, resources.GetString("grpGlobalProp.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.grpGlobalProp, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("grpGlobalProp.HelpNavigator"))));
            resources.ApplyResources(this.grpGlobalProp, "grpGlobalProp");
            this.grpGlobalProp.Name = "grpGlobalProp";
            this.TalnoliaHelpProvider.SetShowHelp(this.grpGlobalProp, ((bool)(resources.GetObject("grpGlobalProp.ShowHelp"))));
            this.grpGlobalProp.TabStop = false;
            // 
            // chkTransNewMsgBlk
            // 
            this.TalnoliaHelpProvider.SetHelpKeyword(this.chkTransNewMsgBlk, resources.GetString("chkTransNewMsgBlk.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.chkTransNewMsgBlk, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkTransNewMsgBlk.HelpNavigator"))));
            resources.ApplyResources(this.chkTransNewMsgBlk, "chkTransNewMsgBlk");
            this.chkTransNewMsgBlk.Name = "chkTransNewMsgBlk";
            this.TalnoliaHelpProvider.SetShowHelp(this.chkTransNewMsgBlk, ((bool)(resources.GetObject("chkTransNewMsgBlk.ShowHelp"))));
            this.chkTransNewMsgBlk.CheckedChanged += new System.EventHandler(this.chkTransNewMsgBlk_CheckedChanged);
            // 
            // chkTranslateSubjectField
            // 
            this.TalnoliaHelpProvider.SetHelpKeyword(this.chkTranslateSubjectField, resources.GetString("chkTranslateSubjectField.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.chkTranslateSubjectField, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkTranslateSubjectField.HelpNavigator"))));
            resources.ApplyResources(this.chkTranslateSubjectField, "chkTranslateSubjectField");
            this.chkTranslateSubjectField.Name = "chkTranslateSubjectField";
            this.TalnoliaHelpProvider.SetShowHelp(this.chkTranslateSubjectField, ((bool)(resources.GetObject("chkTranslateSubjectField.ShowHelp"))));
            this.chkTranslateSubjectField.CheckedChanged += new System.EventHandler(this.chkTranslateSubjectField_CheckedChanged);
            // 
            // chkAllowAlternateTranslation
            // 
            this.TalnoliaHelpProvider.SetHelpKeyword(this.chkAllowAlternateTranslation, resources.GetString("chkAllowAlternateTranslation.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.chkAllowAlternateTranslation, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("chkAllowAlternateTranslation.HelpNavigator"))));
            resources.ApplyResources(this.chkAllowAlternateTranslation, "chkAllowAlternateTranslation");
            this.chkAllowAlternateTranslation.Name = "chkAllowAlternateTranslation";
            this.TalnoliaHelpProvider.SetShowHelp(this.chkAllowAlternateTranslation, ((bool)(resources.GetObject("chkAllowAlternateTranslation.ShowHelp"))));
            this.chkAllowAlternateTranslation.CheckedChanged += new System.EventHandler(this.chkAllowAlternateTranslation_CheckedChanged);
            // 
            // lblFormality
            // 
            this.TalnoliaHelpProvider.SetHelpKeyword(this.lblFormality, resources.GetString("lblFormality.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.lblFormality, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblFormality.HelpNavigator"))));
            resources.ApplyResources(this.lblFormality, "lblFormality");
            this.lblFormality.Name = "lblFormality";
            this.TalnoliaHelpProvider.SetShowHelp(this.lblFormality, ((bool)(resources.GetObject("lblFormality.ShowHelp"))));
            // 
            // cmbFormality
            // 
            this.cmbFormality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TalnoliaHelpProvider.SetHelpKeyword(this.cmbFormality, resources.GetString("cmbFormality.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.cmbFormality, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cmbFormality.HelpNavigator"))));
            resources.ApplyResources(this.cmbFormality, "cmbFormality");
            this.cmbFormality.Items.AddRange(new object[] {
            resources.GetString("cmbFormality.Items"),
            resources.GetString("cmbFormality.Items1")});
            this.cmbFormality.Name = "cmbFormality";
            this.TalnoliaHelpProvider.SetShowHelp(this.cmbFormality, ((bool)(resources.GetObject("cmbFormality.ShowHelp"))));
            this.cmbFormality.SelectedIndexChanged += new System.EventHandler(this.cmbFormality_SelectedIndexChanged);
            // 
            // cmbDictionaryProfile
            // 
            this.cmbDictionaryProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TalnoliaHelpProvider.SetHelpKeyword(this.cmbDictionaryProfile, resources.GetString("cmbDictionaryProfile.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.cmbDictionaryProfile, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cmbDictionaryProfile.HelpNavigator"))));
            resources.ApplyResources(this.cmbDictionaryProfile, "cmbDictionaryProfile");
            this.cmbDictionaryProfile.Name = "cmbDictionaryProfile";
            this.TalnoliaHelpProvider.SetShowHelp(this.cmbDictionaryProfile, ((bool)(resources.GetObject("cmbDictionaryProfile.ShowHelp"))));
            this.cmbDictionaryProfile.SelectedIndexChanged += new System.EventHandler(this.cmbDictionaryProfile_SelectedIndexChanged);
            // 
            // lblDictionaryProfile
            // 
            this.TalnoliaHelpProvider.SetHelpKeyword(this.lblDictionaryProfile, resources.GetString("lblDictionaryProfile.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.lblDictionaryProfile, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblDictionaryProfile.HelpNavigator"))));
            resources.ApplyResources(this.lblDictionaryProfile, "lblDictionaryProfile");
            this.lblDictionaryProfile.Name = "lblDictionaryProfile";
            this.TalnoliaHelpProvider.SetShowHelp(this.lblDictionaryProfile, ((bool)(resources.GetObject("lblDictionaryProfile.ShowHelp"))));
            // 
            // lblTarget
            // 
            this.TalnoliaHelpProvider.SetHelpKeyword(this.lblTarget, resources.GetString("lblTarget.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.lblTarget, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblTarget.HelpNavigator"))));
            resources.ApplyResources(this.lblTarget, "lblTarget");
            this.lblTarget.Name = "lblTarget";
            this.TalnoliaHelpProvider.SetShowHelp(this.lblTarget, ((bool)(resources.GetObject("lblTarget.ShowHelp"))));
            // 
            // cmbTarget
            // 
            this.cmbTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TalnoliaHelpProvider.SetHelpKeyword(this.cmbTarget, resources.GetString("cmbTarget.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.cmbTarget, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cmbTarget.HelpNavigator"))));
            resources.ApplyResources(this.cmbTarget, "cmbTarget");
            this.cmbTarget.Name = "cmbTarget";
            this.TalnoliaHelpProvider.SetShowHelp(this.cmbTarget, ((bool)(resources.GetObject("cmbTarget.ShowHelp"))));
            this.cmbTarget.Sorted = true;
            this.cmbTarget.SelectedIndexChanged += new System.EventHandler(this.cmbTarget_SelectedIndexChanged);
            // 
            // lblSource
            // 
            this.TalnoliaHelpProvider.SetHelpKeyword(this.lblSource, resources.GetString("lblSource.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.lblSource, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblSource.HelpNavigator"))));
            resources.ApplyResources(this.lblSource, "lblSource");
            this.lblSource.Name = "lblSource";
            this.TalnoliaHelpProvider.SetShowHelp(this.lblSource, ((bool)(resources.GetObject("lblSource.ShowHelp"))));
            // 
            // cmbSource
            // 
            this.cmbSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TalnoliaHelpProvider.SetHelpKeyword(this.cmbSource, resources.GetString("cmbSource.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.cmbSource, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("cmbSource.HelpNavigator"))));
            resources.ApplyResources(this.cmbSource, "cmbSource");
            this.cmbSource.Name = "cmbSource";
            this.TalnoliaHelpProvider.SetShowHelp(this.cmbSource, ((bool)(resources.GetObject("cmbSource.ShowHelp"))));
            this.cmbSource.Sorted = true;
            this.cmbSource.SelectedIndexChanged += new System.EventHandler(this.cmbSource_SelectedIndexChanged);
            // 
            // pnlGrid
            // 
            this.pnlGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TalnoliaHelpProvider.SetHelpKeyword(this.pnlGrid, resources.GetString("pnlGrid.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.pnlGrid, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pnlGrid.HelpNavigator"))));
            resources.ApplyResources(this.pnlGrid, "pnlGrid");
            this.pnlGrid.Name = "pnlGrid";
            this.TalnoliaHelpProvider.SetShowHelp(this.pnlGrid, ((bool)(resources.GetObject("pnlGrid.ShowHelp"))));
            // 
            // grdEmail
            // 
            this.grdEmail.BackgroundColor = System.Drawing.SystemColors.Control;
            this.grdEmail.CaptionVisible = false;
            this.grdEmail.DataMember = "";
            this.grdEmail.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.TalnoliaHelpProvider.SetHelpKeyword(this.grdEmail, resources.GetString("grdEmail.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this.grdEmail, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("grdEmail.HelpNavigator"))));
            resources.ApplyResources(this.grdEmail, "grdEmail");
            this.grdEmail.Name = "grdEmail";
            this.grdEmail.RowHeadersVisible = false;
            this.grdEmail.SetCheckBoxClicked = false;
            this.TalnoliaHelpProvider.SetShowHelp(this.grdEmail, ((bool)(resources.GetObject("grdEmail.ShowHelp"))));
            this.grdEmail.SingleSelect = true;
            this.grdEmail.MouseUp += new System.Windows.Forms.MouseEventHandler(this.grdEmail_MouseUp);
            this.grdEmail.Click += new System.EventHandler(this.grdEmail_Click);
            // 
            // CTransExplorerTranslate
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnTranslate);
            this.Controls.Add(this.grdEmail);
            this.Controls.Add(this.pnlGrid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.TalnoliaHelpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.TalnoliaHelpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CTransExplorerTranslate";
            this.TalnoliaHelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.TopMost = true;
            this.Load += new System.EventHandler(this.CTransExplorerTranslate_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CTransExplorerTranslate_FormClosed);
            this.pnlMain.ResumeLayout(false);
            this.grpEmail.ResumeLayout(false);
            this.grpEmail.PerformLayout();
            this.grpGlobalProp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdEmail)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// SetTranslateTableStyle
        /// </summary>
        private void SetTranslateTableStyle()
        {
            // Builds the single table style the grid uses. Its MappingName must equal the
            // DataTable name created in MakeTranslateDataSet, because the grid applies a style
            // only when the mapping matches the bound table, so the two strings must change
            // together.
            try
            {
                _TranslateTableStyle = new System.Windows.Forms.DataGridTableStyle();
                _TranslateTableStyle.MappingName = "TranslateDataTable";

                #region MailData
                // The order in which styles are added is the grid's column order: MailData is 0,
                // the check column 1, FromAddress 2 and Size 3. grdEmail_MouseUp relies on the
                // check column being index 1.
                CDataGridTextBoxColumn MailDataStyle = new CDataGridTextBoxColumn();
                MailDataStyle.MappingName = "MailData";
                MailDataStyle.HeaderText = "MailData";
                MailDataStyle.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
                MailDataStyle.NullText = null;
                MailDataStyle.ReadOnly = true;
                // Width 0 hides the column that holds the properties object, while keeping it in
                // the style so that the column indexes above stay as they are.
                MailDataStyle.Width = 0;
                _TranslateTableStyle.GridColumnStyles.Add(MailDataStyle);
                #endregion

                #region TranslateThisMail
                // The bool column is mapped to a string column. TrueValue and FalseValue are the
                // texts "True" and "False", which match what MakeTranslateDataSet and
                // UnCheckTranslate write and what Convert.ToBoolean parses elsewhere; AllowNull
                // false keeps the cell two-state.
                _TranslateThisMailStyle = new DataGridBoolColumnEx(grdEmail);
                _TranslateThisMailStyle.HeaderText = CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_STR_TRANSLATETHISMAIL");
                _TranslateThisMailStyle.Width = 100;
                _TranslateThisMailStyle.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
                _TranslateThisMailStyle.AllowNull = false;
                _TranslateThisMailStyle.FalseValue = "False";
                _TranslateThisMailStyle.TrueValue = "True";
                _TranslateThisMailStyle.MappingName = "TranslateThisMail";
                _TranslateThisMailStyle.Width = 0;
                // Raised for each cell, so _TranslateThisMailStyle_CheckCellEnabled can disable
                // and shade the check box of any row whose properties are read-only.
                _TranslateThisMailStyle.CheckCellEnabled += new Talnolia.TransClient.Addin.Outlook.EnableCellEventHandler(_TranslateThisMailStyle_CheckCellEnabled);
                _TranslateTableStyle.GridColumnStyles.Add(_TranslateThisMailStyle);
                #endregion

                #region FromAddress
                CDataGridTextBoxColumn FromAddressStyle = new CDataGridTextBoxColumn();
                FromAddressStyle.HeaderText = CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_STR_FROMADDRESS");
                FromAddressStyle.Width = 200;
                FromAddressStyle.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
                FromAddressStyle.NullText = "";
                FromAddressStyle.ReadOnly = true;
                FromAddressStyle.MappingName = "FromAddress";
                _TranslateTableStyle.GridColumnStyles.Add(FromAddressStyle);
                #endregion

                #region Size
                CDataGridTextBoxColumn SizeStyle = new CDataGridTextBoxColumn();
                SizeStyle.HeaderText = CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_STR_SIZE");
                SizeStyle.Width = 100;
                SizeStyle.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
                SizeStyle.NullText = "";
                SizeStyle.ReadOnly = true;
                SizeStyle.MappingName = "Size";
                _TranslateTableStyle.GridColumnStyles.Add(SizeStyle);
                #endregion

                // Load calls this method after SetDataBinding. The grid picks up the style because
                // its MappingName matches the bound DataMember.
                this.grdEmail.TableStyles.Add(_TranslateTableStyle);
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }
        /// <summary>
        /// MakeTranslateDataSet
        /// </summary>
        /// <returns></returns>
        private DataSet MakeTranslateDataSet()
        {
            // Recreates the dataset, table and columns on each call and keeps them in fields.
            // SelectMail, Translate, the validators and the handlers all reach rows by index
            // through _TranslateDataTable.
            try
            {
                // create a new DataSet 
                _TranslateDataSet = new System.Data.DataSet("TranslateDataSet");

                // create a new DataTable 
                _TranslateDataTable = new System.Data.DataTable("TranslateDataTable");

                object obj = new object();

                // create a DataColumn 
                _MailDataDataColumn = new System.Data.DataColumn("MailData");
                // MailData is typed as object so it can hold the CTransMailTranslationProperties
                // instance. The other three columns keep the default string type, which is why the
                // check value is stored and read as the text True or False.
                _MailDataDataColumn.DataType = obj.GetType();

                // create a DataColumn 
                _TranslateThisMailDataColumn = new System.Data.DataColumn("TranslateThisMail");

                // create a DataColumn 
                _FromAddressDataColumn = new System.Data.DataColumn("FromAddress");

                // create a DataColumn 
                _SizeDataColumn = new System.Data.DataColumn("Size");

                // add the new DataColumns to the Columns collection of the new DataTable.
                _TranslateDataTable.Columns.Add(_MailDataDataColumn);
                _TranslateDataTable.Columns.Add(_TranslateThisMailDataColumn);
                _TranslateDataTable.Columns.Add(_FromAddressDataColumn);
                _TranslateDataTable.Columns.Add(_SizeDataColumn);

                CMailItem clsMailItem = null;
                string strEmailAddress = "";
                string strBody = "";
                string strSubject = "";

                long lSizeInWords = 0;

                System.Data.DataRow objDataRow;
                CTransMailTranslationProperties clsTransMailTranslationProperties;

                string strSourceLanguage = "";
                string strTargetLanguage = "";
                bool bSourceLanguageReadOnly = true;
                bool bTargetLanguageReadOnly = true;
                bool flag;
                // Word limit applied to non-Pro users in this loop; Pro users are measured later
                // in ValidateTranslateForProUser, which counts the subject as well.
                long lMaxSize = _TransClientUser.MaximumSizeOfSentMails;

                // Only CMailItem entries get a row and other selected items are skipped. Row
                // positions therefore count mail items, not selection positions.
                for (int i = 0; i < _OutlookSelection.Count; i++)
                {
                    object obji = _OutlookSelection[i];
                    if (obji is CMailItem)
                    {
                        // Both lock flags are reset for each mail, then the Sent branch below sets
                        // exactly one of them again.
                        bSourceLanguageReadOnly = false;
                        bTargetLanguageReadOnly = false;
                        lSizeInWords=0;
                        
                        clsMailItem = (CMailItem)obji;
                        Redemption.SafeMailItem objMailItem = new Redemption.SafeMailItemClass();
                        objMailItem.Item = clsMailItem; 

                        // Items with the Sent flag set are treated as received mail: the source is
                        // left blank for the user to pick, and the target is fixed to the user's
                        // Outlook language and locked. Other items are treated as outgoing from
                        // the user: the source is fixed and locked, and the target is left blank.
                        if (clsMailItem.Sent)
                        {
                            // Falls back in steps: Redemption's SenderEmailAddress first, then the
                            // item's SenderName if that is null. If the result has no '@' or
                            // contains 'cn=' (a directory-style name, not an SMTP address), the
                            // wrapper's SenderName is used for the display column.
                            strEmailAddress = objMailItem.SenderEmailAddress;
                            if (strEmailAddress == null)
                            {
                                strEmailAddress = clsMailItem.SenderName;
                            }
                            if (strEmailAddress.IndexOf("@") == -1 || strEmailAddress.IndexOf("cn=") >= 0)
                            {
                                strEmailAddress = objMailItem.SenderName;
                            }
                            strSourceLanguage = "";
                            strTargetLanguage = _TransClientUser.SourceLanguageForOutlook;
                            bTargetLanguageReadOnly = true;
                        }
                        else
                        {
                            // For outgoing mail the From column shows the user's own address
                            // rather than anything read from the item.
                            strEmailAddress = _TransClientUser.EmailAddress;
                            strSourceLanguage = _TransClientUser.SourceLanguageForOutlook;
                            strTargetLanguage = "";
                            bSourceLanguageReadOnly = true;
                        }

                        strBody =  objMailItem.Body;
                        // The same text is copied into clsMailItem.Body, which the unwrap test
                        // below reads.
                        clsMailItem.Body =  objMailItem.Body;

                        if (strBody == null)
                        {
                            strBody = "";
                        }
                        else if (clsMailItem.Sent)
                        {
                            string strOriginalBody = strBody;
                            // Unwrap applies only to received mail whose body contains either
                            // marker string, whose EncryptedData is non-empty, and which
                            // NonTranslatedBody accepts. The body is then replaced by the output
                            // of CMailItem's tag-removal helper. If that output is null or empty,
                            // the full body is kept.
                            if (strOriginalBody.IndexOf("******Start TALNOLIA******") != -1
                                                    || strOriginalBody.IndexOf("Beginning of the original message") != -1)
                            {
                                string strUnTranslatedEMail = clsMailItem.EncryptedData;
                                if (strUnTranslatedEMail != null && strUnTranslatedEMail != ""
                                    && CTransOutlookUtils.NonTranslatedBody(strUnTranslatedEMail))
                                {
                                    if (clsMailItem.Body != null && clsMailItem.Body.Trim() != "")
                                    {
                                        string strNonTranslatedText = CMailItem.RemoveTalnoliaTags(strBody);
                                        if (strNonTranslatedText != null && strNonTranslatedText != "")
                                        {
                                            strBody = strNonTranslatedText;
                                        }
                                    }
                                }
                            }
                        }

                        // The body is trimmed before it is stored and counted, so leading and
                        // trailing blank lines add no words.
                        strBody = strBody.Trim();

                        strSubject = clsMailItem.Subject;
                        if (strSubject == null)
                        {
                            strSubject = "";
                        }
                        strSubject = strSubject.Trim();

                        // Each row gets its own properties object, seeded from the user's Outlook
                        // defaults. Edits in the dialog change only this object; nothing in this
                        // form writes back to the user's defaults.
                        clsTransMailTranslationProperties = new CTransMailTranslationProperties();
                        clsTransMailTranslationProperties.Id = clsMailItem.EntryID;
                        clsTransMailTranslationProperties.SourceLanguage = strSourceLanguage;
                        clsTransMailTranslationProperties.TargetLanguage = strTargetLanguage;
                        clsTransMailTranslationProperties.DictionaryProfile = _TransClientUser.DictionaryProfileForOutlook;
                        clsTransMailTranslationProperties.Formality = _TransClientUser.FormalityForOutlook;
                        clsTransMailTranslationProperties.AllowAlternateFlag = _TransClientUser.MultiModeTranslationForOutlook;
                        clsTransMailTranslationProperties.TranslateSubjectFlag = _TransClientUser.TranslateSubject;
                        clsTransMailTranslationProperties.OnlyTranslateNewMessageBlock = _TransClientUser.ReviewNewMessageBlock;
                        clsTransMailTranslationProperties.Subject = clsMailItem.Subject;
                        clsTransMailTranslationProperties.Body = strBody;
                        clsTransMailTranslationProperties.SourceLanguageReadOnly = bSourceLanguageReadOnly;
                        clsTransMailTranslationProperties.TargetLanguageReadOnly = bTargetLanguageReadOnly;
                        // Word count of the trimmed body only. The subject is not included here,
                        // unlike the Pro size check.
                        lSizeInWords = CTransOutlookUtils.GetNumberOfWords(strBody);

                        objDataRow = _TranslateDataTable.NewRow();
                        objDataRow["TranslateThisMail"] = "True";
                        clsTransMailTranslationProperties.ReadOnly = false;
                        // Non-Pro users get an oversized mail unchecked and locked. For example,
                        // with MaximumSizeOfSentMails at 500, a 620-word body makes flag false, so
                        // the row shows False and ReadOnly is true; a body of exactly 500 words
                        // stays checked. Pro rows are never locked here.
                        if (!_TransClientUser.IsProUser)
                        {
                            flag = lSizeInWords <= lMaxSize;
                            if (!flag)
                            {
                                objDataRow["TranslateThisMail"] = "False";
                                clsTransMailTranslationProperties.ReadOnly = true;
                            }
                        }
                        // The properties object goes into the hidden column, and the word count is
                        // stored as text in Size.
                        objDataRow["MailData"] =  clsTransMailTranslationProperties;
                        objDataRow["FromAddress"] = strEmailAddress;
                        objDataRow["Size"] = lSizeInWords.ToString();
                        
                        _TranslateDataTable.Rows.Add(objDataRow);
                    }
                }

                // The table joins the dataset only after every row is built. An exception earlier
                // skips this line, and the dataset is returned without the table.
                _TranslateDataSet.Tables.Add(_TranslateDataTable);
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }
            return _TranslateDataSet;
        }
        /// <summary>
        /// SelectMail
        /// </summary>
        private void SelectMail(int nRowIndex)
        {
            try
            {
                CTransMailTranslationProperties clsTransMailTranslationProperties;
                // Rows is indexed directly, so an out-of-range nRowIndex throws and is logged by
                // the catch; the null check after it does not catch that case.
                System.Data.DataRow objDataRow = _TranslateDataTable.Rows[nRowIndex];

                if (objDataRow == null)
                {
                    return;
                }
                object obj = objDataRow["MailData"];
                if (obj is CTransMailTranslationProperties)
                {
                    clsTransMailTranslationProperties = (CTransMailTranslationProperties)obj;
                }
                else
                {
                    return;
                }
                // The source list is rebuilt on every call, then the row's stored culture id is
                // turned into a localised name and matched with FindString. FindString returns the
                // first item that starts with that text, or -1, in which case the selection stays
                // empty.
                string[] lstSourceLanguage = _TransLanguagePair.GetSourceLanguageArray();

                cmbSource.Items.Clear();
                foreach (string strItem in lstSourceLanguage)
                {
                    this.cmbSource.Items.Add(strItem);
                }

                // An empty SourceLanguage (received mail not yet set) leaves the combo with no
                // selection after the Items.Clear above.
                if (clsTransMailTranslationProperties.SourceLanguage != "")
                {
                    string strSourceLanguage = _TransLanguagePair.GetLocalisedLanguage(clsTransMailTranslationProperties.SourceLanguage);
                    int nItem = this.cmbSource.FindString(strSourceLanguage);
                    if (nItem != -1)
                    {
                        this.cmbSource.SelectedIndex = nItem;
                    }
                }

                // Maps Formality true to index 0 and false to index 1, matching
                // cmbFormality_SelectedIndexChanged.
                if (clsTransMailTranslationProperties.Formality)
                {
                    this.cmbFormality.SelectedIndex = 0;
                }
                else
                {
                    this.cmbFormality.SelectedIndex = 1;
                }

                // With a stored profile id, SelectedValue picks the item whose P_GUID matches it.
                // With none, the combo is pointed at the localised standard-profile text instead.
                if (clsTransMailTranslationProperties.DictionaryProfile != "")
                {
                    this.cmbDictionaryProfile.SelectedValue = clsTransMailTranslationProperties.DictionaryProfile;
                }
                else
                {
                    this.cmbDictionaryProfile.Text = CTransOutlookUtils.GetResourceString("STR_STANDARD");
                }

                // Once _FormLoaded is true, assigning these raises the CheckedChanged handlers
                // whenever a value actually changes. They write the same value back into the
                // current row.
                this.chkAllowAlternateTranslation.Checked = clsTransMailTranslationProperties.AllowAlternateFlag ;
                this.chkTranslateSubjectField.Checked = clsTransMailTranslationProperties.TranslateSubjectFlag;
                this.chkTransNewMsgBlk.Checked = clsTransMailTranslationProperties.OnlyTranslateNewMessageBlock;
        
                this.txtSubject.Text = clsTransMailTranslationProperties.Subject;
                this.txtEmailBody.Text = clsTransMailTranslationProperties.Body;

                // A locked source disables the combo, so source edits are possible only for
                // received mail.
                if (clsTransMailTranslationProperties.SourceLanguageReadOnly)
                {
                    this.cmbSource.Enabled = false;
                }
                else
                {
                    this.cmbSource.Enabled = true;
                }

                // With a locked target (received mail), the list is the full source-language list
                // so the fixed target can be shown and matched. With an open target (outgoing
                // mail), the list holds only the targets the pair offers for this row's source.
                this.cmbTarget.Items.Clear();
                if (clsTransMailTranslationProperties.TargetLanguageReadOnly)
                {
                    this.cmbTarget.Enabled = false;
                    foreach (string strItem in lstSourceLanguage)
                    {
                        this.cmbTarget.Items.Add(strItem);
                    }

                    string strTargetLanguage = _TransLanguagePair.GetLocalisedLanguage(clsTransMailTranslationProperties.TargetLanguage);
                    int nItem = this.cmbTarget.FindString(strTargetLanguage);
                    if (nItem != -1)
                    {
                        this.cmbTarget.SelectedIndex = nItem;
                    }
                }
                else
                {
                    this.cmbTarget.Enabled = true;
                    // GetTargetLanguageArray takes the localised source name, so the stored
                    // culture id is converted first.
                    string strSourceLanguage = _TransLanguagePair.GetLocalisedLanguage(clsTransMailTranslationProperties.SourceLanguage);
                    string[] lstTargetLanguage = _TransLanguagePair.GetTargetLanguageArray(strSourceLanguage);
                    foreach (string strItem in lstTargetLanguage)
                    {
                        this.cmbTarget.Items.Add(strItem);
                    }
                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }
        /// <summary>
        /// Translate
        /// </summary>
        private bool Translate()
        {
            // Returns false to keep the dialog open and true to let btnTranslate_Click close it.
            // An exception anywhere below is logged, and the method still returns true.
            try
            {
                if (_TranslateDataTable == null)
                {
                    string errMsg = CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_MSG_MAILS_NOTSELECTED");
                    MessageBox.Show(this, errMsg, CTransOutlookUtils.GetResourceString("MSGBX_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                
                long lNumberOfMailsSelected = 0;
                // Counts checked rows by parsing the stored True/False text; zero checked rows
                // stops the run with the same message as a missing table.
                foreach (System.Data.DataRow objDataRow in _TranslateDataTable.Rows)
                {
                    bool bTranslateThisMail = System.Convert.ToBoolean(objDataRow["TranslateThisMail"].ToString());
                    if (bTranslateThisMail)
                    {
                        lNumberOfMailsSelected++;
                    }
                }

                if (lNumberOfMailsSelected == 0)
                {
                    string errMsg = CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_MSG_MAILS_NOTSELECTED");
                    MessageBox.Show(this, errMsg, CTransOutlookUtils.GetResourceString("MSGBX_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // Exactly one validator runs, tested in this order: not activated, Light, Pro,
                // Corp. A user matching none leaves okInvokeWindows false, and Translate returns
                // false without any message.
                bool okInvokeWindows = false;
                if (_TransClientUser.IsActivatedUser == false)
                {
                    okInvokeWindows = ValidateTranslateForUnRegisteredUser();
                }
                else if (_TransClientUser.IsLightUser)
                {
                    okInvokeWindows = ValidateTranslateForLightUser();
                }
                else if (_TransClientUser.IsProUser)
                {
                    okInvokeWindows = ValidateTranslateForProUser();
                }
                else if (_TransClientUser.IsCorpUser)
                {
                    okInvokeWindows = ValidateTranslateForCorpUser();
                }
                if (okInvokeWindows == false)
                {
                    return false;
                }

                CMailItem objTransEMailTemp;

                int nDataRow = 0;

                // The send uses the user's own address, activation code and product type unless
                // the delegate path below replaces them.
                string strEmailAddress = _TransClientUser.EmailAddress;
                string strActivationCode = _TransClientUser.ActivationCode;
                Talnolia.Common.EProductType enumProductType = _TransClientUser.ProductType;

                // Walks the selection again and pairs each mail with a table row through the
                // counter nDataRow, which advances once per mail item handled. This pairing
                // assumes the rows were added in the same order in which the mail items appear
                // here.
                foreach (object obji in _OutlookSelection)
                {
                    if (obji is Microsoft.Office.Interop.Outlook.MailItem)
                    {
                        // Each mail gets a fresh CMailItem wrapper with events disabled while it
                        // is processed, and it is uninitialised after sending.
                        objTransEMailTemp = new CMailItem((Microsoft.Office.Interop.Outlook.MailItem)obji);
                        objTransEMailTemp.DisableEvents();
                   
                        System.Data.DataRow objDataRow = _TranslateDataTable.Rows[nDataRow];
                        // Unchecked rows, rows without a properties object and read-only rows are
                        // all skipped, and each skip advances the counter to keep the pairing
                        // aligned.
                        bool bTranslateThisMail = System.Convert.ToBoolean(this._TranslateDataTable.Rows[nDataRow]["TranslateThisMail"].ToString());
                        if (bTranslateThisMail == false)
                        {
                            nDataRow++;
                            continue;
                        }
                        object obj = objDataRow["MailData"];
                        if (!(obj is CTransMailTranslationProperties))
                        {
                            nDataRow++;
                            continue;
                        }
                        CTransMailTranslationProperties clsTransMailTranslationProperties = (CTransMailTranslationProperties)obj;

                        if (clsTransMailTranslationProperties.ReadOnly)
                        {
                            nDataRow++;
                            continue;
                        }

                        string strBody = clsTransMailTranslationProperties.Body;
                        if (strBody == null)
                        {
                            strBody = "";
                        }

                        // A blank body is allowed only when the subject is being translated and is
                        // itself non-blank. Otherwise a message is shown and the whole run returns
                        // false. Mails already handled earlier in this loop have been sent by
                        // then.
                        strBody = strBody.Trim();
                        if (strBody == "")
                        {
                            if (clsTransMailTranslationProperties.TranslateSubjectFlag == false)
                            {
                                string strWarningMessageForBlankMail = CTransOutlookUtils.GetResourceString("MSGBX_WARNG_BLKMAIL");
                                MessageBox.Show(strWarningMessageForBlankMail, CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return false;
                            }

                            string strSubject = clsTransMailTranslationProperties.Subject;
                            if (strSubject == null)
                            {
                                strSubject = "";
                            }
                            strSubject = strSubject.Trim();
                            if (strSubject == "")
                            {
                                string strWarningMessageForBlankMail = CTransOutlookUtils.GetResourceString("MSGBX_WARNG_BLKMAIL");
                                MessageBox.Show(strWarningMessageForBlankMail, CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return false;
                            }
                        }

                        // Items with the Sent flag count as received mail and skip the delegate
                        // check entirely.
                        bool isReceivedEMail = false;
                        if (objTransEMailTemp.Sent)
                        {
                            isReceivedEMail = true;
                        }

                        // For outgoing mail, a Sender whose ID differs from the current Redemption
                        // user's ID marks the mail as sent on someone else's behalf.
                        if (!isReceivedEMail)
                        {
                            Redemption.SafeMailItem objTransEMail = new Redemption.SafeMailItemClass();
                            objTransEMail.Item = objTransEMailTemp;
                            if (objTransEMail.Sender != null)
                            {
                                bool bDelegate = false;

                                // Failures reading either ID are logged and leave bDelegate false,
                                // so the mail goes out with the user's own credentials. Cleanup on
                                // the current-user object runs in either case.
                                try
                                {
                                    Redemption.SafeCurrentUser objCurrentUser = new Redemption.SafeCurrentUserClass();
                                    try
                                    {
                                        if (objTransEMail.Sender.ID != objCurrentUser.ID)
                                        {
                                            bDelegate = true;
                                        }
                                    }
                                    catch (Exception exp)
                                    {
                                        Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exp);
                                    }
                                    finally
                                    {
                                        objCurrentUser.Cleanup();
                                    }
                                }
                                catch (Exception exp)
                                {
                                    Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, exp);
                                }

                                if (bDelegate)
                                {
                                    // Addresses without '@' or containing 'cn=' are resolved to
                                    // SMTP through the sender's MAPI object. An empty result skips
                                    // the mail without a message.
                                    string strActualSenderEmailAddress = objTransEMail.Sender.Address;

                                    if (strActualSenderEmailAddress.IndexOf("@") == -1 || strActualSenderEmailAddress.IndexOf("cn=") >= 0)
                                    {
                                        strActualSenderEmailAddress = CTransOutlookUtils.GetSmtpEmailAddress(objTransEMail.Sender.MAPIOBJECT, strActualSenderEmailAddress);
                                    }

                                    if (strActualSenderEmailAddress == null || strActualSenderEmailAddress == "")
                                    {
                                        nDataRow++;
                                        continue;
                                    }

                                    bool bDELEGATENOT_TRANSLATED_ACCOUNTLEVEL = false;
                                    // When IsDelegate returns false, translation is not enabled
                                    // for this sender: the user is told, the mail is skipped, and
                                    // the loop continues with the next one.
                                    bDELEGATENOT_TRANSLATED_ACCOUNTLEVEL = _TransClientUser.IsDelegate(strActualSenderEmailAddress);
                                    if (bDELEGATENOT_TRANSLATED_ACCOUNTLEVEL == false)
                                    {
                                        string strWarningMessage = CTransOutlookUtils.GetResourceString("MSGBX_DELE_NO_TRANSLATION");
                                        MessageBox.Show(strWarningMessage, CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        nDataRow++;
                                        continue;
                                    }

                                    // For Pro users, delegate mail is skipped silently unless the
                                    // translation service is enabled for Outlook.
                                    if (_TransClientUser.ProductType == Talnolia.Common.EProductType.Pro)
                                    {
                                        if (_TransClientUser.UseTranslationServiceForOutlook == false)
                                        {
                                            nDataRow++;
                                            continue;
                                        }
                                    }

                                    System.Collections.ArrayList lstDelegates = _TransClientUser.GetDelegates();

                                    Talnolia.TransClient.Common.StructDelegates objDelegate;
                                    // A sender missing from the delegate list is skipped. A match
                                    // supplies the delegate's address, activation code and product
                                    // type for the send.
                                    bool okFound = CTransOutlookUtils.GetDelegate(lstDelegates, strActualSenderEmailAddress, out objDelegate);
                                    if (okFound == false)
                                    {
                                        nDataRow++;
                                        continue;
                                    }

                                    strEmailAddress = objDelegate.EMailAddressOfDelegate ;
                                    strActivationCode = objDelegate.ActivationCodeOfDelegate;
                                    enumProductType = objDelegate.ProductTypeOfDelegate;
                                }
                            }
                        }

                        // Sends the mail together with the row's properties, which carry the
                        // languages, profile, formality and flags chosen in the dialog.
                        objTransEMailTemp.SendMailToCentralSiteForTranslate(clsTransMailTranslationProperties,
                                                    strEmailAddress, strActivationCode, enumProductType);

                        // Called once for each mail actually sent, right after its send call.
                        _TransClientUser.Translate();

                        nDataRow++;
                        objTransEMailTemp.Uninitialize();
                        objTransEMailTemp = null;
                    }
                }

                // Runs only for unregistered and Light users. The limits come from a CTransConfig
                // built for the Light product type, not from the CTransProductLimitRule the
                // validators use.
                if (!(_TransClientUser.IsActivatedUser == true && _TransClientUser.IsLightUser == false))
                {
                    Talnolia.TransClient.Common.CTransConfig pTransConfig = new Talnolia.TransClient.Common.CTransConfig(Talnolia.Common.EProductType.Light);

                    if (_TransClientUser.IsActivatedUser == false)
                    {
                        // Equality means the notice fires only when the count lands exactly on the
                        // limit. For example, with a limit of 10, a usage count of 10 calls
                        // UsageCountOver, while 9 or 11 does not.
                        if (_TransClientUser.UsageCount == pTransConfig.TempRegisterRequestCount)
                        {
                            CTransOutlookAddin.UsageCountOver();
                        }
                    }
                    else
                    {
                        // Light users are compared against MailsPerMonth here, as in their
                        // pre-check.
                        if (_TransClientUser.UsageCount == pTransConfig.MailsPerMonth)
                        {
                            CTransOutlookAddin.UsageCountOver();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }

            return true;
        }
        /// <summary>
        /// ValidateTranslateForUnRegisteredUser
        /// </summary>
        /// <returns></returns>
        private bool ValidateTranslateForUnRegisteredUser()
        {
            bool bSourceLanguageNotSet = false;
            bool bTargetLanguageNotSet = false;

            try
            {
                if (_TranslateDataTable == null)
                {
                    return false;
                }

                object obj;
                CTransMailTranslationProperties clsTransMailTranslationProperties;

                long lNumberOfMailsSelected = 0;
                // Counts checked rows; read-only rows start unchecked, so they are normally not
                // included.
                foreach (System.Data.DataRow objDataRow in _TranslateDataTable.Rows)
                {
                    bool bTranslateThisMail = System.Convert.ToBoolean(objDataRow["TranslateThisMail"].ToString());
                    if (bTranslateThisMail)
                    {
                        lNumberOfMailsSelected++;
                    }
                }

                Talnolia.TransClient.Common.CTransProductLimitRule clsTransProductLimitRule = new Talnolia.TransClient.Common.CTransProductLimitRule(_TransClientUser.ProductType);

                // Remaining allowance shown to the user. For example, with a limit of 10 and usage
                // 8, selecting 3 gives 3 + 8 = 11 > 10, so the message reports 2 and the run
                // stops.
                long lUsageCountAvailable = clsTransProductLimitRule.TempRegisterRequestCount - _TransClientUser.UsageCount;
                if (lNumberOfMailsSelected + _TransClientUser.UsageCount > clsTransProductLimitRule.TempRegisterRequestCount)
                {
                    string errMsg = CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_MSG_UNREG_USAGECOUNT1");
                    errMsg = errMsg + " " + lUsageCountAvailable.ToString() + " ";
                    errMsg += CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_MSG_UNREG_USAGECOUNT2");
                    MessageBox.Show(this, errMsg, CTransOutlookUtils.GetResourceString("MSGBX_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Only this validator unchecks every row after refusing. The user must then
                    // re-check mails in the grid before trying again.
                    UnCheckTranslate();
                    return false;
                }

                int i = -1;
                // Scans only checked, editable rows that have properties. The first row missing a
                // source, tested before the target, stops the scan, so only one message is shown
                // even when several rows are incomplete.
                foreach (System.Data.DataRow objDataRow in _TranslateDataTable.Rows)
                {
                    i++;
                    obj = objDataRow["MailData"];
                    bool bTranslateThisMail = System.Convert.ToBoolean(objDataRow["TranslateThisMail"].ToString());
                    if (bTranslateThisMail == false)
                    {
                        continue;
                    }

                    if (!(obj is CTransMailTranslationProperties))
                    {
                        continue;
                    }
                    clsTransMailTranslationProperties = (CTransMailTranslationProperties)obj;

                    if (clsTransMailTranslationProperties.ReadOnly)
                    {
                        continue;
                    }

                    if (clsTransMailTranslationProperties.SourceLanguage == null
                        || clsTransMailTranslationProperties.SourceLanguage == "")
                    {
                        bSourceLanguageNotSet = true;
                        break;
                    }

                    if (clsTransMailTranslationProperties.TargetLanguage == null
                        || clsTransMailTranslationProperties.TargetLanguage == "")
                    {
                        bTargetLanguageNotSet = true;
                        break;
                    }
                }

                if (bSourceLanguageNotSet == true)
                {
                    string errMsg = CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_MSG_SOURCELANGUAGE_NOTSET");
                    MessageBox.Show(this, errMsg, CTransOutlookUtils.GetResourceString("MSGBX_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                if (bTargetLanguageNotSet == true)
                {
                    string errMsg = CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_MSG_TARGETLANGUAGE_NOTSET");
                    MessageBox.Show(this, errMsg, CTransOutlookUtils.GetResourceString("MSGBX_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // An exception is logged and the method still returns true, so Translate proceeds
                // to send.
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }

            return true;
        }
        /// <summary>
        /// ValidateTranslateForLightUser
        /// </summary>
        /// <returns></returns>
        private bool ValidateTranslateForLightUser()
        {
            bool bSourceLanguageNotSet = false;
            bool bTargetLanguageNotSet = false;
            try
            {
                if (_TranslateDataTable == null)
                {
                    return false;
                }

                object obj;
                CTransMailTranslationProperties clsTransMailTranslationProperties;

                long lNumberOfMailsSelected = 0;
                foreach (System.Data.DataRow objDataRow in _TranslateDataTable.Rows)
                {
                    bool bTranslateThisMail = System.Convert.ToBoolean(objDataRow["TranslateThisMail"].ToString());
                    if (bTranslateThisMail)
                    {
                        lNumberOfMailsSelected++;
                    }
                }

                Talnolia.TransClient.Common.CTransProductLimitRule clsTransProductLimitRule = new Talnolia.TransClient.Common.CTransProductLimitRule(_TransClientUser.ProductType);

                // Same arithmetic as the unregistered check, but against MailsPerMonth. For
                // example, with a limit of 50, usage 48 and 3 selected, the count is 51, the
                // message reports 2, and the rows stay checked.
                long lUsageCountAvailable = clsTransProductLimitRule.MailsPerMonth - _TransClientUser.UsageCount;
                if (lNumberOfMailsSelected + _TransClientUser.UsageCount > clsTransProductLimitRule.MailsPerMonth)
                {
                    string errMsg = CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_MSG_LIGHT_USAGECOUNT1");
                    errMsg = errMsg + " " + lUsageCountAvailable.ToString() + " ";
                    errMsg += CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_MSG_LIGHT_USAGECOUNT2");
                    MessageBox.Show(this, errMsg, CTransOutlookUtils.GetResourceString("MSGBX_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // Same per-row language scan as the unregistered validator, stopping at the first
                // row with a missing source or target.
                int i = -1;
                foreach (System.Data.DataRow objDataRow in _TranslateDataTable.Rows)
                {
                    i++;
                    obj = objDataRow["MailData"];
                    bool bTranslateThisMail = System.Convert.ToBoolean(objDataRow["TranslateThisMail"].ToString());
                    if (bTranslateThisMail == false)
                    {
                        continue;
                    }

                    if (!(obj is CTransMailTranslationProperties))
                    {
                        continue;
                    }
                    clsTransMailTranslationProperties = (CTransMailTranslationProperties)obj;

                    if (clsTransMailTranslationProperties.ReadOnly)
                    {
                        continue;
                    }

                    if (clsTransMailTranslationProperties.SourceLanguage == null
                        || clsTransMailTranslationProperties.SourceLanguage == "")
                    {
                        bSourceLanguageNotSet = true;
                        break;
                    }

                    if (clsTransMailTranslationProperties.TargetLanguage == null
                        || clsTransMailTranslationProperties.TargetLanguage == "")
                    {
                        bTargetLanguageNotSet = true;
                        break;
                    }
                }

                if (bSourceLanguageNotSet == true)
                {
                    string errMsg = CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_MSG_SOURCELANGUAGE_NOTSET");
                    MessageBox.Show(this, errMsg, CTransOutlookUtils.GetResourceString("MSGBX_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                if (bTargetLanguageNotSet == true)
                {
                    string errMsg = CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_MSG_TARGETLANGUAGE_NOTSET");
                    MessageBox.Show(this, errMsg, CTransOutlookUtils.GetResourceString("MSGBX_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }
            return true;
        }
        /// <summary>
        /// ValidateTranslateForProUser
        /// </summary>
        /// <returns></returns>
        private bool ValidateTranslateForProUser()
        {
            bool bSourceLanguageNotSet = false;
            bool bTargetLanguageNotSet = false;
            try
            {
                if (_TranslateDataTable == null)
                {
                    return false;
                }

                object obj;
                CTransMailTranslationProperties clsTransMailTranslationProperties;
                bool bTranslateThisMail;

                // Starts true and can only go from true to false, so one oversized mail is enough
                // to trigger the warning.
                bool bValidSize = true;
                string strBody = "";
                string strSubject = "";
                long lSizeInWords = 0;
                long lSizeInWordsSubject = 0;

                long lMaxSize = _TransClientUser.MaximumSizeOfSentMails;

                int i = -1;
                // Unlike the other validators, this one does not skip read-only rows.
                // MakeTranslateDataSet never locks Pro rows, though.
                foreach (System.Data.DataRow objDataRow in _TranslateDataTable.Rows)
                {
                    i++;
                    obj = objDataRow["MailData"];
               
                    bTranslateThisMail = System.Convert.ToBoolean(objDataRow["TranslateThisMail"].ToString());
                    if (bTranslateThisMail == false)
                    {
                        continue;
                    }
                    else
                    {
                        lSizeInWords = 0;

                        if (!(obj is CTransMailTranslationProperties))
                        {
                            continue;
                        }

                        clsTransMailTranslationProperties = (CTransMailTranslationProperties)obj;

                        strBody = clsTransMailTranslationProperties.Body;
                        if (strBody != null)
                        {
                            lSizeInWords = CTransOutlookUtils.GetNumberOfWords(strBody);
                        }

                        if (clsTransMailTranslationProperties.TranslateSubjectFlag)
                        {
                            lSizeInWordsSubject = 0;
                            strSubject = clsTransMailTranslationProperties.Subject;
                            if (strSubject != null && strSubject != "")
                            {
                                lSizeInWordsSubject = CTransOutlookUtils.GetNumberOfWords(strSubject);
                            }
                            // The size includes the subject when it will be translated. For
                            // example, a 480-word body plus a 25-word subject gives 505, which
                            // exceeds a limit of 500 and clears bValidSize.
                            lSizeInWords += lSizeInWordsSubject;
                        }

                        if (bValidSize)
                        {
                            bValidSize = lSizeInWords <= lMaxSize;
                        }

                        if (clsTransMailTranslationProperties.SourceLanguage == null
                            || clsTransMailTranslationProperties.SourceLanguage == "")
                        {
                            bSourceLanguageNotSet = true;
                            // A missing language stops the scan before later rows are sized, and
                            // its message takes precedence over the size warning below.
                            break;
                        }

                        if (clsTransMailTranslationProperties.TargetLanguage == null
                            || clsTransMailTranslationProperties.TargetLanguage == "")
                        {
                            bTargetLanguageNotSet = true;
                            break;
                        }
                    }
                }

                if (bSourceLanguageNotSet == true)
                {
                    string errMsg = CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_MSG_SOURCELANGUAGE_NOTSET");
                    MessageBox.Show(this, errMsg, CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                if (bTargetLanguageNotSet == true)
                {
                    string errMsg = CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_MSG_TARGETLANGUAGE_NOTSET");
                    MessageBox.Show(this, errMsg, CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                // Oversized mail is only a warning for Pro users: Yes lets Translate continue, and
                // No stops it.
                if (bValidSize == false)
                {
                    string warningMsg = CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_MSG_PRO_VALIDSIZE");
                    System.Windows.Forms.DialogResult choice = MessageBox.Show(this, warningMsg, CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                    if (choice == DialogResult.No)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }
            return true;
        }
        /// <summary>
        /// ValidateTranslateForCorpUser
        /// </summary>
        /// <returns></returns>
        private bool ValidateTranslateForCorpUser()
        {
            bool bSourceLanguageNotSet = false;
            bool bTargetLanguageNotSet = false;
            try
            {
                if (_TranslateDataTable == null)
                {
                    return false;
                }

                object obj;
                CTransMailTranslationProperties clsTransMailTranslationProperties;

                long lMaxSize = _TransClientUser.MaximumSizeOfSentMails;

                int i = -1;
                // Corp users get only the language checks here, with no count or size gate.
                foreach (System.Data.DataRow objDataRow in _TranslateDataTable.Rows)
                {
                    i++;
                    obj = objDataRow["MailData"];
                    bool bTranslateThisMail = System.Convert.ToBoolean(objDataRow["TranslateThisMail"].ToString());
                    if (bTranslateThisMail == false)
                    {
                        continue;
                    }

                    if (!(obj is CTransMailTranslationProperties))
                    {
                        continue;
                    }
                    clsTransMailTranslationProperties = (CTransMailTranslationProperties)obj;

                    if (clsTransMailTranslationProperties.ReadOnly)
                    {
                        continue;
                    }

                    if (clsTransMailTranslationProperties.SourceLanguage == null
                        || clsTransMailTranslationProperties.SourceLanguage == "")
                    {
                        bSourceLanguageNotSet = true;
                        break;
                    }

                    if (clsTransMailTranslationProperties.TargetLanguage == null
                        || clsTransMailTranslationProperties.TargetLanguage == "")
                    {
                        bTargetLanguageNotSet = true;
                        break;
                    }
                }

                if (bSourceLanguageNotSet == true)
                {
                    string errMsg = CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_MSG_SOURCELANGUAGE_NOTSET");
                    MessageBox.Show(this, errMsg, CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                if (bTargetLanguageNotSet == true)
                {
                    string errMsg = CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_MSG_TARGETLANGUAGE_NOTSET");
                    MessageBox.Show(this, errMsg, CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }
            return true;
        }
        /// <summary>
        /// UnCheckTranslate
        /// </summary>
        private void UnCheckTranslate()
        {
            try
            {
                if (_TranslateDataTable == null)
                {
                    return;
                }

                // Writes the text False, which the bool column style and Convert.ToBoolean both
                // accept.
                foreach (System.Data.DataRow objDataRow in _TranslateDataTable.Rows)
                {
                    objDataRow["TranslateThisMail"] = "False";
                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }        

        /// <summary>
        /// Load order matters: profiles are loaded first, then the grid is bound and styled, then
        /// _FormLoaded is set, and only then is the first row shown.
        /// </summary>
        private void CTransExplorerTranslate_Load(object sender, System.EventArgs e)
        {
            try
            {
                #region TalnoliaHelpProvider
                // Help for every control registered with TalnoliaHelpProvider resolves against
                // this file.
                string strTransClientAppPath = CTransOutlookUtils.GetHelpFileName();
                TalnoliaHelpProvider.HelpNamespace = strTransClientAppPath;
                #endregion

                try
                {
                    _DictionaryProfileDataSet = _DictionaryProfile.GetProfiles(_TransClientUser.EmailAddress);
                    _DictionaryProfileDataView = new DataView(_DictionaryProfileDataSet.Tables[0]);
                    _DictionaryProfileDataView.Sort = "P_Name"; 
                    cmbDictionaryProfile.DataSource = _DictionaryProfileDataView;
                    cmbDictionaryProfile.DisplayMember = "P_Name";
                    cmbDictionaryProfile.ValueMember = "P_GUID";
                    // Selecting index 0 here raises cmbDictionaryProfile_SelectedIndexChanged,
                    // which ignores it because _FormLoaded is still false.
                    cmbDictionaryProfile.SelectedIndex = 0;
                }
                catch
                {
                }

                // SetDataBinding receives the dataset returned by MakeTranslateDataSet, with the
                // table name as the data member.
                grdEmail.SetDataBinding(MakeTranslateDataSet(), "TranslateDataTable");
                // Through the currency manager's DataView, adding and deleting rows in the grid is
                // turned off, so the table keeps exactly the rows built from the selection.
                CurrencyManager cm = (CurrencyManager)BindingContext[grdEmail.DataSource, grdEmail.DataMember];
                ((System.Data.DataView)cm.List).AllowNew = false;
                ((System.Data.DataView)cm.List).AllowDelete = false;
                // The style is added after binding. Its MappingName matches the bound member, so
                // the grid switches to it.
                SetTranslateTableStyle();
                // Set before SelectMail so that values assigned while showing row 0 go through the
                // handlers and land in row 0's properties.
                _FormLoaded = true;
                grdEmail.Select(0);
                // With no mail items in the selection there is no row 0. SelectMail then throws on
                // the index and the exception is logged.
                SelectMail(0);
                chkTransNewMsgBlk.Enabled = false;

            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        private void btnTranslate_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The form is closed and then disposed only on success; DisposedFlag turns the
                // second disposal into a no-op.
                bool result=Translate();
                if (result) 
                {
                    this.Close();
                    this.Dispose(); 
                } 
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// e.Row is used directly as a table row index, which holds while the grid lists rows in
        /// table order.
        /// </summary>
        private void _TranslateThisMailStyle_CheckCellEnabled(object sender, Talnolia.TransClient.Addin.Outlook.DataGridEnableEventArgs e)
        {
            try
            {
                System.Data.DataRow objDataRow = _TranslateDataTable.Rows[e.Row];
                object obj = objDataRow["MailData"];
                if (obj is CTransMailTranslationProperties)
                {
                    CTransMailTranslationProperties clsTransMailTranslationProperties = (CTransMailTranslationProperties)obj;
                    if (clsTransMailTranslationProperties.ReadOnly)
                    {
                        e.Enable = false;
                        // Read-only cells are disabled and painted with the Translate button's
                        // back colour, so they look greyed out.
                        e.BackBrush = new SolidBrush(this.btnTranslate.BackColor);
                    }
                    else
                    {
                        e.Enable = true;
                    }
                }
                else
                {
                    // Rows without a properties object keep an enabled check box.
                    e.Enable = true;
                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        private void grdEmail_Click(object sender, System.EventArgs e)
        {
        }

        private void grdEmail_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // Reads the hit-test result that CTransDataGrid exposes rather than hit-testing
                // the mouse position here.
                DataGrid.HitTestInfo hit = this.grdEmail.TransHitTestInfo;
                if (hit.Type == DataGrid.HitTestType.Cell || hit.Type==DataGrid.HitTestType.RowHeader)
                {
                    // Any click on a cell or row header reloads the option controls for that row,
                    // before the column test below.
                    SelectMail(hit.Row);

                    if (hit.Type==DataGrid.HitTestType.Cell)
                    {
                        // Only clicks on column 1, the check column in the style order, go on to
                        // the read-only warning.
                        if (hit.Column != 1)
                        {
                            return;
                        }

                        if (_TranslateDataTable == null)
                        {
                            return;
                        }

                        System.Data.DataRow objDataRow = _TranslateDataTable.Rows[hit.Row];
                        if (objDataRow == null)
                        {
                            return;
                        }
                        object obj = objDataRow["MailData"];
                        if (obj is CTransMailTranslationProperties)
                        {
                            CTransMailTranslationProperties clsTransMailTranslationProperties = (CTransMailTranslationProperties)obj;
                            if (clsTransMailTranslationProperties.ReadOnly)
                            {
                                // The message depends on the user tier. Pro users have no branch
                                // here, since their rows are never locked.
                                if (_TransClientUser.IsActivatedUser == false)
                                {
                                    string warningMsg = CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_MSG_UNREG_VALIDSIZE");
                                    MessageBox.Show(this, warningMsg, CTransOutlookUtils.GetResourceString("MSGBX_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                                }
                                else if (_TransClientUser.IsLightUser == true)
                                {
                                    string warningMsg = CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_MSG_LIGHT_VALIDSIZE");
                                    MessageBox.Show(this, warningMsg, CTransOutlookUtils.GetResourceString("MSGBX_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else if (_TransClientUser.IsCorpUser == true)
                                {
                                    string warningMsg = CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_MSG_CORP_VALIDSIZE");
                                    MessageBox.Show(this, warningMsg, CTransOutlookUtils.GetResourceString("MSGBX_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        /// <summary>
        /// Validates a new source for the current row and stores its culture id, or rolls the combo
        /// back when the language pair is not offered.
        /// </summary>
        private void cmbSource_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (_FormLoaded == false)
                {
                    return;
                }

                if (cmbSource.SelectedIndex == -1)
                {
                    return;
                }

                int CurRow = grdEmail.CurrentRowIndex;
                if (CurRow == -1)
                {
                    return;
                }

                System.Data.DataRow objDataRow = _TranslateDataTable.Rows[CurRow];
                object obj = objDataRow["MailData"];
                CTransMailTranslationProperties clsTransMailTranslationProperties;
                if (obj is CTransMailTranslationProperties)
                {
                    clsTransMailTranslationProperties = (CTransMailTranslationProperties)obj;
                }
                else
                {
                    return;
                }

                // Rows with an empty target are outgoing mails, whose source combo is disabled
                // anyway, so the pair check below only runs for received mail with a fixed target.
                if (clsTransMailTranslationProperties.TargetLanguage == "")
                {
                    return;
                }

                bool isSupported = false;

                string strSourceLanguage = this.cmbSource.SelectedItem.ToString();
                string strSourceLanguageId = _TransLanguagePair.GetCultureInfoId(strSourceLanguage);

                string[] lstTargetLanguage = _TransLanguagePair.GetTargetLanguageArray(strSourceLanguage);

                // The check passes only if the row's fixed target, as a localised name, appears
                // among the targets offered for the chosen source.
                string strCurrentTargetLanguage = _TransLanguagePair.GetLocalisedLanguage(clsTransMailTranslationProperties.TargetLanguage);
                foreach (string strItem in lstTargetLanguage)
                {
                    if (strItem == strCurrentTargetLanguage)
                    {
                        isSupported = true;
                        break;
                    }
                }

                if (isSupported == false)
                {
                    string strMessage0 = CTransOutlookUtils.GetResourceString("CTRANSEXPLORERTRANSLATE_MSG_LANG_NOTSUPPORTED");
                    // The resource text carries placeholders that are replaced with the chosen
                    // source name and the fixed target name.
                    strMessage0 = strMessage0.Replace("<#SOURCE_LANG#>", strSourceLanguage);
                    strMessage0 = strMessage0.Replace("<#TARGET_LANG#>", strCurrentTargetLanguage);

                    MessageBox.Show(this, strMessage0, CTransOutlookUtils.GetResourceString("MSGBX_INFORAMTION_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Restores the previous choice, which raises this handler again with the old
                    // source. An empty previous source clears the selection instead, and the
                    // resulting -1 index makes the re-entered handler return at once.
                    if (clsTransMailTranslationProperties.SourceLanguage != "")
                    {
                        string strSourceLanguageLocalised = _TransLanguagePair.GetLocalisedLanguage(clsTransMailTranslationProperties.SourceLanguage);
                        int nItem = this.cmbSource.FindString(strSourceLanguageLocalised);
                        if (nItem != -1)
                        {
                            this.cmbSource.SelectedIndex = nItem;
                        }
                    }
                    else
                    {
                        this.cmbSource.SelectedIndex = -1;
                    }

                    return;
                }

                // The culture id, not the localised name, is stored, which is the form SelectMail
                // and the validators expect.
                clsTransMailTranslationProperties.SourceLanguage = strSourceLanguageId;
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        private void cmbTarget_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (this._FormLoaded == false)
                {
                    return;
                }

                if (cmbTarget.SelectedIndex == -1)
                {
                    return;
                }

                // Every option handler writes into the row at CurrentRowIndex, so it relies on
                // SelectMail having loaded that same row into the controls.
                int CurRow = this.grdEmail.CurrentRowIndex;
                if (CurRow == -1)
                {
                    return;
                }

                System.Data.DataRow objDataRow = this._TranslateDataTable.Rows[CurRow];
                object obj = objDataRow["MailData"];
                CTransMailTranslationProperties clsTransMailTranslationProperties;
                if (obj is CTransMailTranslationProperties)
                {
                    clsTransMailTranslationProperties = (CTransMailTranslationProperties)obj;
                }
                else
                {
                    return;
                }

                // The localised name is converted to its culture id before it is stored in the
                // row.
                string strTargetLanguage = this.cmbTarget.SelectedItem.ToString();
                string strTargetLanguageId = _TransLanguagePair.GetCultureInfoId(strTargetLanguage);
                clsTransMailTranslationProperties.TargetLanguage = strTargetLanguageId;
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        private void cmbDictionaryProfile_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (_FormLoaded == false)
                {
                    return;
                }

                if (cmbDictionaryProfile.SelectedIndex == -1)
                {
                    return;
                }

                if (cmbDictionaryProfile.SelectedItem == null)
                {
                    return;
                }

                int CurRow = this.grdEmail.CurrentRowIndex;
                if (CurRow == -1)
                {
                    return;
                }

                System.Data.DataRow objDataRow = this._TranslateDataTable.Rows[CurRow];
                object obj = objDataRow["MailData"];
                CTransMailTranslationProperties clsTransMailTranslationProperties;
                if (obj is CTransMailTranslationProperties)
                {
                    clsTransMailTranslationProperties = (CTransMailTranslationProperties)obj;
                }
                else
                {
                    return;
                }

                // SelectedValue is the P_GUID of the chosen profile, because ValueMember was set
                // in Load.
                string strDictionaryProfileGuid = cmbDictionaryProfile.SelectedValue.ToString();
                clsTransMailTranslationProperties.DictionaryProfile = strDictionaryProfileGuid;
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        private void cmbFormality_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (_FormLoaded == false)
                {
                    return;
                }

                if (cmbFormality.SelectedIndex == -1)
                {
                    return;
                }

                int CurRow = grdEmail.CurrentRowIndex;
                if (CurRow == -1)
                {
                    return;
                }

                System.Data.DataRow objDataRow = this._TranslateDataTable.Rows[CurRow];
                object obj = objDataRow["MailData"];
                CTransMailTranslationProperties clsTransMailTranslationProperties;
                if (obj is CTransMailTranslationProperties)
                {
                    clsTransMailTranslationProperties = (CTransMailTranslationProperties)obj;
                }
                else
                {
                    return;
                }

                // Index 0 means formal, the same mapping SelectMail uses when it fills the combo.
                if (cmbFormality.SelectedIndex == 0)
                {
                    clsTransMailTranslationProperties.Formality = true;
                }
                else
                {
                    clsTransMailTranslationProperties.Formality = false;
                }
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        private void chkAllowAlternateTranslation_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (_FormLoaded == false)
                {
                    return;
                }

                int CurRow = grdEmail.CurrentRowIndex;
                if (CurRow == -1)
                {
                    return;
                }

                System.Data.DataRow objDataRow = _TranslateDataTable.Rows[CurRow];
                object obj = objDataRow["MailData"];
                CTransMailTranslationProperties clsTransMailTranslationProperties;
                if (obj is CTransMailTranslationProperties)
                {
                    clsTransMailTranslationProperties = (CTransMailTranslationProperties)obj;
                }
                else
                {
                    return;
                }

                // Stores the box state directly; Translate passes the whole properties object on
                // with the mail.
                clsTransMailTranslationProperties.AllowAlternateFlag = this.chkAllowAlternateTranslation.Checked;
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        private void chkTranslateSubjectField_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (_FormLoaded == false)
                {
                    return;
                }

                int CurRow = grdEmail.CurrentRowIndex;
                if (CurRow == -1)
                {
                    return;
                }

                System.Data.DataRow objDataRow = _TranslateDataTable.Rows[CurRow];
                object obj = objDataRow["MailData"];
                CTransMailTranslationProperties clsTransMailTranslationProperties;
                if (obj is CTransMailTranslationProperties)
                {
                    clsTransMailTranslationProperties = (CTransMailTranslationProperties)obj;
                }
                else
                {
                    return;
                }

                // This flag also decides, in Translate, whether a mail with a blank body may still
                // be sent on its subject alone.
                clsTransMailTranslationProperties.TranslateSubjectFlag = this.chkTranslateSubjectField.Checked;
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }

        private void chkTransNewMsgBlk_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (_FormLoaded == false)
                {
                    return;
                }

                int CurRow = grdEmail.CurrentRowIndex;
                if (CurRow == -1)
                {
                    return;
                }

                System.Data.DataRow objDataRow = _TranslateDataTable.Rows[CurRow];
                object obj = objDataRow["MailData"];
                CTransMailTranslationProperties clsTransMailTranslationProperties;
                if (obj is CTransMailTranslationProperties)
                {
                    clsTransMailTranslationProperties = (CTransMailTranslationProperties)obj;
                }
                else
                {
                    return;
                }

                // The box is disabled after Load, so this runs only when SelectMail assigns a
                // different value for a newly selected row.
                clsTransMailTranslationProperties.OnlyTranslateNewMessageBlock = this.chkTransNewMsgBlk.Checked;
            }
            catch (Exception ex)
            {
                Talnolia.Common.CTransEvents.Log(this, System.Diagnostics.EventLogEntryType.Error, ex);
            }
        }
        private void pnlMain_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }

        private void CTransExplorerTranslate_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            try
            {
                // Two collect-and-wait passes run after the form closes: objects released by
                // finalizers in the first pass are collected in the second. Any exception here is
                // ignored.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (Exception)
            {
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Closes without translating; the rows and their edited properties are left as they
            // are.
            this.Close();
        }
    }
}
