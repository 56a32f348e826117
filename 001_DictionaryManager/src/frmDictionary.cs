/*
 * Implements the dictionary editor window as a Windows Forms form. A search panel on the left
 * filters the user's entries by source language, term type ("1" for dictionary entries, "2" for
 * DNT entries) and part of speech. LoadTreeData turns the result into a tree whose node Tag
 * strings, of the form id;NodeType;LCID[;POS], decide in AfterSelect and MouseUp which editing
 * panel and which context menu appear. The last applied search is kept in the m_strF* fields, so
 * after each save, delete, move or add RefreshTreeData replays that search and reselects the
 * changed node by matching its Tag. A separate path builds a compile request file, uploads it, and
 * polls its status on a background thread that re-enables the parent window's compile menu through
 * BeginInvoke.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Xml;
using System.Data;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.Configuration;
using System.Xml.Schema;
using System.Windows.Forms;
using Talnolia.TransClient.Common;
using System.Threading;
using System.Web;
using System.Web.Services;
using Talnolia.Common;
using Talnolia.TransClient.TDM;

namespace DictionaryManager
{
    public class frmDictionary : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel pnlLeftContainer;
        private System.Windows.Forms.Panel pnlFindContainer;

        /// <summary>
        /// User object whose LocalisationLanguageId is used when localising language names and when
        /// choosing the layout of the search summary; the constructor sets its EmailAddress from
        /// the signed-in client properties.
        /// </summary>
        private CTransClientUser objTransUser = new CTransClientUser();
        private System.Windows.Forms.Splitter splHor;
        private System.Windows.Forms.Splitter splVertical;
        private System.Windows.Forms.Panel pnlRightContainer;
        private System.Windows.Forms.GroupBox grpFindEntry;
        private System.Windows.Forms.Label lblDictType;
        private System.Windows.Forms.Label lblSLang;
        private System.Windows.Forms.Label lblFPOS;
        private System.Windows.Forms.Label lblFTerm;
        private System.Windows.Forms.ComboBox cmbFDictType;
        private System.Windows.Forms.ComboBox cmbFSLang;
        private System.Windows.Forms.ComboBox cmbFPOS;
        private System.Windows.Forms.TextBox txtFTerm;
        private System.Windows.Forms.Button btnFTerm;

        private System.Windows.Forms.Label lblSearchMessage;
        private System.Windows.Forms.Label lblFTermType;
        private System.Windows.Forms.ComboBox cmbTermType;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlDataWelcome;
        private System.Windows.Forms.Label lblWelcome1;
        private System.Windows.Forms.ImageList imgLTrv;

        private System.Windows.Forms.RichTextBox rtxtSearchMsg;
        private System.Windows.Forms.TreeView trvDictionary;
        private System.Windows.Forms.Panel pnlDataSTerm;
        private System.Windows.Forms.Label lblSTermHeader;
        private System.Windows.Forms.Label lblSTTerm;
        private System.Windows.Forms.TextBox txtSTerm;
        private System.Windows.Forms.Label lblSTPOS;
        private System.Windows.Forms.ComboBox cmbSTSPOS;
        private System.Windows.Forms.Label lblSTSLanguage;
        private System.Windows.Forms.ComboBox cmbSTSLanguage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbSTGender;
        private System.Windows.Forms.Button btnSTUpdate;
        private System.Windows.Forms.Label lblHSTID;
        /// <summary>
        /// Tree node under the mouse at the last right-click. Every context-menu handler reads its
        /// Tag, and sometimes its parent and children, instead of the current selection, so
        /// trvDictionary_MouseUp must set it before any menu is shown.
        /// </summary>
        private System.Windows.Forms.TreeNode objPopUpNode;
        private System.Windows.Forms.ContextMenu ctmDictEntries;
        private System.Windows.Forms.ContextMenu ctmDNTEntries;
        private System.Windows.Forms.MenuItem mnuCreateDNT;
        private System.Windows.Forms.Panel pnlDNT;
        private System.Windows.Forms.Label lblDNTHeader;
        private System.Windows.Forms.Label lblDNTEntry;
        private System.Windows.Forms.TextBox txtDNTEntry;
        private System.Windows.Forms.Button btnDNTUpdate;
        private System.Windows.Forms.Label lblHDNTID;
        private System.Windows.Forms.ContextMenu ctmDNTTerm;
        private System.Windows.Forms.MenuItem mnuDeleteDNTTerm;
        private System.Windows.Forms.MenuItem mnuDNTToDE;
        private System.Windows.Forms.Label lblSTSDef;
        private System.Windows.Forms.Label lblSTLDef;
        private System.Windows.Forms.TextBox txtSTSDef;
        private System.Windows.Forms.TextBox txtSTLDef;
        private System.Windows.Forms.GroupBox grbSTTranslations;
        private System.Windows.Forms.ListView lsvSTTranslations;
        private System.Windows.Forms.Button btnSTAddTranslation;
        private System.Windows.Forms.Button btnSTVETranslation;
        private System.Windows.Forms.Button btnSTDeleteTranslation;
        private System.Windows.Forms.MenuItem mnuCreateDictEntry;
        private System.Windows.Forms.ContextMenu ctmDictTerm;
        private System.Windows.Forms.MenuItem mnuDeleteDictTerm;
        private System.Windows.Forms.MenuItem mnuMoveToDNTEntries;
        private System.Windows.Forms.ColumnHeader lsvSTColLanguage;
        private System.Windows.Forms.ColumnHeader lsvSTColBaseForm;
        private System.Windows.Forms.ColumnHeader lsvSTColSDef;
        private System.Windows.Forms.HelpProvider helpProvider1;

        /// <summary>
        /// Queue id returned by the compile upload. UploadFile sets it before it starts the polling
        /// thread, and GetStatus and the error path of CheckCompilationStatus read it from that
        /// thread.
        /// </summary>
        private long lngQueueId = 0;
        /// <summary>
        /// Polling thread created by CreateBackGroundThread; each upload replaces the reference
        /// with a new thread.
        /// </summary>
        private Thread objCompThread;

        /// <summary>
        /// Semicolon-joined LCIDs of the translations the current term already has; two targets
        /// give "L1;L2". DisplaySTermProperties and mnuAddTranslation_Click rebuild it.
        /// AreNewTranslationsAllowed reads it, and it is handed to frmAddTranslation as
        /// PresentTranslationLanguages.
        /// </summary>
        private string m_TranslationLangLCIDs = "";
        /// <summary>
        /// This field and the four below hold the last applied search: term, dictionary type,
        /// source language, term type and POS. They are written when a search runs (Load, Find,
        /// reset) and when RefreshEntries or RefreshTreeDNTEntries force the term type.
        /// RefreshTreeData copies them back into the search controls before reloading, so edits in
        /// the search panel that were not applied with Find are discarded on refresh.
        /// </summary>
        private string m_strFTerm;
        private string m_strFDictionaryType;
        private string m_strFSL;
        private string m_strFTermType;
        private string m_strFPOS;

        /// <summary>
        /// Source language of the last search. DisplaySTermProperties uses it to fill the term
        /// panel's language, POS and gender combos. It is set together with m_strFSL, from the same
        /// combo value.
        /// </summary>
        private string strSearchSourceLanguage;
        private System.Windows.Forms.Label lblDNTSL;

        private System.Windows.Forms.ComboBox cmbDNTSL;
        /// <summary>
        /// Stays false until the constructor has filled every search combo. Binding a DataSource
        /// raises SelectedIndexChanged, and the two search-combo handlers check this flag so they
        /// do not act on combos that are still half loaded.
        /// </summary>
        private bool blnDataLoaded = false;

        /// <summary>
        /// Static, so all instances of the form share one localisation object; each construction
        /// sets its language again and reloads the resource set.
        /// </summary>
        private static CTransLocalization _TransLocalization = new CTransLocalization();

        private System.Windows.Forms.Button btnSearchTermHelp;
        private System.Windows.Forms.Panel pnlDNTLangBar;
        private System.Windows.Forms.Label lblDNTLangBar;
        private System.Windows.Forms.Button btnDNTLangHelp;
        private System.Windows.Forms.Panel pnlSTLangBar;

        private System.Windows.Forms.Label lblSTLBCaption;
        private System.Windows.Forms.Button btnSTLBHelp;

        private System.Windows.Forms.Panel pnlDataTranslations;
        private System.Windows.Forms.Label lblTHeader;
        private System.Windows.Forms.Label lblTLanguage;

        private System.Windows.Forms.Label lblTPOS;
        private System.Windows.Forms.Label lblTBF;
        private System.Windows.Forms.Label lblTGender;
        private System.Windows.Forms.Label lblTSDef;

        private System.Windows.Forms.Label lblTLDef;
        private System.Windows.Forms.ComboBox cmbTLanguage;
        private System.Windows.Forms.ComboBox cmbTPOS;

        private System.Windows.Forms.TextBox txtTBF;
        private System.Windows.Forms.ComboBox cmbTGender;
        private System.Windows.Forms.TextBox txtTSDef;

        private System.Windows.Forms.TextBox txtTLDef;
        private System.Windows.Forms.Button btnTUpdate;
        private System.Windows.Forms.Label lblHTID;
        private System.Windows.Forms.ContextMenu ctmTranslations;
        private System.Windows.Forms.ContextMenu ctmTTerm;
        private System.Windows.Forms.MenuItem mnuDeleteTranslation;
        private System.Windows.Forms.MenuItem mnuAddTranslation;

        private System.Windows.Forms.Button btnFRandR;

        private System.Windows.Forms.Label lblWIntro;
        private System.Windows.Forms.Label lblWDECaption;
        private System.Windows.Forms.Label lblWDEDesc;

        private System.Windows.Forms.Label lblWDNTCaption;
        private System.Windows.Forms.Label lblWDNTDesc;

        private System.Windows.Forms.Label lblWProfileCaption;
        private System.Windows.Forms.Label lblWProfileDesc;

        private System.Windows.Forms.Label lblWDrafts;
        private System.Windows.Forms.Label lblWDraftsDesc;

        private System.Windows.Forms.Label lblWCCaption;
        private System.Windows.Forms.Label lblWCDesc;
        private System.Windows.Forms.Panel pnlTLB;
        private System.Windows.Forms.Button btnTLB;
        private System.Windows.Forms.Label lblTLBCaption;

        private System.Windows.Forms.Button btnFLegend;

        private System.Windows.Forms.Button btnTreeToggle;
        private ctlTransLangBar ctlDNTTransLangBar;
        private ctlTransLangBar ctlSTTransLangBar;
        private ctlTransLangBar ctlTTransLangBar;

        /// <summary>
        /// Prepares the search panel and the shared user object. Any failure is logged and shown,
        /// and blnDataLoaded then stays false, which leaves the combo change handlers inert for the
        /// life of the form.
        /// </summary>
        public frmDictionary()
        {
            InitializeComponent();
            try
            {
                // Need to call the SetLocalizationLanguage and LoadResourceStrings methods
                // of the _TransLocalization class instance. This establishes the localization
                // for the form. 
                _TransLocalization.SetLocalizationLanguage(CTransRegistry.GetLocalizationID());
                // The resource strings must be loaded before LoadDictionaryTypes and
                // LoadTermTypes, which take their captions from this object.
                _TransLocalization.LoadResourceStrings("DictionaryManager.TDMString");

                objTransUser.EmailAddress = CUserClientProperties.strEmailAddress;

                LoadDictionaryTypes();
                LoadSourceLangauges(ref cmbFSLang, CUserClientProperties.strSourceLanguageLCID);
                LoadTermTypes();
                // LoadPOS reads the selected values of cmbFSLang and cmbTermType, so it has to
                // come after both of them have been bound. It starts with ALL selected.
                LoadPOS(ref cmbFPOS, "ALL", cmbFSLang.SelectedValue.ToString(), cmbTermType.SelectedValue.ToString());
                // Set only after all four combos are bound; this switches on
                // cmbFSLang_SelectedIndexChanged and cmbTermType_SelectedIndexChanged.
                blnDataLoaded = true;
            }

            catch (Exception objException)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objException);
                MessageBox.Show(objException.Message);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is released here; the base Form disposes the
            // child controls through its Controls collection.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);

        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDictionary));
            this.pnlLeftContainer = new System.Windows.Forms.Panel();
            this.btnTreeToggle = new System.Windows.Forms.Button();
            this.trvDictionary = new System.Windows.Forms.TreeView();
            this.imgLTrv = new System.Windows.Forms.ImageList(this.components);
            this.rtxtSearchMsg = new System.Windows.Forms.RichTextBox();
            this.lblSearchMessage = new System.Windows.Forms.Label();
            this.splHor = new System.Windows.Forms.Splitter();
            this.pnlFindContainer = new System.Windows.Forms.Panel();
            this.grpFindEntry = new System.Windows.Forms.GroupBox();
            this.btnFLegend = new System.Windows.Forms.Button();
            this.btnFRandR = new System.Windows.Forms.Button();
            this.btnSearchTermHelp = new System.Windows.Forms.Button();
            this.cmbTermType = new System.Windows.Forms.ComboBox();
            this.lblFTermType = new System.Windows.Forms.Label();
            this.btnFTerm = new System.Windows.Forms.Button();
            this.txtFTerm = new System.Windows.Forms.TextBox();
            this.cmbFPOS = new System.Windows.Forms.ComboBox();
            this.cmbFSLang = new System.Windows.Forms.ComboBox();
            this.cmbFDictType = new System.Windows.Forms.ComboBox();
            this.lblFTerm = new System.Windows.Forms.Label();
            this.lblFPOS = new System.Windows.Forms.Label();
            this.lblSLang = new System.Windows.Forms.Label();
            this.lblDictType = new System.Windows.Forms.Label();
            this.ctmDictEntries = new System.Windows.Forms.ContextMenu();
            this.mnuCreateDictEntry = new System.Windows.Forms.MenuItem();
            this.splVertical = new System.Windows.Forms.Splitter();
            this.pnlRightContainer = new System.Windows.Forms.Panel();
            this.pnlDNT = new System.Windows.Forms.Panel();
            this.btnDNTLangHelp = new System.Windows.Forms.Button();
            this.lblDNTLangBar = new System.Windows.Forms.Label();
            this.pnlDNTLangBar = new System.Windows.Forms.Panel();
            this.cmbDNTSL = new System.Windows.Forms.ComboBox();
            this.lblDNTSL = new System.Windows.Forms.Label();
            this.lblHDNTID = new System.Windows.Forms.Label();
            this.btnDNTUpdate = new System.Windows.Forms.Button();
            this.txtDNTEntry = new System.Windows.Forms.TextBox();
            this.lblDNTEntry = new System.Windows.Forms.Label();
            this.lblDNTHeader = new System.Windows.Forms.Label();
            this.pnlDataWelcome = new System.Windows.Forms.Panel();
            this.lblWCDesc = new System.Windows.Forms.Label();
            this.lblWCCaption = new System.Windows.Forms.Label();
            this.lblWDraftsDesc = new System.Windows.Forms.Label();
            this.lblWDrafts = new System.Windows.Forms.Label();
            this.lblWProfileDesc = new System.Windows.Forms.Label();
            this.lblWProfileCaption = new System.Windows.Forms.Label();
            this.lblWDNTDesc = new System.Windows.Forms.Label();
            this.lblWDNTCaption = new System.Windows.Forms.Label();
            this.lblWDEDesc = new System.Windows.Forms.Label();
            this.lblWDECaption = new System.Windows.Forms.Label();
            this.lblWIntro = new System.Windows.Forms.Label();
            this.lblWelcome1 = new System.Windows.Forms.Label();
            this.pnlDataSTerm = new System.Windows.Forms.Panel();
            this.btnSTLBHelp = new System.Windows.Forms.Button();
            this.lblSTLBCaption = new System.Windows.Forms.Label();
            this.pnlSTLangBar = new System.Windows.Forms.Panel();
            this.grbSTTranslations = new System.Windows.Forms.GroupBox();
            this.btnSTDeleteTranslation = new System.Windows.Forms.Button();
            this.btnSTVETranslation = new System.Windows.Forms.Button();
            this.btnSTAddTranslation = new System.Windows.Forms.Button();
            this.lsvSTTranslations = new System.Windows.Forms.ListView();
            this.lsvSTColLanguage = new System.Windows.Forms.ColumnHeader();
            this.lsvSTColBaseForm = new System.Windows.Forms.ColumnHeader();
            this.lsvSTColSDef = new System.Windows.Forms.ColumnHeader();
            this.txtSTLDef = new System.Windows.Forms.TextBox();
            this.txtSTSDef = new System.Windows.Forms.TextBox();
            this.lblSTLDef = new System.Windows.Forms.Label();
            this.lblSTSDef = new System.Windows.Forms.Label();
            this.lblHSTID = new System.Windows.Forms.Label();
            this.btnSTUpdate = new System.Windows.Forms.Button();
            this.cmbSTGender = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbSTSLanguage = new System.Windows.Forms.ComboBox();
            this.lblSTSLanguage = new System.Windows.Forms.Label();
            this.cmbSTSPOS = new System.Windows.Forms.ComboBox();
            this.lblSTPOS = new System.Windows.Forms.Label();
            this.txtSTerm = new System.Windows.Forms.TextBox();
            this.lblSTTerm = new System.Windows.Forms.Label();
            this.lblSTermHeader = new System.Windows.Forms.Label();
            this.pnlDataTranslations = new System.Windows.Forms.Panel();
            this.btnTLB = new System.Windows.Forms.Button();
            this.lblTLBCaption = new System.Windows.Forms.Label();
            this.pnlTLB = new System.Windows.Forms.Panel();
            this.lblHTID = new System.Windows.Forms.Label();
            this.btnTUpdate = new System.Windows.Forms.Button();
            this.txtTLDef = new System.Windows.Forms.TextBox();
            this.txtTSDef = new System.Windows.Forms.TextBox();
            this.cmbTGender = new System.Windows.Forms.ComboBox();
            this.txtTBF = new System.Windows.Forms.TextBox();
            this.cmbTPOS = new System.Windows.Forms.ComboBox();
            this.cmbTLanguage = new System.Windows.Forms.ComboBox();
            this.lblTLDef = new System.Windows.Forms.Label();
            this.lblTSDef = new System.Windows.Forms.Label();
            this.lblTGender = new System.Windows.Forms.Label();
            this.lblTBF = new System.Windows.Forms.Label();
            this.lblTPOS = new System.Windows.Forms.Label();
            this.lblTLanguage = new System.Windows.Forms.Label();
            this.lblTHeader = new System.Windows.Forms.Label();
            this.ctmDNTEntries = new System.Windows.Forms.ContextMenu();
            this.mnuCreateDNT = new System.Windows.Forms.MenuItem();
            this.ctmDNTTerm = new System.Windows.Forms.ContextMenu();
            this.mnuDeleteDNTTerm = new System.Windows.Forms.MenuItem();
            this.mnuDNTToDE = new System.Windows.Forms.MenuItem();
            this.ctmDictTerm = new System.Windows.Forms.ContextMenu();
            this.mnuDeleteDictTerm = new System.Windows.Forms.MenuItem();
            this.mnuMoveToDNTEntries = new System.Windows.Forms.MenuItem();
            this.mnuAddTranslation = new System.Windows.Forms.MenuItem();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.ctmTranslations = new System.Windows.Forms.ContextMenu();
            this.ctmTTerm = new System.Windows.Forms.ContextMenu();
            this.mnuDeleteTranslation = new System.Windows.Forms.MenuItem();
            this.ctlSTTransLangBar = new DictionaryManager.ctlTransLangBar();
            this.ctlTTransLangBar = new DictionaryManager.ctlTransLangBar();
            this.ctlDNTTransLangBar = new DictionaryManager.ctlTransLangBar();
            this.pnlLeftContainer.SuspendLayout();
            this.pnlFindContainer.SuspendLayout();
            this.grpFindEntry.SuspendLayout();
            this.pnlRightContainer.SuspendLayout();
            this.pnlDNT.SuspendLayout();
            this.pnlDNTLangBar.SuspendLayout();
            this.pnlDataWelcome.SuspendLayout();
            this.pnlDataSTerm.SuspendLayout();
            this.pnlSTLangBar.SuspendLayout();
            this.grbSTTranslations.SuspendLayout();
            this.pnlDataTranslations.SuspendLayout();
            this.pnlTLB.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlLeftContainer
            // 
            this.pnlLeftContainer.Controls.Add(this.btnTreeToggle);
            this.pnlLeftContainer.Controls.Add(this.trvDictionary);
            this.pnlLeftContainer.Controls.Add(this.rtxtSearchMsg);
            this.pnlLeftContainer.Controls.Add(this.lblSearchMessage);
            this.pnlLeftContainer.Controls.Add(this.splHor);
            this.pnlLeftContainer.Controls.Add(this.pnlFindContainer);
            resources.ApplyResources(this.pnlLeftContainer, "pnlLeftContainer");
            this.pnlLeftContainer.Name = "pnlLeftContainer";
            this.helpProvider1.SetShowHelp(this.pnlLeftContainer, ((bool)(resources.GetObject("pnlLeftContainer.ShowHelp"))));
            // 
            // btnTreeToggle
            // 
            this.btnTreeToggle.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnTreeToggle, "btnTreeToggle");
            this.btnTreeToggle.Name = "btnTreeToggle";
            this.helpProvider1.SetShowHelp(this.btnTreeToggle, ((bool)(resources.GetObject("btnTreeToggle.ShowHelp"))));
            this.btnTreeToggle.Tag = "";
            this.btnTreeToggle.UseVisualStyleBackColor = false;
            this.btnTreeToggle.Click += new System.EventHandler(this.btnTreeToggle_Click);
            // 
            // trvDictionary
            // 
            resources.ApplyResources(this.trvDictionary, "trvDictionary");
            this.trvDictionary.FullRowSelect = true;
            this.trvDictionary.HideSelection = false;
            this.trvDictionary.ImageList = this.imgLTrv;
            this.trvDictionary.ItemHeight = 20;
            this.trvDictionary.Name = "trvDictionary";
            this.helpProvider1.SetShowHelp(this.trvDictionary, ((bool)(resources.GetObject("trvDictionary.ShowHelp"))));
            this.trvDictionary.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvDictionary_AfterSelect);
            this.trvDictionary.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trvDictionary_MouseUp);
            // 
            // imgLTrv
            // 
            this.imgLTrv.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLTrv.ImageStream")));
            this.imgLTrv.TransparentColor = System.Drawing.Color.Red;
            this.imgLTrv.Images.SetKeyName(0, "");
            this.imgLTrv.Images.SetKeyName(1, "");
            this.imgLTrv.Images.SetKeyName(2, "");
            this.imgLTrv.Images.SetKeyName(3, "");
            this.imgLTrv.Images.SetKeyName(4, "");
            this.imgLTrv.Images.SetKeyName(5, "");
            this.imgLTrv.Images.SetKeyName(6, "");
            // 
            // rtxtSearchMsg
            // 
            this.rtxtSearchMsg.BackColor = System.Drawing.Color.LemonChiffon;
            this.rtxtSearchMsg.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.rtxtSearchMsg, "rtxtSearchMsg");
            this.rtxtSearchMsg.Name = "rtxtSearchMsg";
            this.helpProvider1.SetShowHelp(this.rtxtSearchMsg, ((bool)(resources.GetObject("rtxtSearchMsg.ShowHelp"))));
            // 
            // lblSearchMessage
            // 
            this.lblSearchMessage.BackColor = System.Drawing.Color.LemonChiffon;
            resources.ApplyResources(this.lblSearchMessage, "lblSearchMessage");
            this.lblSearchMessage.Name = "lblSearchMessage";
            this.helpProvider1.SetShowHelp(this.lblSearchMessage, ((bool)(resources.GetObject("lblSearchMessage.ShowHelp"))));
            // 
            // splHor
            // 
            this.splHor.BackColor = System.Drawing.SystemColors.GrayText;
            this.splHor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splHor, "splHor");
            this.splHor.Name = "splHor";
            this.helpProvider1.SetShowHelp(this.splHor, ((bool)(resources.GetObject("splHor.ShowHelp"))));
            this.splHor.TabStop = false;
            // 
            // pnlFindContainer
            // 
            this.pnlFindContainer.BackColor = System.Drawing.Color.White;
            this.pnlFindContainer.Controls.Add(this.grpFindEntry);
            resources.ApplyResources(this.pnlFindContainer, "pnlFindContainer");
            this.pnlFindContainer.Name = "pnlFindContainer";
            this.helpProvider1.SetShowHelp(this.pnlFindContainer, ((bool)(resources.GetObject("pnlFindContainer.ShowHelp"))));
            // 
            // grpFindEntry
            // 
            this.grpFindEntry.Controls.Add(this.btnFLegend);
            this.grpFindEntry.Controls.Add(this.btnFRandR);
            this.grpFindEntry.Controls.Add(this.btnSearchTermHelp);
            this.grpFindEntry.Controls.Add(this.cmbTermType);
            this.grpFindEntry.Controls.Add(this.lblFTermType);
            this.grpFindEntry.Controls.Add(this.btnFTerm);
            this.grpFindEntry.Controls.Add(this.txtFTerm);
            this.grpFindEntry.Controls.Add(this.cmbFPOS);
            this.grpFindEntry.Controls.Add(this.cmbFSLang);
            this.grpFindEntry.Controls.Add(this.cmbFDictType);
            this.grpFindEntry.Controls.Add(this.lblFTerm);
            this.grpFindEntry.Controls.Add(this.lblFPOS);
            this.grpFindEntry.Controls.Add(this.lblSLang);
            this.grpFindEntry.Controls.Add(this.lblDictType);
            resources.ApplyResources(this.grpFindEntry, "grpFindEntry");
            this.grpFindEntry.Name = "grpFindEntry";
            this.helpProvider1.SetShowHelp(this.grpFindEntry, ((bool)(resources.GetObject("grpFindEntry.ShowHelp"))));
            this.grpFindEntry.TabStop = false;
            // 
            // btnFLegend
            // 
            this.btnFLegend.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnFLegend, "btnFLegend");
            this.btnFLegend.Name = "btnFLegend";
            this.helpProvider1.SetShowHelp(this.btnFLegend, ((bool)(resources.GetObject("btnFLegend.ShowHelp"))));
            this.btnFLegend.UseVisualStyleBackColor = false;
            this.btnFLegend.Click += new System.EventHandler(this.btnFLegend_Click);
            // 
            // btnFRandR
            // 
            this.btnFRandR.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnFRandR, "btnFRandR");
            this.btnFRandR.Name = "btnFRandR";
            this.helpProvider1.SetShowHelp(this.btnFRandR, ((bool)(resources.GetObject("btnFRandR.ShowHelp"))));
            this.btnFRandR.UseVisualStyleBackColor = false;
            this.btnFRandR.Click += new System.EventHandler(this.btnFRandR_Click);
            // 
            // btnSearchTermHelp
            // 
            this.btnSearchTermHelp.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnSearchTermHelp, "btnSearchTermHelp");
            this.btnSearchTermHelp.Name = "btnSearchTermHelp";
            this.helpProvider1.SetShowHelp(this.btnSearchTermHelp, ((bool)(resources.GetObject("btnSearchTermHelp.ShowHelp"))));
            this.btnSearchTermHelp.UseVisualStyleBackColor = false;
            this.btnSearchTermHelp.Click += new System.EventHandler(this.btnSearchTermHelp_Click);
            // 
            // cmbTermType
            // 
            this.cmbTermType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbTermType, "cmbTermType");
            this.cmbTermType.Name = "cmbTermType";
            this.helpProvider1.SetShowHelp(this.cmbTermType, ((bool)(resources.GetObject("cmbTermType.ShowHelp"))));
            this.cmbTermType.SelectedIndexChanged += new System.EventHandler(this.cmbTermType_SelectedIndexChanged);
            // 
            // lblFTermType
            // 
            resources.ApplyResources(this.lblFTermType, "lblFTermType");
            this.lblFTermType.Name = "lblFTermType";
            this.helpProvider1.SetShowHelp(this.lblFTermType, ((bool)(resources.GetObject("lblFTermType.ShowHelp"))));
            // 
            // btnFTerm
            // 
            this.btnFTerm.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnFTerm, "btnFTerm");
            this.btnFTerm.Name = "btnFTerm";
            this.helpProvider1.SetShowHelp(this.btnFTerm, ((bool)(resources.GetObject("btnFTerm.ShowHelp"))));
            this.btnFTerm.UseVisualStyleBackColor = false;
            this.btnFTerm.Click += new System.EventHandler(this.btnFTerm_Click);
            // 
            // txtFTerm
            // 
            resources.ApplyResources(this.txtFTerm, "txtFTerm");
            this.txtFTerm.Name = "txtFTerm";
            this.helpProvider1.SetShowHelp(this.txtFTerm, ((bool)(resources.GetObject("txtFTerm.ShowHelp"))));
            // 
            // cmbFPOS
            // 
            this.cmbFPOS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbFPOS, "cmbFPOS");
            this.cmbFPOS.Name = "cmbFPOS";
            this.helpProvider1.SetShowHelp(this.cmbFPOS, ((bool)(resources.GetObject("cmbFPOS.ShowHelp"))));
            // 
            // cmbFSLang
            // 
            this.cmbFSLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbFSLang, "cmbFSLang");
            this.cmbFSLang.Name = "cmbFSLang";
            this.helpProvider1.SetShowHelp(this.cmbFSLang, ((bool)(resources.GetObject("cmbFSLang.ShowHelp"))));
            this.cmbFSLang.SelectedIndexChanged += new System.EventHandler(this.cmbFSLang_SelectedIndexChanged);
            // 
            // cmbFDictType
            // 
            this.cmbFDictType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbFDictType, "cmbFDictType");
            this.cmbFDictType.Name = "cmbFDictType";
            this.helpProvider1.SetShowHelp(this.cmbFDictType, ((bool)(resources.GetObject("cmbFDictType.ShowHelp"))));
            // 
            // lblFTerm
            // 
            resources.ApplyResources(this.lblFTerm, "lblFTerm");
            this.lblFTerm.Name = "lblFTerm";
            this.helpProvider1.SetShowHelp(this.lblFTerm, ((bool)(resources.GetObject("lblFTerm.ShowHelp"))));
            // 
            // lblFPOS
            // 
            resources.ApplyResources(this.lblFPOS, "lblFPOS");
            this.lblFPOS.Name = "lblFPOS";
            this.helpProvider1.SetShowHelp(this.lblFPOS, ((bool)(resources.GetObject("lblFPOS.ShowHelp"))));
            // 
            // lblSLang
            // 
            resources.ApplyResources(this.lblSLang, "lblSLang");
            this.lblSLang.Name = "lblSLang";
            this.helpProvider1.SetShowHelp(this.lblSLang, ((bool)(resources.GetObject("lblSLang.ShowHelp"))));
            // 
            // lblDictType
            // 
            resources.ApplyResources(this.lblDictType, "lblDictType");
            this.lblDictType.Name = "lblDictType";
            this.helpProvider1.SetShowHelp(this.lblDictType, ((bool)(resources.GetObject("lblDictType.ShowHelp"))));
            // 
            // ctmDictEntries
            // 
            this.ctmDictEntries.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuCreateDictEntry});
            // 
            // mnuCreateDictEntry
            // 
            this.mnuCreateDictEntry.Index = 0;
            resources.ApplyResources(this.mnuCreateDictEntry, "mnuCreateDictEntry");
            this.mnuCreateDictEntry.Click += new System.EventHandler(this.mnuCreateDictEntry_Click);
            // 
            // splVertical
            // 
            this.splVertical.BackColor = System.Drawing.SystemColors.GrayText;
            this.splVertical.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splVertical, "splVertical");
            this.splVertical.Name = "splVertical";
            this.helpProvider1.SetShowHelp(this.splVertical, ((bool)(resources.GetObject("splVertical.ShowHelp"))));
            this.splVertical.TabStop = false;
            // 
            // pnlRightContainer
            // 
            resources.ApplyResources(this.pnlRightContainer, "pnlRightContainer");
            this.pnlRightContainer.BackColor = System.Drawing.Color.White;
            this.pnlRightContainer.Controls.Add(this.pnlDNT);
            this.pnlRightContainer.Controls.Add(this.pnlDataWelcome);
            this.pnlRightContainer.Controls.Add(this.pnlDataSTerm);
            this.pnlRightContainer.Controls.Add(this.pnlDataTranslations);
            this.pnlRightContainer.Name = "pnlRightContainer";
            this.helpProvider1.SetShowHelp(this.pnlRightContainer, ((bool)(resources.GetObject("pnlRightContainer.ShowHelp"))));
            // 
            // pnlDNT
            // 
            this.pnlDNT.BackColor = System.Drawing.Color.White;
            this.pnlDNT.Controls.Add(this.btnDNTLangHelp);
            this.pnlDNT.Controls.Add(this.lblDNTLangBar);
            this.pnlDNT.Controls.Add(this.pnlDNTLangBar);
            this.pnlDNT.Controls.Add(this.cmbDNTSL);
            this.pnlDNT.Controls.Add(this.lblDNTSL);
            this.pnlDNT.Controls.Add(this.lblHDNTID);
            this.pnlDNT.Controls.Add(this.btnDNTUpdate);
            this.pnlDNT.Controls.Add(this.txtDNTEntry);
            this.pnlDNT.Controls.Add(this.lblDNTEntry);
            this.pnlDNT.Controls.Add(this.lblDNTHeader);
            resources.ApplyResources(this.pnlDNT, "pnlDNT");
            this.pnlDNT.Name = "pnlDNT";
            this.helpProvider1.SetShowHelp(this.pnlDNT, ((bool)(resources.GetObject("pnlDNT.ShowHelp"))));
            // 
            // btnDNTLangHelp
            // 
            this.btnDNTLangHelp.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnDNTLangHelp, "btnDNTLangHelp");
            this.btnDNTLangHelp.Name = "btnDNTLangHelp";
            this.helpProvider1.SetShowHelp(this.btnDNTLangHelp, ((bool)(resources.GetObject("btnDNTLangHelp.ShowHelp"))));
            this.btnDNTLangHelp.UseVisualStyleBackColor = false;
            this.btnDNTLangHelp.Click += new System.EventHandler(this.btnDNTLangHelp_Click);
            // 
            // lblDNTLangBar
            // 
            resources.ApplyResources(this.lblDNTLangBar, "lblDNTLangBar");
            this.lblDNTLangBar.Name = "lblDNTLangBar";
            this.helpProvider1.SetShowHelp(this.lblDNTLangBar, ((bool)(resources.GetObject("lblDNTLangBar.ShowHelp"))));
            // 
            // pnlDNTLangBar
            // 
            resources.ApplyResources(this.pnlDNTLangBar, "pnlDNTLangBar");
            this.pnlDNTLangBar.Controls.Add(this.ctlDNTTransLangBar);
            this.pnlDNTLangBar.Name = "pnlDNTLangBar";
            this.helpProvider1.SetShowHelp(this.pnlDNTLangBar, ((bool)(resources.GetObject("pnlDNTLangBar.ShowHelp"))));
            // 
            // cmbDNTSL
            // 
            this.cmbDNTSL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbDNTSL, "cmbDNTSL");
            this.cmbDNTSL.Name = "cmbDNTSL";
            this.helpProvider1.SetShowHelp(this.cmbDNTSL, ((bool)(resources.GetObject("cmbDNTSL.ShowHelp"))));
            // 
            // lblDNTSL
            // 
            resources.ApplyResources(this.lblDNTSL, "lblDNTSL");
            this.lblDNTSL.Name = "lblDNTSL";
            this.helpProvider1.SetShowHelp(this.lblDNTSL, ((bool)(resources.GetObject("lblDNTSL.ShowHelp"))));
            // 
            // lblHDNTID
            // 
            resources.ApplyResources(this.lblHDNTID, "lblHDNTID");
            this.lblHDNTID.Name = "lblHDNTID";
            this.helpProvider1.SetShowHelp(this.lblHDNTID, ((bool)(resources.GetObject("lblHDNTID.ShowHelp"))));
            // 
            // btnDNTUpdate
            // 
            this.btnDNTUpdate.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnDNTUpdate, "btnDNTUpdate");
            this.btnDNTUpdate.Name = "btnDNTUpdate";
            this.helpProvider1.SetShowHelp(this.btnDNTUpdate, ((bool)(resources.GetObject("btnDNTUpdate.ShowHelp"))));
            this.btnDNTUpdate.UseVisualStyleBackColor = false;
            this.btnDNTUpdate.Click += new System.EventHandler(this.btnDNTUpdate_Click);
            // 
            // txtDNTEntry
            // 
            this.txtDNTEntry.AllowDrop = true;
            resources.ApplyResources(this.txtDNTEntry, "txtDNTEntry");
            this.txtDNTEntry.Name = "txtDNTEntry";
            this.helpProvider1.SetShowHelp(this.txtDNTEntry, ((bool)(resources.GetObject("txtDNTEntry.ShowHelp"))));
            this.txtDNTEntry.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtDNTEntry_DragDrop);
            this.txtDNTEntry.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtDNTEntry_DragEnter);
            // 
            // lblDNTEntry
            // 
            resources.ApplyResources(this.lblDNTEntry, "lblDNTEntry");
            this.lblDNTEntry.Name = "lblDNTEntry";
            this.helpProvider1.SetShowHelp(this.lblDNTEntry, ((bool)(resources.GetObject("lblDNTEntry.ShowHelp"))));
            // 
            // lblDNTHeader
            // 
            resources.ApplyResources(this.lblDNTHeader, "lblDNTHeader");
            this.lblDNTHeader.Name = "lblDNTHeader";
            this.helpProvider1.SetShowHelp(this.lblDNTHeader, ((bool)(resources.GetObject("lblDNTHeader.ShowHelp"))));
            // 
            // pnlDataWelcome
            // 
            resources.ApplyResources(this.pnlDataWelcome, "pnlDataWelcome");
            this.pnlDataWelcome.BackColor = System.Drawing.Color.Beige;
            this.pnlDataWelcome.Controls.Add(this.lblWCDesc);
            this.pnlDataWelcome.Controls.Add(this.lblWCCaption);
            this.pnlDataWelcome.Controls.Add(this.lblWDraftsDesc);
            this.pnlDataWelcome.Controls.Add(this.lblWDrafts);
            this.pnlDataWelcome.Controls.Add(this.lblWProfileDesc);
            this.pnlDataWelcome.Controls.Add(this.lblWProfileCaption);
            this.pnlDataWelcome.Controls.Add(this.lblWDNTDesc);
            this.pnlDataWelcome.Controls.Add(this.lblWDNTCaption);
            this.pnlDataWelcome.Controls.Add(this.lblWDEDesc);
            this.pnlDataWelcome.Controls.Add(this.lblWDECaption);
            this.pnlDataWelcome.Controls.Add(this.lblWIntro);
            this.pnlDataWelcome.Controls.Add(this.lblWelcome1);
            this.pnlDataWelcome.Name = "pnlDataWelcome";
            this.helpProvider1.SetShowHelp(this.pnlDataWelcome, ((bool)(resources.GetObject("pnlDataWelcome.ShowHelp"))));
            // 
            // lblWCDesc
            // 
            resources.ApplyResources(this.lblWCDesc, "lblWCDesc");
            this.lblWCDesc.Name = "lblWCDesc";
            this.helpProvider1.SetShowHelp(this.lblWCDesc, ((bool)(resources.GetObject("lblWCDesc.ShowHelp"))));
            // 
            // lblWCCaption
            // 
            resources.ApplyResources(this.lblWCCaption, "lblWCCaption");
            this.lblWCCaption.Name = "lblWCCaption";
            this.helpProvider1.SetShowHelp(this.lblWCCaption, ((bool)(resources.GetObject("lblWCCaption.ShowHelp"))));
            // 
            // lblWDraftsDesc
            // 
            resources.ApplyResources(this.lblWDraftsDesc, "lblWDraftsDesc");
            this.lblWDraftsDesc.Name = "lblWDraftsDesc";
            this.helpProvider1.SetShowHelp(this.lblWDraftsDesc, ((bool)(resources.GetObject("lblWDraftsDesc.ShowHelp"))));
            // 
            // lblWDrafts
            // 
            resources.ApplyResources(this.lblWDrafts, "lblWDrafts");
            this.lblWDrafts.Name = "lblWDrafts";
            this.helpProvider1.SetShowHelp(this.lblWDrafts, ((bool)(resources.GetObject("lblWDrafts.ShowHelp"))));
            // 
            // lblWProfileDesc
            // 
            resources.ApplyResources(this.lblWProfileDesc, "lblWProfileDesc");
            this.lblWProfileDesc.Name = "lblWProfileDesc";
            this.helpProvider1.SetShowHelp(this.lblWProfileDesc, ((bool)(resources.GetObject("lblWProfileDesc.ShowHelp"))));
            // 
            // lblWProfileCaption
            // 
            resources.ApplyResources(this.lblWProfileCaption, "lblWProfileCaption");
            this.lblWProfileCaption.Name = "lblWProfileCaption";
            this.helpProvider1.SetShowHelp(this.lblWProfileCaption, ((bool)(resources.GetObject("lblWProfileCaption.ShowHelp"))));
            // 
            // lblWDNTDesc
            // 
            resources.ApplyResources(this.lblWDNTDesc, "lblWDNTDesc");
            this.lblWDNTDesc.Name = "lblWDNTDesc";
            this.helpProvider1.SetShowHelp(this.lblWDNTDesc, ((bool)(resources.GetObject("lblWDNTDesc.ShowHelp"))));
            // 
            // lblWDNTCaption
            // 
            resources.ApplyResources(this.lblWDNTCaption, "lblWDNTCaption");
            this.lblWDNTCaption.Name = "lblWDNTCaption";
            this.helpProvider1.SetShowHelp(this.lblWDNTCaption, ((bool)(resources.GetObject("lblWDNTCaption.ShowHelp"))));
            // 
            // lblWDEDesc
            // 
            resources.ApplyResources(this.lblWDEDesc, "lblWDEDesc");
            this.lblWDEDesc.Name = "lblWDEDesc";
            this.helpProvider1.SetShowHelp(this.lblWDEDesc, ((bool)(resources.GetObject("lblWDEDesc.ShowHelp"))));
            // 
            // lblWDECaption
            // 
            resources.ApplyResources(this.lblWDECaption, "lblWDECaption");
            this.lblWDECaption.Name = "lblWDECaption";
            this.helpProvider1.SetShowHelp(this.lblWDECaption, ((bool)(resources.GetObject("lblWDECaption.ShowHelp"))));
            // 
            // lblWIntro
            // 
            resources.ApplyResources(this.lblWIntro, "lblWIntro");
            this.lblWIntro.Name = "lblWIntro";
            this.helpProvider1.SetShowHelp(this.lblWIntro, ((bool)(resources.GetObject("lblWIntro.ShowHelp"))));
            // 
            // lblWelcome1
            // 
            resources.ApplyResources(this.lblWelcome1, "lblWelcome1");
            this.lblWelcome1.ForeColor = System.Drawing.Color.Crimson;
            this.lblWelcome1.Name = "lblWelcome1";
            this.helpProvider1.SetShowHelp(this.lblWelcome1, ((bool)(resources.GetObject("lblWelcome1.ShowHelp"))));
            // 
            // pnlDataSTerm
            // 
            resources.ApplyResources(this.pnlDataSTerm, "pnlDataSTerm");
            this.pnlDataSTerm.BackColor = System.Drawing.Color.White;
            this.pnlDataSTerm.Controls.Add(this.btnSTLBHelp);
            this.pnlDataSTerm.Controls.Add(this.lblSTLBCaption);
            this.pnlDataSTerm.Controls.Add(this.pnlSTLangBar);
            this.pnlDataSTerm.Controls.Add(this.grbSTTranslations);
            this.pnlDataSTerm.Controls.Add(this.txtSTLDef);
            this.pnlDataSTerm.Controls.Add(this.txtSTSDef);
            this.pnlDataSTerm.Controls.Add(this.lblSTLDef);
            this.pnlDataSTerm.Controls.Add(this.lblSTSDef);
            this.pnlDataSTerm.Controls.Add(this.lblHSTID);
            this.pnlDataSTerm.Controls.Add(this.btnSTUpdate);
            this.pnlDataSTerm.Controls.Add(this.cmbSTGender);
            this.pnlDataSTerm.Controls.Add(this.label1);
            this.pnlDataSTerm.Controls.Add(this.cmbSTSLanguage);
            this.pnlDataSTerm.Controls.Add(this.lblSTSLanguage);
            this.pnlDataSTerm.Controls.Add(this.cmbSTSPOS);
            this.pnlDataSTerm.Controls.Add(this.lblSTPOS);
            this.pnlDataSTerm.Controls.Add(this.txtSTerm);
            this.pnlDataSTerm.Controls.Add(this.lblSTTerm);
            this.pnlDataSTerm.Controls.Add(this.lblSTermHeader);
            this.pnlDataSTerm.Name = "pnlDataSTerm";
            this.helpProvider1.SetShowHelp(this.pnlDataSTerm, ((bool)(resources.GetObject("pnlDataSTerm.ShowHelp"))));
            // 
            // btnSTLBHelp
            // 
            this.btnSTLBHelp.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnSTLBHelp, "btnSTLBHelp");
            this.btnSTLBHelp.Name = "btnSTLBHelp";
            this.helpProvider1.SetShowHelp(this.btnSTLBHelp, ((bool)(resources.GetObject("btnSTLBHelp.ShowHelp"))));
            this.btnSTLBHelp.UseVisualStyleBackColor = false;
            this.btnSTLBHelp.Click += new System.EventHandler(this.btnSTLBHelp_Click);
            // 
            // lblSTLBCaption
            // 
            resources.ApplyResources(this.lblSTLBCaption, "lblSTLBCaption");
            this.lblSTLBCaption.Name = "lblSTLBCaption";
            this.helpProvider1.SetShowHelp(this.lblSTLBCaption, ((bool)(resources.GetObject("lblSTLBCaption.ShowHelp"))));
            // 
            // pnlSTLangBar
            // 
            resources.ApplyResources(this.pnlSTLangBar, "pnlSTLangBar");
            this.pnlSTLangBar.Controls.Add(this.ctlSTTransLangBar);
            this.pnlSTLangBar.Name = "pnlSTLangBar";
            this.helpProvider1.SetShowHelp(this.pnlSTLangBar, ((bool)(resources.GetObject("pnlSTLangBar.ShowHelp"))));
            // 
            // grbSTTranslations
            // 
            this.grbSTTranslations.Controls.Add(this.btnSTDeleteTranslation);
            this.grbSTTranslations.Controls.Add(this.btnSTVETranslation);
            this.grbSTTranslations.Controls.Add(this.btnSTAddTranslation);
            this.grbSTTranslations.Controls.Add(this.lsvSTTranslations);
            resources.ApplyResources(this.grbSTTranslations, "grbSTTranslations");
            this.grbSTTranslations.Name = "grbSTTranslations";
            this.helpProvider1.SetShowHelp(this.grbSTTranslations, ((bool)(resources.GetObject("grbSTTranslations.ShowHelp"))));
            this.grbSTTranslations.TabStop = false;
            // 
            // btnSTDeleteTranslation
            // 
            this.btnSTDeleteTranslation.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnSTDeleteTranslation, "btnSTDeleteTranslation");
            this.btnSTDeleteTranslation.Name = "btnSTDeleteTranslation";
            this.helpProvider1.SetShowHelp(this.btnSTDeleteTranslation, ((bool)(resources.GetObject("btnSTDeleteTranslation.ShowHelp"))));
            this.btnSTDeleteTranslation.UseVisualStyleBackColor = false;
            this.btnSTDeleteTranslation.Click += new System.EventHandler(this.btnSTDeleteTranslation_Click);
            // 
            // btnSTVETranslation
            // 
            this.btnSTVETranslation.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnSTVETranslation, "btnSTVETranslation");
            this.btnSTVETranslation.Name = "btnSTVETranslation";
            this.helpProvider1.SetShowHelp(this.btnSTVETranslation, ((bool)(resources.GetObject("btnSTVETranslation.ShowHelp"))));
            this.btnSTVETranslation.UseVisualStyleBackColor = false;
            this.btnSTVETranslation.Click += new System.EventHandler(this.btnSTVETranslation_Click);
            // 
            // btnSTAddTranslation
            // 
            this.btnSTAddTranslation.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnSTAddTranslation, "btnSTAddTranslation");
            this.btnSTAddTranslation.Name = "btnSTAddTranslation";
            this.helpProvider1.SetShowHelp(this.btnSTAddTranslation, ((bool)(resources.GetObject("btnSTAddTranslation.ShowHelp"))));
            this.btnSTAddTranslation.UseVisualStyleBackColor = false;
            this.btnSTAddTranslation.Click += new System.EventHandler(this.btnSTAddTranslation_Click);
            // 
            // lsvSTTranslations
            // 
            this.lsvSTTranslations.AutoArrange = false;
            this.lsvSTTranslations.BackColor = System.Drawing.Color.SeaShell;
            this.lsvSTTranslations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.lsvSTColLanguage,
            this.lsvSTColBaseForm,
            this.lsvSTColSDef});
            resources.ApplyResources(this.lsvSTTranslations, "lsvSTTranslations");
            this.lsvSTTranslations.ForeColor = System.Drawing.Color.DarkBlue;
            this.lsvSTTranslations.FullRowSelect = true;
            this.lsvSTTranslations.HideSelection = false;
            this.lsvSTTranslations.MultiSelect = false;
            this.lsvSTTranslations.Name = "lsvSTTranslations";
            this.helpProvider1.SetShowHelp(this.lsvSTTranslations, ((bool)(resources.GetObject("lsvSTTranslations.ShowHelp"))));
            this.lsvSTTranslations.UseCompatibleStateImageBehavior = false;
            this.lsvSTTranslations.View = System.Windows.Forms.View.Details;
            this.lsvSTTranslations.DoubleClick += new System.EventHandler(this.lsvSTTranslations_DoubleClick);
            // 
            // lsvSTColLanguage
            // 
            resources.ApplyResources(this.lsvSTColLanguage, "lsvSTColLanguage");
            // 
            // lsvSTColBaseForm
            // 
            resources.ApplyResources(this.lsvSTColBaseForm, "lsvSTColBaseForm");
            // 
            // lsvSTColSDef
            // 
            resources.ApplyResources(this.lsvSTColSDef, "lsvSTColSDef");
            // 
            // txtSTLDef
            // 
            this.txtSTLDef.AllowDrop = true;
            resources.ApplyResources(this.txtSTLDef, "txtSTLDef");
            this.txtSTLDef.Name = "txtSTLDef";
            this.helpProvider1.SetShowHelp(this.txtSTLDef, ((bool)(resources.GetObject("txtSTLDef.ShowHelp"))));
            this.txtSTLDef.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtSTLDef_DragDrop);
            this.txtSTLDef.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtSTLDef_DragEnter);
            // 
            // txtSTSDef
            // 
            this.txtSTSDef.AllowDrop = true;
            resources.ApplyResources(this.txtSTSDef, "txtSTSDef");
            this.txtSTSDef.Name = "txtSTSDef";
            this.helpProvider1.SetShowHelp(this.txtSTSDef, ((bool)(resources.GetObject("txtSTSDef.ShowHelp"))));
            this.txtSTSDef.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtSTSDef_DragDrop);
            this.txtSTSDef.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtSTSDef_DragEnter);
            // 
            // lblSTLDef
            // 
            resources.ApplyResources(this.lblSTLDef, "lblSTLDef");
            this.lblSTLDef.Name = "lblSTLDef";
            this.helpProvider1.SetShowHelp(this.lblSTLDef, ((bool)(resources.GetObject("lblSTLDef.ShowHelp"))));
            // 
            // lblSTSDef
            // 
            resources.ApplyResources(this.lblSTSDef, "lblSTSDef");
            this.lblSTSDef.Name = "lblSTSDef";
            this.helpProvider1.SetShowHelp(this.lblSTSDef, ((bool)(resources.GetObject("lblSTSDef.ShowHelp"))));
            // 
            // lblHSTID
            // 
            resources.ApplyResources(this.lblHSTID, "lblHSTID");
            this.lblHSTID.Name = "lblHSTID";
            this.helpProvider1.SetShowHelp(this.lblHSTID, ((bool)(resources.GetObject("lblHSTID.ShowHelp"))));
            // 
            // btnSTUpdate
            // 
            this.btnSTUpdate.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnSTUpdate, "btnSTUpdate");
            this.btnSTUpdate.Name = "btnSTUpdate";
            this.helpProvider1.SetShowHelp(this.btnSTUpdate, ((bool)(resources.GetObject("btnSTUpdate.ShowHelp"))));
            this.btnSTUpdate.UseVisualStyleBackColor = false;
            this.btnSTUpdate.Click += new System.EventHandler(this.btnSTUpdate_Click);
            // 
            // cmbSTGender
            // 
            this.cmbSTGender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbSTGender, "cmbSTGender");
            this.cmbSTGender.Name = "cmbSTGender";
            this.helpProvider1.SetShowHelp(this.cmbSTGender, ((bool)(resources.GetObject("cmbSTGender.ShowHelp"))));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.helpProvider1.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // cmbSTSLanguage
            // 
            this.cmbSTSLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbSTSLanguage, "cmbSTSLanguage");
            this.cmbSTSLanguage.Name = "cmbSTSLanguage";
            this.helpProvider1.SetShowHelp(this.cmbSTSLanguage, ((bool)(resources.GetObject("cmbSTSLanguage.ShowHelp"))));
            // 
            // lblSTSLanguage
            // 
            resources.ApplyResources(this.lblSTSLanguage, "lblSTSLanguage");
            this.lblSTSLanguage.Name = "lblSTSLanguage";
            this.helpProvider1.SetShowHelp(this.lblSTSLanguage, ((bool)(resources.GetObject("lblSTSLanguage.ShowHelp"))));
            // 
            // cmbSTSPOS
            // 
            this.cmbSTSPOS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbSTSPOS, "cmbSTSPOS");
            this.cmbSTSPOS.Name = "cmbSTSPOS";
            this.helpProvider1.SetShowHelp(this.cmbSTSPOS, ((bool)(resources.GetObject("cmbSTSPOS.ShowHelp"))));
            // 
            // lblSTPOS
            // 
            resources.ApplyResources(this.lblSTPOS, "lblSTPOS");
            this.lblSTPOS.Name = "lblSTPOS";
            this.helpProvider1.SetShowHelp(this.lblSTPOS, ((bool)(resources.GetObject("lblSTPOS.ShowHelp"))));
            // 
            // txtSTerm
            // 
            this.txtSTerm.AllowDrop = true;
            resources.ApplyResources(this.txtSTerm, "txtSTerm");
            this.txtSTerm.Name = "txtSTerm";
            this.helpProvider1.SetShowHelp(this.txtSTerm, ((bool)(resources.GetObject("txtSTerm.ShowHelp"))));
            this.txtSTerm.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtSTerm_DragDrop);
            this.txtSTerm.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtSTerm_DragEnter);
            // 
            // lblSTTerm
            // 
            resources.ApplyResources(this.lblSTTerm, "lblSTTerm");
            this.lblSTTerm.Name = "lblSTTerm";
            this.helpProvider1.SetShowHelp(this.lblSTTerm, ((bool)(resources.GetObject("lblSTTerm.ShowHelp"))));
            // 
            // lblSTermHeader
            // 
            resources.ApplyResources(this.lblSTermHeader, "lblSTermHeader");
            this.lblSTermHeader.Name = "lblSTermHeader";
            this.helpProvider1.SetShowHelp(this.lblSTermHeader, ((bool)(resources.GetObject("lblSTermHeader.ShowHelp"))));
            // 
            // pnlDataTranslations
            // 
            resources.ApplyResources(this.pnlDataTranslations, "pnlDataTranslations");
            this.pnlDataTranslations.Controls.Add(this.btnTLB);
            this.pnlDataTranslations.Controls.Add(this.lblTLBCaption);
            this.pnlDataTranslations.Controls.Add(this.pnlTLB);
            this.pnlDataTranslations.Controls.Add(this.lblHTID);
            this.pnlDataTranslations.Controls.Add(this.btnTUpdate);
            this.pnlDataTranslations.Controls.Add(this.txtTLDef);
            this.pnlDataTranslations.Controls.Add(this.txtTSDef);
            this.pnlDataTranslations.Controls.Add(this.cmbTGender);
            this.pnlDataTranslations.Controls.Add(this.txtTBF);
            this.pnlDataTranslations.Controls.Add(this.cmbTPOS);
            this.pnlDataTranslations.Controls.Add(this.cmbTLanguage);
            this.pnlDataTranslations.Controls.Add(this.lblTLDef);
            this.pnlDataTranslations.Controls.Add(this.lblTSDef);
            this.pnlDataTranslations.Controls.Add(this.lblTGender);
            this.pnlDataTranslations.Controls.Add(this.lblTBF);
            this.pnlDataTranslations.Controls.Add(this.lblTPOS);
            this.pnlDataTranslations.Controls.Add(this.lblTLanguage);
            this.pnlDataTranslations.Controls.Add(this.lblTHeader);
            this.pnlDataTranslations.Name = "pnlDataTranslations";
            this.helpProvider1.SetShowHelp(this.pnlDataTranslations, ((bool)(resources.GetObject("pnlDataTranslations.ShowHelp"))));
            // 
            // btnTLB
            // 
            this.btnTLB.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnTLB, "btnTLB");
            this.btnTLB.Name = "btnTLB";
            this.helpProvider1.SetShowHelp(this.btnTLB, ((bool)(resources.GetObject("btnTLB.ShowHelp"))));
            this.btnTLB.UseVisualStyleBackColor = false;
            this.btnTLB.Click += new System.EventHandler(this.btnTLB_Click);
            // 
            // lblTLBCaption
            // 
            resources.ApplyResources(this.lblTLBCaption, "lblTLBCaption");
            this.lblTLBCaption.Name = "lblTLBCaption";
            this.helpProvider1.SetShowHelp(this.lblTLBCaption, ((bool)(resources.GetObject("lblTLBCaption.ShowHelp"))));
            // 
            // pnlTLB
            // 
            resources.ApplyResources(this.pnlTLB, "pnlTLB");
            this.pnlTLB.Controls.Add(this.ctlTTransLangBar);
            this.pnlTLB.Name = "pnlTLB";
            this.helpProvider1.SetShowHelp(this.pnlTLB, ((bool)(resources.GetObject("pnlTLB.ShowHelp"))));
            // 
            // lblHTID
            // 
            resources.ApplyResources(this.lblHTID, "lblHTID");
            this.lblHTID.Name = "lblHTID";
            this.helpProvider1.SetShowHelp(this.lblHTID, ((bool)(resources.GetObject("lblHTID.ShowHelp"))));
            // 
            // btnTUpdate
            // 
            this.btnTUpdate.BackColor = System.Drawing.Color.PeachPuff;
            resources.ApplyResources(this.btnTUpdate, "btnTUpdate");
            this.btnTUpdate.Name = "btnTUpdate";
            this.helpProvider1.SetShowHelp(this.btnTUpdate, ((bool)(resources.GetObject("btnTUpdate.ShowHelp"))));
            this.btnTUpdate.UseVisualStyleBackColor = false;
            this.btnTUpdate.Click += new System.EventHandler(this.btnTUpdate_Click);
            // 
            // txtTLDef
            // 
            this.txtTLDef.AllowDrop = true;
            resources.ApplyResources(this.txtTLDef, "txtTLDef");
            this.txtTLDef.Name = "txtTLDef";
            this.helpProvider1.SetShowHelp(this.txtTLDef, ((bool)(resources.GetObject("txtTLDef.ShowHelp"))));
            this.txtTLDef.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtTLDef_DragDrop);
            this.txtTLDef.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtTLDef_DragEnter);
            // 
            // txtTSDef
            // 
            this.txtTSDef.AllowDrop = true;
            resources.ApplyResources(this.txtTSDef, "txtTSDef");
            this.txtTSDef.Name = "txtTSDef";
            this.helpProvider1.SetShowHelp(this.txtTSDef, ((bool)(resources.GetObject("txtTSDef.ShowHelp"))));
            this.txtTSDef.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtTSDef_DragDrop);
            this.txtTSDef.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtTSDef_DragEnter);
            // 
            // cmbTGender
            // 
            this.cmbTGender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbTGender, "cmbTGender");
            this.cmbTGender.Name = "cmbTGender";
            this.helpProvider1.SetShowHelp(this.cmbTGender, ((bool)(resources.GetObject("cmbTGender.ShowHelp"))));
            // 
            // txtTBF
            // 
            this.txtTBF.AllowDrop = true;
            resources.ApplyResources(this.txtTBF, "txtTBF");
            this.txtTBF.Name = "txtTBF";
            this.helpProvider1.SetShowHelp(this.txtTBF, ((bool)(resources.GetObject("txtTBF.ShowHelp"))));
            this.txtTBF.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtTBF_DragDrop);
            this.txtTBF.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtTBF_DragEnter);
            // 
            // cmbTPOS
            // 
            this.cmbTPOS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbTPOS, "cmbTPOS");
            this.cmbTPOS.Name = "cmbTPOS";
            this.helpProvider1.SetShowHelp(this.cmbTPOS, ((bool)(resources.GetObject("cmbTPOS.ShowHelp"))));
            // 
            // cmbTLanguage
            // 
            this.cmbTLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbTLanguage, "cmbTLanguage");
            this.cmbTLanguage.Name = "cmbTLanguage";
            this.helpProvider1.SetShowHelp(this.cmbTLanguage, ((bool)(resources.GetObject("cmbTLanguage.ShowHelp"))));
            // 
            // lblTLDef
            // 
            resources.ApplyResources(this.lblTLDef, "lblTLDef");
            this.lblTLDef.Name = "lblTLDef";
            this.helpProvider1.SetShowHelp(this.lblTLDef, ((bool)(resources.GetObject("lblTLDef.ShowHelp"))));
            this.lblTLDef.Click += new System.EventHandler(this.lblTLDef_Click);
            // 
            // lblTSDef
            // 
            resources.ApplyResources(this.lblTSDef, "lblTSDef");
            this.lblTSDef.Name = "lblTSDef";
            this.helpProvider1.SetShowHelp(this.lblTSDef, ((bool)(resources.GetObject("lblTSDef.ShowHelp"))));
            // 
            // lblTGender
            // 
            resources.ApplyResources(this.lblTGender, "lblTGender");
            this.lblTGender.Name = "lblTGender";
            this.helpProvider1.SetShowHelp(this.lblTGender, ((bool)(resources.GetObject("lblTGender.ShowHelp"))));
            // 
            // lblTBF
            // 
            resources.ApplyResources(this.lblTBF, "lblTBF");
            this.lblTBF.Name = "lblTBF";
            this.helpProvider1.SetShowHelp(this.lblTBF, ((bool)(resources.GetObject("lblTBF.ShowHelp"))));
            // 
            // lblTPOS
            // 
            resources.ApplyResources(this.lblTPOS, "lblTPOS");
            this.lblTPOS.Name = "lblTPOS";
            this.helpProvider1.SetShowHelp(this.lblTPOS, ((bool)(resources.GetObject("lblTPOS.ShowHelp"))));
            // 
            // lblTLanguage
            // 
            resources.ApplyResources(this.lblTLanguage, "lblTLanguage");
            this.lblTLanguage.Name = "lblTLanguage";
            this.helpProvider1.SetShowHelp(this.lblTLanguage, ((bool)(resources.GetObject("lblTLanguage.ShowHelp"))));
            // 
            // lblTHeader
            // 
            resources.ApplyResources(this.lblTHeader, "lblTHeader");
            this.lblTHeader.Name = "lblTHeader";
            this.helpProvider1.SetShowHelp(this.lblTHeader, ((bool)(resources.GetObject("lblTHeader.ShowHelp"))));
            // 
            // ctmDNTEntries
            // 
            this.ctmDNTEntries.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuCreateDNT});
            // 
            // mnuCreateDNT
            // 
            this.mnuCreateDNT.Index = 0;
            resources.ApplyResources(this.mnuCreateDNT, "mnuCreateDNT");
            this.mnuCreateDNT.Click += new System.EventHandler(this.mnuCreateDNT_Click);
            // 
            // ctmDNTTerm
            // 
            this.ctmDNTTerm.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuDeleteDNTTerm,
            this.mnuDNTToDE});
            // 
            // mnuDeleteDNTTerm
            // 
            this.mnuDeleteDNTTerm.Index = 0;
            resources.ApplyResources(this.mnuDeleteDNTTerm, "mnuDeleteDNTTerm");
            this.mnuDeleteDNTTerm.Click += new System.EventHandler(this.mnuDeleteDNTTerm_Click);
            // 
            // mnuDNTToDE
            // 
            this.mnuDNTToDE.Index = 1;
            resources.ApplyResources(this.mnuDNTToDE, "mnuDNTToDE");
            this.mnuDNTToDE.Click += new System.EventHandler(this.mnuDNTToDE_Click);
            // 
            // ctmDictTerm
            // 
            this.ctmDictTerm.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuDeleteDictTerm,
            this.mnuMoveToDNTEntries,
            this.mnuAddTranslation});
            // 
            // mnuDeleteDictTerm
            // 
            this.mnuDeleteDictTerm.Index = 0;
            resources.ApplyResources(this.mnuDeleteDictTerm, "mnuDeleteDictTerm");
            this.mnuDeleteDictTerm.Click += new System.EventHandler(this.mnuDeleteDictTerm_Click);
            // 
            // mnuMoveToDNTEntries
            // 
            this.mnuMoveToDNTEntries.Index = 1;
            resources.ApplyResources(this.mnuMoveToDNTEntries, "mnuMoveToDNTEntries");
            this.mnuMoveToDNTEntries.Click += new System.EventHandler(this.mnuMoveToDNTEntries_Click);
            // 
            // mnuAddTranslation
            // 
            this.mnuAddTranslation.Index = 2;
            resources.ApplyResources(this.mnuAddTranslation, "mnuAddTranslation");
            this.mnuAddTranslation.Click += new System.EventHandler(this.mnuAddTranslation_Click);
            // 
            // ctmTTerm
            // 
            this.ctmTTerm.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuDeleteTranslation});
            // 
            // mnuDeleteTranslation
            // 
            this.mnuDeleteTranslation.Index = 0;
            resources.ApplyResources(this.mnuDeleteTranslation, "mnuDeleteTranslation");
            this.mnuDeleteTranslation.Click += new System.EventHandler(this.mnuDeleteTranslation_Click);
            // 
            // ctlSTTransLangBar
            // 
            this.ctlSTTransLangBar.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.ctlSTTransLangBar, "ctlSTTransLangBar");
            this.ctlSTTransLangBar.Name = "ctlSTTransLangBar";
            this.helpProvider1.SetShowHelp(this.ctlSTTransLangBar, ((bool)(resources.GetObject("ctlSTTransLangBar.ShowHelp"))));
            this.ctlSTTransLangBar.SourceLanguage = null;
            // 
            // ctlTTransLangBar
            // 
            resources.ApplyResources(this.ctlTTransLangBar, "ctlTTransLangBar");
            this.ctlTTransLangBar.BackColor = System.Drawing.Color.White;
            this.ctlTTransLangBar.Name = "ctlTTransLangBar";
            this.helpProvider1.SetShowHelp(this.ctlTTransLangBar, ((bool)(resources.GetObject("ctlTTransLangBar.ShowHelp"))));
            this.ctlTTransLangBar.SourceLanguage = null;
            // 
            // ctlDNTTransLangBar
            // 
            resources.ApplyResources(this.ctlDNTTransLangBar, "ctlDNTTransLangBar");
            this.ctlDNTTransLangBar.BackColor = System.Drawing.Color.White;
            this.ctlDNTTransLangBar.Name = "ctlDNTTransLangBar";
            this.helpProvider1.SetShowHelp(this.ctlDNTTransLangBar, ((bool)(resources.GetObject("ctlDNTTransLangBar.ShowHelp"))));
            this.ctlDNTTransLangBar.SourceLanguage = null;
            // 
            // frmDictionary
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlRightContainer);
            this.Controls.Add(this.splVertical);
            this.Controls.Add(this.pnlLeftContainer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MinimizeBox = false;
            this.Name = "frmDictionary";
            this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ShowInTaskbar = false;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.frmDictionary_Activated);
            this.Load += new System.EventHandler(this.frmDictionary_Load);
            this.pnlLeftContainer.ResumeLayout(false);
            this.pnlFindContainer.ResumeLayout(false);
            this.grpFindEntry.ResumeLayout(false);
            this.grpFindEntry.PerformLayout();
            this.pnlRightContainer.ResumeLayout(false);
            this.pnlDNT.ResumeLayout(false);
            this.pnlDNT.PerformLayout();
            this.pnlDNTLangBar.ResumeLayout(false);
            this.pnlDataWelcome.ResumeLayout(false);
            this.pnlDataSTerm.ResumeLayout(false);
            this.pnlDataSTerm.PerformLayout();
            this.pnlSTLangBar.ResumeLayout(false);
            this.grbSTTranslations.ResumeLayout(false);
            this.pnlDataTranslations.ResumeLayout(false);
            this.pnlDataTranslations.PerformLayout();
            this.pnlTLB.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Rewrites the E_POS column of the first table in place, replacing each POS code (NOUN,
        /// PNOUN, VERB, ADJ, ADV, ACRONYM, CTERM, FE) with its localised caption from frmDM.
        /// strDispPOS is kept across rows. As a result, a code outside the switch receives the
        /// caption of the previous row, or an empty string on the first row.
        /// </summary>
        public void UpdateLocalisedPOS(ref DataSet dsDict)
        {
            int intCount;
            string strPOS = "";
            string strDispPOS = "";

            for (intCount = 0; intCount < dsDict.Tables[0].Rows.Count; intCount++)
            {
                strPOS = dsDict.Tables[0].Rows[intCount]["E_POS"].ToString();
                switch (strPOS)
                {
                    case "NOUN":
                        strDispPOS = frmDM.GetResourceString("TDMMessage112");
                        break;
                    case "PNOUN":
                        strDispPOS = frmDM.GetResourceString("TDMMessage113");
                        break;
                    case "VERB":
                        strDispPOS = frmDM.GetResourceString("TDMMessage114");
                        break;
                    case "ADJ":
                        strDispPOS = frmDM.GetResourceString("TDMMessage115");
                        break;
                    case "ADV":
                        strDispPOS = frmDM.GetResourceString("TDMMessage116");
                        break;
                    case "ACRONYM":
                        strDispPOS = frmDM.GetResourceString("TDMMessage117");
                        break;
                    case "CTERM":
                        strDispPOS = frmDM.GetResourceString("TDMMessage118");
                        break;
                    case "FE":
                        strDispPOS = frmDM.GetResourceString("TDMMessage119");
                        break;
                }

                dsDict.Tables[0].Rows[intCount]["E_POS"] = strDispPOS;
                // AcceptChanges marks the row unchanged again, so the caption rewrite does not
                // show up as a pending modification in the DataSet.
                dsDict.Tables[0].Rows[intCount].AcceptChanges();
            }
        }

        /// <summary>
        /// Binds objCombo to the source languages that CTDMClientCommon reports. Each language is
        /// shown under its localised name, with the LCID string as the value, and then strSelvalue
        /// is selected. The code 0x0004 bypasses GetLocalisedLanguage and takes a fixed resource
        /// caption. The same special case appears wherever this form turns LCIDs into names.
        /// </summary>
        private void LoadSourceLangauges(ref ComboBox objCombo, string strSelvalue)
        {
            int intCount;
            // Language names are localised into the user's interface language, not the language
            // being listed.
            CTransLanguagePair objTransLangPair = new CTransLanguagePair(objTransUser.LocalisationLanguageId);
            // Get the source languages supported by the application based
            // on the currently registered target language.
           string[] objaSL = CTDMClientCommon.GetSourceLanguages();
            ArrayList arLanguages = new ArrayList();
            // Load the returned source languages into the SL
            // combobox.
            for (intCount = 0; intCount < objaSL.Length; intCount++)
            {
                if (objaSL[intCount] == "0x0004")
                {
                    arLanguages.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage198"), objaSL[intCount]));
                }
                else
                {
                    arLanguages.Add(new CTransComboItem(objTransLangPair.GetLocalisedLanguage(objaSL[intCount]), objaSL[intCount]));
                }

            }

            // The DataSource is cleared before Items.Clear because a data-bound ComboBox does not
            // allow its Items collection to be changed. Rebinding then raises
            // SelectedIndexChanged, which is why the handlers on these combos check blnDataLoaded.
            objCombo.DataSource = null;
            objCombo.Items.Clear();
            objCombo.DataSource = arLanguages;
            objCombo.DisplayMember = "DisplayData";
            objCombo.ValueMember = "ValueData";
            // The selection is set only after DisplayMember and ValueMember, because SelectedValue
            // is matched against the ValueData property of the bound items.
            objCombo.SelectedValue = strSelvalue;
        }

        /// <summary>
        /// Term type "1" selects dictionary entries and "2" selects DNT entries throughout the
        /// form. LoadPOS, LoadTreeData, DisplaySearchCriteria and RefreshTreeData all branch on
        /// these two strings. "1" is preselected.
        /// </summary>
        private void LoadTermTypes()
        {
            ArrayList arTermType = new ArrayList();

            arTermType.Add(new CTransComboItem(_TransLocalization.GetResourceString("TDMMessage80"), "1"));
            arTermType.Add(new CTransComboItem(_TransLocalization.GetResourceString("TDMMessage132"), "2"));

            cmbTermType.DataSource = null;
            cmbTermType.Items.Clear();
            cmbTermType.DataSource = arTermType;
            cmbTermType.DisplayMember = "DisplayData";
            cmbTermType.ValueMember = "ValueData";
            cmbTermType.SelectedValue = "1";
        }

        /// <summary>
        /// Only one dictionary type, value "1", is offered, and the combo is disabled, so every
        /// search in this form runs with dictionary type "1".
        /// </summary>
        private void LoadDictionaryTypes()
        {
            ArrayList arTermType = new ArrayList();

            arTermType.Add(new CTransComboItem(_TransLocalization.GetResourceString("TDMMessage154"), "1"));

            cmbFDictType.DataSource = null;
            cmbFDictType.Items.Clear();
            cmbFDictType.DataSource = arTermType;
            cmbFDictType.DisplayMember = "DisplayData";
            cmbFDictType.ValueMember = "ValueData";
            cmbFDictType.SelectedValue = "1";
            cmbFDictType.Enabled = false;
        }

        /// <summary>
        /// Fills a gender combo from the configured gender list for a language and POS pair, then
        /// selects strSelValue. The list is a '|'-separated string of the letters U, M, F and N.
        /// For example, "M|F" yields two items with values M and F, and letters outside the four
        /// are skipped. An empty configuration clears and disables the combo. SelectedValue is then
        /// null, so btnSTUpdate_Click and btnTUpdate_Click send an empty gender.
        /// </summary>
        private void LoadGender(ref ComboBox objCombo, string strSelValue, string strSL, string strPOS)
        {
            int intCount;
            string strGender = null;
            // Get the gender values for the specified source language
            // and POS from the application configuration file.
            strGender = CTDMClientCommon.GetGenderConfigValue(strSL, strPOS);
            if (strGender.Length == 0)
            {
                objCombo.DataSource = null;
                objCombo.Items.Clear();
                objCombo.Enabled = false;
                return;
            }

            string[] strGen = strGender.Split(new Char[] { '|' });
            if (strGen.Length == 0)
            {
                objCombo.DataSource = null;
                objCombo.Items.Clear();
                objCombo.Enabled = false;
                return;
            }
            ArrayList arGen = new ArrayList();
            for (intCount = 0; intCount < strGen.Length; intCount++)
            {
                switch (strGen[intCount].ToString())
                {
                    case "U":
                        arGen.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage108"), "U"));
                        break;
                    case "M":
                        arGen.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage109"), "M"));
                        break;
                    case "F":
                        arGen.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage110"), "F"));
                        break;
                    case "N":
                        arGen.Add(new CTransComboItem(frmDM.GetResourceString("TDMMessage111"), "N"));
                        break;
                }
            }

            objCombo.DataSource = null;
            objCombo.Items.Clear();
            objCombo.DataSource = arGen;
            objCombo.DisplayMember = "DisplayData";
            objCombo.ValueMember = "ValueData";
            objCombo.SelectedValue = strSelValue;
            // Enabled is restored here because an earlier call, for a language or POS without
            // genders, may have disabled the combo.
            objCombo.Enabled = true;
        }

        /// <summary>
        /// Fills a POS combo for one source language. Term type "1" reads the DEPOS configuration
        /// key and "2" the DNTPOS key; each holds a '|'-separated list of POS codes. An ALL item
        /// comes first, then one item per listed code, with a localised caption and the constant
        /// from GetPOSConstant as its value. For example, "NOUN|VERB" yields ALL, NOUN, VERB.
        /// strTermType must be "1" or "2", otherwise strPOS stays null and the Split call throws.
        /// </summary>
        private void LoadPOS(ref ComboBox objCombo, string strSelValue, string strSL, string strTermType)
        {
            int intCount;
            string strPOS = null;

            switch (strTermType)
            {
                case "1":
                    strPOS = CTDMClientCommon.GetConfigKeyValue(strSL, "DEPOS");
                    break;
                case "2":
                    strPOS = CTDMClientCommon.GetConfigKeyValue(strSL, "DNTPOS");
                    break;
            }

            string[] strAPOS = strPOS.Split(new Char[] { '|' });
            if (strAPOS.Length == 0)
            {
                objCombo.DataSource = null;
                objCombo.Items.Clear();
                objCombo.Enabled = false;
                return;
            }
            ArrayList arPOS = new ArrayList();
            arPOS.Add(new CTransComboItem(_TransLocalization.GetResourceString(CTDMClientCommon.GetPOSResourceKey("ALL")), CTDMClientCommon.GetPOSConstant("ALL")));
            for (intCount = 0; intCount < strAPOS.Length; intCount++)
            {
                arPOS.Add(new CTransComboItem(_TransLocalization.GetResourceString(CTDMClientCommon.GetPOSResourceKey(strAPOS[intCount].ToString())), CTDMClientCommon.GetPOSConstant(strAPOS[intCount].ToString())));
            }

            objCombo.DataSource = null;
            objCombo.Items.Clear();
            objCombo.DataSource = arPOS;
            objCombo.DisplayMember = "DisplayData";
            objCombo.ValueMember = "ValueData";
            objCombo.SelectedValue = strSelValue;
        }

        /// <summary>
        /// Hides the four right-hand panels; callers show at most one of them afterwards.
        /// </summary>
        private void HideAllPanels()
        {

            pnlDataWelcome.Visible = false;
            pnlDataSTerm.Visible = false;
            pnlDNT.Visible = false;
            pnlDataTranslations.Visible = false;
        }

        /// <summary>
        /// Docks the welcome panel to fill the right side and shows it alone. It is used at load
        /// and by the public GotoHome.
        /// </summary>
        private void ConfigureWelcomeScreen()
        {
            HideAllPanels();
            pnlDataWelcome.Dock = DockStyle.Fill;
            pnlDataWelcome.Visible = true;
        }

        /// <summary>
        /// Shows the editing panel for a selected tree node and loads its data, with a wait cursor
        /// during the remote calls. The panel's language bar is hidden while data loads and shown
        /// again afterwards. For a term, the data is loaded before the panel becomes visible; for
        /// DNT terms and translations, the panel is shown first. Other node types, such as SDEF,
        /// match no case and leave the panels as they were.
        /// </summary>
        private void ShowPanels(CTDMClientCommon.NodeType objNodeType, string strID, ref TreeNode objSelNode)
        {
            Cursor = Cursors.WaitCursor;

            switch (objNodeType)
            {
                case CTDMClientCommon.NodeType.Term:
                    pnlDataSTerm.Dock = DockStyle.Fill;
                    ctlSTTransLangBar.Visible = false;
                    lblSTermHeader.AutoSize = true;
                    DisplaySTermProperties(strID, ref objSelNode);

                    HideAllPanels();
                    pnlDataSTerm.Visible = true;
                    ctlSTTransLangBar.Visible = true;
                    break;
                case CTDMClientCommon.NodeType.DNTTerm:
                    pnlDNT.Dock = DockStyle.Fill;
                    ctlDNTTransLangBar.Visible = false;
                    HideAllPanels();
                    pnlDNT.Visible = true;
                    DisplayDNTProperties(strID);
                    ctlDNTTransLangBar.Visible = true;
                    break;
                case CTDMClientCommon.NodeType.Translation:
                    pnlDataTranslations.Dock = DockStyle.Fill;
                    ctlTTransLangBar.Visible = false;
                    HideAllPanels();
                    pnlDataTranslations.Visible = true;
                    DisplayTranslationProperties(strID, ref objSelNode);
                    ctlTTransLangBar.Visible = true;
                    break;
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Saves the translation shown in the translation panel after several checks. The base form
        /// must not be blank. It may be at most 320 characters for POS FE and 80 otherwise. The
        /// short definition may be at most 60 characters and the long definition at most 2000, all
        /// counted after Trim. An empty short definition is first filled with the base form. So a
        /// 70-character base form with no short definition passes the 80 limit and then fails the
        /// 60 limit.
        /// </summary>
        private void btnTUpdate_Click(object sender, System.EventArgs e)
        {
            if (txtTBF.Text.Trim() == "")
            {
                MessageBox.Show(frmDM.GetResourceString("TDMMessage177"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtTBF.Focus();
                return;
            }

            if (cmbTPOS.SelectedValue.ToString() == "FE")
            {
                if (txtTBF.Text.Trim().Length > 320)
                {
                    MessageBox.Show(frmDM.GetResourceString("TDMMessage25"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtTBF.Focus();
                    return;
                }
            }

            if (cmbTPOS.SelectedValue.ToString() != "FE")
            {
                if (txtTBF.Text.Trim().Length > 80)
                {
                    MessageBox.Show(frmDM.GetResourceString("TDMMessage26"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtTBF.Focus();
                    return;
                }
            }

            // A gender combo with no genders is unbound and its SelectedValue is null; an empty
            // gender string is sent in that case.
            string m_Gen = "";
            if (cmbTGender.SelectedValue != null)
            {
                m_Gen = cmbTGender.SelectedValue.ToString();
            }
            if (txtTSDef.Text.Trim() == "")
            {
                txtTSDef.Text = txtTBF.Text;
            }

            if (txtTSDef.Text.Trim().Length > 60)
            {
                MessageBox.Show(frmDM.GetResourceString("TDMMessage27"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtTSDef.Focus();
                return;
            }

            if (txtTLDef.Text.Trim().Length > 2000)
            {
                MessageBox.Show(frmDM.GetResourceString("TDMMessage28"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtTLDef.Focus();
                return;
            }

            try
            {
                CDictionaryEntry objDM = new CDictionaryEntry();
                // lblHTID holds the entry id. The part before the first '.' goes to
                // UpdateSourceTerm, while the whole label goes to UpdateTermDefinitions, so "A.B"
                // sends "A" and "A.B". The definitions are updated only if the base form update
                // returned true, and the tree is refreshed only if both calls did.
                if (objDM.UpdateSourceTerm(CUserClientProperties.strEmailAddress, lblHTID.Text.Split(new Char[] { '.' })[0].ToString(), txtTBF.Text, m_Gen))
                {
                    if (objDM.UpdateTermDefinitions(CUserClientProperties.strEmailAddress, lblHTID.Text, txtTSDef.Text, txtTLDef.Text))
                    {
                        // RefreshTreeData appends ";Translation;" and this LCID to the id, which
                        // rebuilds the translation node's Tag so the reloaded node can be found
                        // and selected.
                        RefreshTreeData(lblHTID.Text, CTDMClientCommon.NodeType.Translation, cmbTLanguage.SelectedValue.ToString());
                        MessageBox.Show(frmDM.GetResourceString("TDMMessage178"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
                return;
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message);
                return;
            }

        }

        /// <summary>
        /// Loads a translation into the translation panel. The LCID is the third ';'-field of the
        /// node Tag (id;Translation;LCID). GetEditEntry returns XML whose /Entry/Source children
        /// are read by position: 0 base form, 1 POS, 2 gender, 3 short definition and 4 long
        /// definition. The order of those elements is therefore part of the contract with that
        /// call.
        /// </summary>
        private void DisplayTranslationProperties(string strID, ref TreeNode objSelNode)
        {
            try
            {
                string strLCID = objSelNode.Tag.ToString().Split(new Char[] { ';' })[2];
                CDictionaryEntry objEntry = new CDictionaryEntry();
                string strXML = objEntry.GetEditEntry(CUserClientProperties.strEmailAddress, strLCID, strID, "");

                XmlDocument objXml = new XmlDocument();
                objXml.LoadXml(strXML);
                // LoadPOS has to run before LoadGender, because the gender list is looked up for
                // the POS that ends up selected in cmbTPOS.
                XmlNode objNode = objXml.SelectSingleNode("/Entry/Source");
                // Load the source languages into the source language combo.
                LoadSourceLangauges(ref cmbTLanguage, strLCID);
                // Load the POS's for the selected source language.
                LoadPOS(ref cmbTPOS, objNode.ChildNodes[1].InnerText, strLCID, "1");
                // Load the Gender based on the specified source language and POS.
                LoadGender(ref cmbTGender, objNode.ChildNodes[2].InnerText, strLCID, cmbTPOS.SelectedValue.ToString());
                txtTBF.Text = objNode.ChildNodes[0].InnerText;
                txtTSDef.Text = objNode.ChildNodes[3].InnerText;
                txtTLDef.Text = objNode.ChildNodes[4].InnerText;
                // The id is kept in lblHTID for btnTUpdate_Click, which splits it at '.' and also
                // uses it for the refresh.
                lblHTID.Text = strID;
                // The language bar follows the language selected in the combo, which is the
                // translation's own LCID.
                LoadLanguageBar(cmbTLanguage.SelectedValue.ToString(), ref pnlTLB, ref ctlTTransLangBar, ref lblTLBCaption, ref btnTLB);
            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
                return;
            }
            catch (Exception objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                MessageBox.Show(objEx.Message);
                return;
            }
        }

        /// <summary>
        /// Returns true when the Targets configuration of the source language lists at least one
        /// LCID that is not found in m_TranslationLangLCIDs. For example, Targets "A|B" with
        /// present languages "A" finds B missing and returns true, while present languages "A;B"
        /// return false. An empty Targets value returns false. The match is made with IndexOf on
        /// the joined string, not by comparing each LCID one by one.
        /// </summary>
        private bool AreNewTranslationsAllowed(string strSL)
        {
            bool blnReturn = false;
            string strConfigValue = CTDMClientCommon.GetConfigKeyValue(strSL, "Targets");
            string[] objTargetLanguages = new string[0];
            int intCount;
            // Check if the source language supports at least 
            // one target language.
            if (strConfigValue.Length > 0)
            {
                objTargetLanguages = strConfigValue.Split(new Char[] { '|' });
            }

            for (intCount = 0; intCount < objTargetLanguages.Length; intCount++)
            {
                if (m_TranslationLangLCIDs.IndexOf(objTargetLanguages[intCount].ToString()) < 0)
                {
                    blnReturn = true;
                    break;
                }
            }

            return blnReturn;
        }

        /// <summary>
        /// Builds the message shown when no target language is left. In the resource text,
        /// $$SLANG$$ is replaced by the source language name and $$TLANGS$$ by the configured
        /// targets, one per line, each preceded by a newline and a tab. For example, Targets "X|Y"
        /// gives "\n" + "\n\tX" + "\n\tY" + "\n\n", with X and Y replaced by their localised names.
        /// </summary>
        private string GetTranslationsExceededMessage(string strSL)
        {
            string strRM = frmDM.GetResourceString("TDMMessage173").ToString();
            CTransLanguagePair objTransLangPair = new CTransLanguagePair(objTransUser.LocalisationLanguageId);
            // 0x0004 takes the fixed resource caption, matching LoadSourceLangauges.
            if (strSL == "0x0004")
            {
                strRM = strRM.Replace("$$SLANG$$", frmDM.GetResourceString("TDMMessage198"));
            }
            else
            {
                strRM = strRM.Replace("$$SLANG$$", objTransLangPair.GetLocalisedLanguage(strSL));
            }

            string strConfigValue = CTDMClientCommon.GetConfigKeyValue(strSL, "Targets");
            string[] objTargetLanguages = new string[0];
            int intCount;
            string strLangs;

            if (strConfigValue.Length > 0)
            {
                objTargetLanguages = strConfigValue.Split(new Char[] { '|' });
            }
            strLangs = "";
            for (intCount = 0; intCount < objTargetLanguages.Length; intCount++)
            {
                if (intCount == 0)
                {
                    if (objTargetLanguages[intCount] == "0x0004")
                    {
                        strLangs = "\n\t" + frmDM.GetResourceString("TDMMessage198");
                    }
                    else
                    {
                        strLangs = "\n\t" + objTransLangPair.GetLocalisedLanguage(objTargetLanguages[intCount]);
                    }
                }
                else
                {
                    if (objTargetLanguages[intCount] == "0x0004")
                    {
                        strLangs = strLangs + "\n\t" + frmDM.GetResourceString("TDMMessage198");
                    }
                    else
                    {
                        strLangs = strLangs + "\n\t" + objTransLangPair.GetLocalisedLanguage(objTargetLanguages[intCount]);
                    }
                }
            }
            // The outer newlines set the list apart from the text around $$TLANGS$$, with a blank
            // line after it.
            strLangs = "\n" + strLangs + "\n\n";

            strRM = strRM.Replace("$$TLANGS$$", strLangs);

            return strRM;
        }

        /// <summary>
        /// Opens frmAddTranslation for the term in the term panel, unless every configured target
        /// language already has a translation. m_TranslationLangLCIDs was filled when the term was
        /// displayed. If the dialog reports additions, the tree is reloaded and the term reselected
        /// through a Tag built as id;Term;SL;POS, the same format LoadTreeData gives term nodes.
        /// </summary>
        private void btnSTAddTranslation_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!AreNewTranslationsAllowed(m_strFSL))
                {
                    MessageBox.Show(GetTranslationsExceededMessage(m_strFSL), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                frmAddTranslation objAdd = new frmAddTranslation();
                objAdd.SourceTermLanguage = m_strFSL;
                objAdd.SourceTermPOS = cmbSTSPOS.SelectedValue.ToString();
                objAdd.PresentTranslationLanguages = m_TranslationLangLCIDs;
                objAdd.SourceTermID = lblHSTID.Text.ToString();
                objAdd.ShowDialog();
                if (objAdd.TranslationsAdded)
                {
                    // The rebuilt Tag matches only while cmbSTSPOS still holds the POS the node
                    // was loaded with; otherwise the reload finds no node to select.
                    RefreshTreeData(lblHSTID.Text + CTDMClientCommon.SEMICOLON + CTDMClientCommon.NodeType.Term + CTDMClientCommon.SEMICOLON + m_strFSL + CTDMClientCommon.SEMICOLON + cmbSTSPOS.SelectedValue.ToString(), CTDMClientCommon.NodeType.Term, m_strFSL);
                }
            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message);
            }
        }

        /// <summary>
        /// Opens the view and edit dialog for the translation selected in the list. Each list
        /// item's Tag is targetId;LCID, as set in DisplaySTermProperties. The tree is reloaded only
        /// when the dialog reports an update.
        /// </summary>
        private void btnSTVETranslation_Click(object sender, System.EventArgs e)
        {
            string strTag;
            string strTEID;
            string strTLCID;
            int intTIndex;
            frmViewEditTranslation objFVE;

            try
            {
                if (lsvSTTranslations.SelectedItems.Count == 0)
                {
                    MessageBox.Show(frmDM.GetResourceString("TDMMessage176"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                strTag = lsvSTTranslations.SelectedItems[0].Tag.ToString();
                intTIndex = lsvSTTranslations.SelectedItems[0].Index;
                strTEID = strTag.Split(new Char[] { ';' })[0];
                strTLCID = strTag.Split(new Char[] { ';' })[1];

                objFVE = new frmViewEditTranslation();
                objFVE.TargetLCID = strTLCID;
                objFVE.TargetEntryID = strTEID;
                objFVE.ShowDialog();

                if (objFVE.TargetUpdated)
                {
                    RefreshTreeData(lblHSTID.Text + CTDMClientCommon.SEMICOLON + CTDMClientCommon.NodeType.Term + CTDMClientCommon.SEMICOLON + m_strFSL + CTDMClientCommon.SEMICOLON + cmbSTSPOS.SelectedValue.ToString(), CTDMClientCommon.NodeType.Term, m_strFSL);
                }
            }

            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message);
            }

        }

        /// <summary>
        /// Deletes the selected translation after a Yes confirmation. CheckTargetEntryForDeletion
        /// receives sourceId|targetId. A result of zero shows a message and deletes nothing; any
        /// other count is passed on to DeleteTranslationTerm. The tree is reloaded only if that
        /// call returns true.
        /// </summary>
        private void btnSTDeleteTranslation_Click(object sender, System.EventArgs e)
        {
            string strTag;
            string strTEID;
            string strTLCID;
            int intTCount;
            int intTIndex;
            try
            {
                if (lsvSTTranslations.SelectedItems.Count == 0)
                {
                    MessageBox.Show(frmDM.GetResourceString("TDMMessage174"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                if (MessageBox.Show(frmDM.GetResourceString("TDMMessage193"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
                strTag = lsvSTTranslations.SelectedItems[0].Tag.ToString();
                intTIndex = lsvSTTranslations.SelectedItems[0].Index;
                strTEID = strTag.Split(new Char[] { ';' })[0];
                strTLCID = strTag.Split(new Char[] { ';' })[1];
                CDictionaryEntry objDM = new CDictionaryEntry();
                intTCount = objDM.CheckTargetEntryForDeletion(CUserClientProperties.strEmailAddress, strTLCID, lblHSTID.Text + "|" + strTEID);
                if (intTCount != 0)
                {
                    if (objDM.DeleteTranslationTerm(CUserClientProperties.strEmailAddress, lblHSTID.Text, strTEID, intTCount))
                    {
                        RefreshTreeData(lblHSTID.Text + CTDMClientCommon.SEMICOLON + CTDMClientCommon.NodeType.Term + CTDMClientCommon.SEMICOLON + m_strFSL + CTDMClientCommon.SEMICOLON + cmbSTSPOS.SelectedValue.ToString(), CTDMClientCommon.NodeType.Term, m_strFSL);
                        MessageBox.Show(frmDM.GetResourceString("TDMMessage170"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    MessageBox.Show(frmDM.GetResourceString("TDMMessage55"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message);
            }
        }

        private void btnSTVEDef_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Saves the source term panel. The term must be non-empty; its length is not trimmed here.
        /// An empty short definition takes the term text, and the 60 and 2000 character limits
        /// apply to the definitions. A term that already exists as a DNT entry in the chosen
        /// language is rejected before any update.
        /// </summary>
        private void btnSTUpdate_Click(object sender, System.EventArgs e)
        {
            try
            {
                // lblHSTID is empty before any term has been shown. Split then yields one empty
                // part and the click does nothing.
                string strEntryID = lblHSTID.Text.Split(new Char[] { '.' })[0].ToString();
                if (strEntryID.Length == 0)
                {
                    return;
                }

                if (txtSTerm.Text.Length == 0)
                {
                    MessageBox.Show(frmDM.GetResourceString("TDMMessage168"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtSTerm.Focus();
                    return;
                }
                if (txtSTSDef.Text.Length == 0)
                {
                    txtSTSDef.Text = txtSTerm.Text;
                }

                if (txtSTSDef.Text.Trim().Length > 60)
                {
                    MessageBox.Show(frmDM.GetResourceString("TDMMessage27"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtSTSDef.Focus();
                    return;
                }


                if (txtSTLDef.Text.Trim().Length > 2000)
                {
                    MessageBox.Show(frmDM.GetResourceString("TDMMessage28"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                CDictionaryEntry objDM = new CDictionaryEntry();
                string m_Gen = "";
                if (cmbSTGender.SelectedValue != null)
                {
                    m_Gen = cmbSTGender.SelectedValue.ToString();
                }
                CDictionaryDNT objDNT = new CDictionaryDNT();
                // The DNT check uses the language chosen in the term panel's combo, not m_strFSL.
                if (objDNT.IsDNTExist(CUserClientProperties.strEmailAddress, txtSTerm.Text, cmbSTSLanguage.SelectedValue.ToString()))
                {
                    MessageBox.Show(frmDM.GetResourceString("TDMMessage203"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // As in btnTUpdate_Click, the definitions are saved only after the term update
                // succeeds. The success message appears before the refresh reselects the term.
                if (objDM.UpdateSourceTerm(CUserClientProperties.strEmailAddress, strEntryID, txtSTerm.Text, m_Gen))
                {
                    if (objDM.UpdateTermDefinitions(CUserClientProperties.strEmailAddress, lblHSTID.Text, txtSTSDef.Text, txtSTLDef.Text))
                    {
                        MessageBox.Show(frmDM.GetResourceString("TDMMessage167"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        RefreshTreeData(lblHSTID.Text + CTDMClientCommon.SEMICOLON + CTDMClientCommon.NodeType.Term + CTDMClientCommon.SEMICOLON + m_strFSL + CTDMClientCommon.SEMICOLON + cmbSTSPOS.SelectedValue.ToString(), CTDMClientCommon.NodeType.Term, m_strFSL);
                    }
                }
            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message);
            }

        }

        /// <summary>
        /// Reloads the tree with the last applied search and reselects a node. The search controls
        /// are first set back from the m_strF* fields. Setting cmbFSLang and cmbTermType raises
        /// their change handlers, which rebind cmbFPOS to ALL, so the POS selection is restored
        /// after them. For DNT searches the POS is forced to ALL. For terms, strSelID is used as
        /// the full Tag; for other types, ";type;LCID" is appended.
        /// </summary>
        private void RefreshTreeData(string strSelID, CTDMClientCommon.NodeType strType, string strLCID)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Select the Dict Type selected by the user.
                cmbFDictType.SelectedValue = m_strFDictionaryType;
                // Select the Source Language.
                cmbFSLang.SelectedValue = m_strFSL;
                // Select the Term type or group.
                cmbTermType.SelectedValue = m_strFTermType;
                if (m_strFTermType == "2")
                {
                    m_strFPOS = "ALL";
                }
                // Select the POS.
                if (m_strFTermType == "1")
                {
                    cmbFPOS.SelectedValue = m_strFPOS;
                }
                txtFTerm.Text = m_strFTerm;
                // The tree is rebuilt from the stored fields, not from the controls that were just
                // set.
                LoadTreeData(m_strFDictionaryType, m_strFSL, m_strFTermType, m_strFPOS, m_strFTerm);
                if (strType == CTDMClientCommon.NodeType.Term)
                {
                    // Callers of the Term case pass the complete id;Term;SL;POS Tag.
                    SetTreeNodeFocus(strSelID, strType);
                }
                else
                {
                    // For example, strSelID "0" with type Root and LCID L gives "0;Root;L", which
                    // is the Tag of the dictionary root node. A DNT id 42 gives "42;DNTTerm;L".
                    // The enum value concatenates as its name.
                    SetTreeNodeFocus(strSelID + CTDMClientCommon.SEMICOLON + strType + CTDMClientCommon.SEMICOLON + strLCID, strType);
                }

                Cursor = Cursors.Default;
            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message);
            }

        }

        /// <summary>
        /// Loads a source term and its translations into the term panel. The ids of the node's
        /// children, the first ';'-field of their Tags, are joined with '|' and sent to
        /// GetEditEntry; children 7 and 9 give "7|9". Source fields are read by position, as in
        /// DisplayTranslationProperties. Each /Entry/Targets/Target becomes a list row (language,
        /// base form from child 0, short definition from child 3) tagged id;LCID, and
        /// m_TranslationLangLCIDs is rebuilt from the same LCIDs.
        /// </summary>
        private void DisplaySTermProperties(string strID, ref TreeNode objSelNode)
        {
            try
            {
                string strTIDs = "";
                int intCount;
                string strTID = "";
                // Reset before the loop, so the languages of the previously shown term do not
                // carry over to this one.
                m_TranslationLangLCIDs = "";
                lsvSTTranslations.Items.Clear();
                if (objSelNode.Nodes.Count > 0)
                {
                    for (intCount = 0; intCount < objSelNode.Nodes.Count; intCount++)
                    {
                        strTID = objSelNode.Nodes[intCount].Tag.ToString().Split(new Char[] { ';' })[0];
                        if (intCount == 0)
                        {
                            strTIDs = strTID;
                        }
                        else
                        {
                            strTIDs = strTIDs + "|" + strTID;
                        }
                    }
                }

                CDictionaryEntry objDM = new CDictionaryEntry();
                string strXML = objDM.GetEditEntry(CUserClientProperties.strEmailAddress, objTransUser.LocalisationLanguageId, strID, strTIDs);
                XmlDocument objXml = new XmlDocument();
                objXml.LoadXml(strXML);
                XmlNode objNode = objXml.SelectSingleNode("/Entry/Source");
                CTransLanguagePair objTransLangPair = new CTransLanguagePair(objTransUser.LocalisationLanguageId);

                // The language, POS and gender combos use the last search's source language rather
                // than a value read from the XML.
                txtSTerm.Text = objNode.ChildNodes[0].InnerText;
                // Load the source languages into the source language combo.
                LoadSourceLangauges(ref cmbSTSLanguage, strSearchSourceLanguage);
                // Load the POS's for the selected source language.
                LoadPOS(ref cmbSTSPOS, objNode.ChildNodes[1].InnerText, strSearchSourceLanguage, "1");
                // Load the Gender based on the specified source language.
                LoadGender(ref cmbSTGender, objNode.ChildNodes[2].InnerText, strSearchSourceLanguage, objNode.ChildNodes[1].InnerText);
                txtSTSDef.Text = objNode.ChildNodes[3].InnerText;
                txtSTLDef.Text = objNode.ChildNodes[4].InnerText;
                XmlNodeList objNodeList = objXml.SelectNodes("/Entry/Targets/Target");
                ListViewItem objLVItem = null;
                if (objNodeList.Count > 0)
                {
                    foreach (XmlNode objTNode in objNodeList)
                    {
                        // A target with LCID 0x0004 takes the fixed resource caption, as in
                        // LoadSourceLangauges.
                        if (objTNode.Attributes["LCID"].Value.ToString() == "0x0004")
                        {
                            objLVItem = lsvSTTranslations.Items.Add(frmDM.GetResourceString("TDMMessage198"));
                        }
                        else
                        {
                            objLVItem = lsvSTTranslations.Items.Add(objTransLangPair.GetLocalisedLanguage(objTNode.Attributes["LCID"].Value.ToString()));
                        }

                        objLVItem.Font = new Font("Microsoft Sans Serif", 9, FontStyle.Regular);
                        objLVItem.Tag = objTNode.Attributes["Id"].Value.ToString() + ";" + objTNode.Attributes["LCID"].Value.ToString();
                        objLVItem.SubItems.Add(objTNode.ChildNodes[0].InnerText);
                        objLVItem.SubItems.Add(objTNode.ChildNodes[3].InnerText);
                        // The first LCID starts the string and later ones are joined with ';'.
                        // AreNewTranslationsAllowed searches this joined string.
                        if (m_TranslationLangLCIDs.Length == 0)
                        {
                            m_TranslationLangLCIDs = objTNode.Attributes["LCID"].Value.ToString();
                        }
                        else
                        {
                            m_TranslationLangLCIDs = m_TranslationLangLCIDs + ";" + objTNode.Attributes["LCID"].Value.ToString();
                        }
                    }
                }
                // Stored after loading, so btnSTUpdate_Click and the translation buttons act on
                // this term.
                lblHSTID.Text = strID;
                txtSTerm.Focus();
                // The language bar uses m_strFSL, which holds the same value as
                // strSearchSourceLanguage after a search.
                LoadLanguageBar(m_strFSL, ref pnlSTLangBar, ref ctlSTTransLangBar, ref lblSTLBCaption, ref btnSTLBHelp);
            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message);
            }

        }

        /// <summary>
        /// On a right-click, picks the context menu for the node under the mouse from the NodeType
        /// in its Tag. Roots are told apart by their first field ("0" for the dictionary root, "1"
        /// for the DNT root), then come terms, translation labels, translations and DNT terms. The
        /// node is remembered in objPopUpNode and also selected. All items of the chosen menu are
        /// disabled when the searched language is not the user's configured source language.
        /// </summary>
        private void trvDictionary_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    Point ClickedPoint = new Point(e.X, e.Y);
                    TreeNode objNode = trvDictionary.GetNodeAt(ClickedPoint);
                    if (objNode == null)
                    {
                        return;
                    }

                    // The menu is shown relative to the form, so the click point is converted from
                    // tree coordinates to screen coordinates and then to form client coordinates.
                    Point ScreenPoint = trvDictionary.PointToScreen(ClickedPoint);
                    Point FormLocation = this.PointToClient(ScreenPoint);
                    string strData = objNode.Tag.ToString();
                    string strNType = null;
                    string strType = null;
                    if (strData.Length > 0)
                    {
                        strType = strData.Split(new Char[] { ';' })[0];
                        strNType = strData.Split(new Char[] { ';' })[1];
                    }
                    else
                    {
                        return;
                    }

                    // Enum.Parse throws for a name that is not in NodeType; the catch below shows
                    // its message.
                    CTDMClientCommon.NodeType objNType = (CTDMClientCommon.NodeType)System.Enum.Parse(typeof(CTDMClientCommon.NodeType), strNType);

                    ContextMenu objPopUp = null;
                    objPopUpNode = objNode;
                    switch (objNType)
                    {
                        case CTDMClientCommon.NodeType.Root:
                            if (strType == "0")
                            {
                                objPopUp = ctmDictEntries;
                            }
                            else
                            {
                                objPopUp = ctmDNTEntries;
                            }

                            break;
                        case CTDMClientCommon.NodeType.Term:
                            objPopUp = ctmDictTerm;
                            break;
                        case CTDMClientCommon.NodeType.TransLabel:
                            objPopUp = ctmTranslations;
                            break;
                        case CTDMClientCommon.NodeType.Translation:
                            objPopUp = ctmTTerm;
                            break;
                        case CTDMClientCommon.NodeType.DNTTerm:
                            objPopUp = ctmDNTTerm;
                            break;
                    }

                    if (objPopUp != null)
                    {
                        int intCnt;
                        // m_strFSL is the language of the last search; the menu items are enabled
                        // only when it equals the user's configured source language.
                        if (m_strFSL != CUserClientProperties.strSourceLanguageLCID)
                        {
                            for (intCnt = 0; intCnt < objPopUp.MenuItems.Count; intCnt++)
                            {
                                objPopUp.MenuItems[intCnt].Enabled = false;
                            }
                        }
                        else
                        {
                            for (intCnt = 0; intCnt < objPopUp.MenuItems.Count; intCnt++)
                            {
                                objPopUp.MenuItems[intCnt].Enabled = true;
                            }
                        }
                        // Selecting the node raises AfterSelect, so the matching panel is loaded
                        // before the menu appears.
                        trvDictionary.SelectedNode = objPopUpNode;

                        objPopUp.Show(this, FormLocation);
                    }
                }
            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message);
            }
        }

        private void ClearTreeData()
        {
            trvDictionary.Nodes.Clear();
        }

        /// <summary>
        /// Creates a node with the given text and Tag and attaches it. Root nodes go to the top of
        /// the tree, and other known types go under parentNode. Image indices point into imgLTrv: 0
        /// for root, 4 for term, 6 for translation and 2 for DNT term. Label and SDEF nodes keep
        /// the default image. A node type outside the switch is returned without being attached.
        /// </summary>
        private TreeNode AddTreeNode(TreeNode parentNode, CTDMClientCommon.NodeType nodeType, string strNodeText, string strNodeValue)
        {
            TreeNode objReturn = null;

            objReturn = new TreeNode(strNodeText);
            objReturn.Tag = strNodeValue;

            switch (nodeType)
            {
                case CTDMClientCommon.NodeType.Root:
                    trvDictionary.Nodes.Add(objReturn);
                    objReturn.ImageIndex = 0;
                    objReturn.SelectedImageIndex = 0;
                    break;
                case CTDMClientCommon.NodeType.Term:
                    parentNode.Nodes.Add(objReturn);
                    objReturn.ImageIndex = 4;
                    objReturn.SelectedImageIndex = 4;
                    break;
                case CTDMClientCommon.NodeType.DefsLabel:
                    parentNode.Nodes.Add(objReturn);
                    break;
                case CTDMClientCommon.NodeType.SDEF:
                    parentNode.Nodes.Add(objReturn);
                    break;
                case CTDMClientCommon.NodeType.TransLabel:
                    parentNode.Nodes.Add(objReturn);
                    break;
                case CTDMClientCommon.NodeType.Translation:
                    objReturn.ImageIndex = 6;
                    objReturn.SelectedImageIndex = 6;
                    parentNode.Nodes.Add(objReturn);
                    break;
                case CTDMClientCommon.NodeType.DNTTerm:
                    objReturn.ImageIndex = 2;
                    objReturn.SelectedImageIndex = 2;
                    parentNode.Nodes.Add(objReturn);
                    break;

            }
            return objReturn;
        }

        /// <summary>
        /// Routes a selection to a panel by the NodeType in the node's Tag, passing the Tag's first
        /// field as the id. Roots and translation labels hide all panels, and an empty Tag does
        /// nothing.
        /// </summary>
        private void trvDictionary_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            try
            {
                string strNType = null;
                string strEType = null;
                string strData = e.Node.Tag.ToString();
                TreeNode objSelNode = e.Node;
                if (strData.Length > 0)
                {
                    strEType = strData.Split(new Char[] { ';' })[0];
                    strNType = strData.Split(new Char[] { ';' })[1];
                }
                else
                {
                    return;
                }

                CTDMClientCommon.NodeType objNType = (CTDMClientCommon.NodeType)System.Enum.Parse(typeof(CTDMClientCommon.NodeType), strNType);
                switch (objNType)
                {
                    case CTDMClientCommon.NodeType.Root:
                        HideAllPanels();
                        break;
                    case CTDMClientCommon.NodeType.Term:
                        ShowPanels(CTDMClientCommon.NodeType.Term, strEType, ref objSelNode);
                        break;
                    case CTDMClientCommon.NodeType.SDEF:
                        ShowPanels(CTDMClientCommon.NodeType.SDEF, strEType, ref objSelNode);
                        break;
                    case CTDMClientCommon.NodeType.TransLabel:
                        HideAllPanels();
                        break;
                    case CTDMClientCommon.NodeType.Translation:
                        ShowPanels(CTDMClientCommon.NodeType.Translation, strEType, ref objSelNode);
                        break;
                    case CTDMClientCommon.NodeType.DNTTerm:
                        ShowPanels(CTDMClientCommon.NodeType.DNTTerm, strEType, ref objSelNode);
                        break;
                }

            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message);
            }
        }

        /// <summary>
        /// Selects the first node, in depth-first order, whose whole Tag equals strID, scrolls it
        /// into view and expands it: one level for Root, the whole subtree otherwise. Selecting
        /// raises AfterSelect, which reloads the matching panel. If nothing matches, the selection
        /// is left unchanged.
        /// </summary>
        private void SetTreeNodeFocus(string strID, CTDMClientCommon.NodeType strType)
        {
            // Loop thru the root nodes.
            foreach (TreeNode objNode in this.trvDictionary.Nodes)
            {
                // The whole Tag must match, including its LCID and POS fields.
                if (objNode.Tag.ToString() == strID)
                {
                    objNode.EnsureVisible();
                    if (strType == CTDMClientCommon.NodeType.Root)
                    {
                        objNode.Expand();
                    }
                    else
                    {
                        objNode.ExpandAll();
                    }
                    trvDictionary.SelectedNode = objNode;
                    return;
                }

                if (IterateTreeNodes(objNode, strID, strType))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Recursive helper that returns true as soon as a descendant of objRNode matches, which
        /// ends the search in SetTreeNodeFocus.
        /// </summary>
        private bool IterateTreeNodes(TreeNode objRNode, string strID, CTDMClientCommon.NodeType strType)
        {
            // Loop thru all the child nodes of the Top Level node.
            foreach (TreeNode objNode in objRNode.Nodes)
            {
                if (objNode.Tag.ToString() == strID)
                {
                    objNode.EnsureVisible();
                    if (strType == CTDMClientCommon.NodeType.Root)
                    {
                        objNode.Expand();
                    }
                    else
                    {
                        objNode.ExpandAll();
                    }
                    trvDictionary.SelectedNode = objNode;
                    return true;
                }
                if (IterateTreeNodes(objNode, strID, strType))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the tree for one search. A specific POS is sent with a trailing '|', so "NOUN"
        /// becomes "NOUN|", while ALL is sent unchanged. Dictionary entries come back as XML:
        /// Entries/Entry with E_ID, E_Source and E_POS, and nested Targets/Target with ID, BF and
        /// LCID. DNT entries come back as a DataSet whose first table has DNT_Id and DNT_Entry. The
        /// root is added before the empty check, so an empty result still leaves a root for
        /// ConfigureTreeToggle.
        /// </summary>
        private void LoadTreeData(string strDictType, string strSL, string strTermType, string strPOS, string strTerm)
        {
            try
            {
                CDictionaryEntry objDictEntry = new CDictionaryEntry();
                int rowCount = 0;
                DataSet objDNT = null;
                // Clear the tree data.
                ClearTreeData();
                // TreeNode variables.
                TreeNode rootNode = null;
                string strNValue = "";
                if (strPOS != "ALL")
                {
                    strPOS = strPOS + "|";
                }
                string strT = strTerm;

                string strRes = null;
                int intCntr;
                XmlDocument objXml = null;
                switch (strTermType)
                {
                    case "1":
                        // Get the Dictionary terms.
                        strRes = objDictEntry.GetDictionaryEntriesV2(CUserClientProperties.strEmailAddress, strSL, strPOS, strT, out rowCount);
                        // The dictionary root's Tag is "0;Root;SL", and the DNT root below uses
                        // "1". Callers reselect a root by passing "0" or "1" to RefreshTreeData.
                        rootNode = AddTreeNode(null, CTDMClientCommon.NodeType.Root, _TransLocalization.GetResourceString("TDMMessage136"), "0" + CTDMClientCommon.SEMICOLON + CTDMClientCommon.NodeType.Root + CTDMClientCommon.SEMICOLON + m_strFSL);
                        objXml = new XmlDocument();
                        objXml.LoadXml(strRes);
                        if (objXml.SelectNodes("//Entries/Entry").Count == 0)
                        {
                            // We don't have any records so
                            // display the Term Filter message
                            // and return.
                            DisplaySearchCriteria(cmbTermType.SelectedValue.ToString(), objXml.SelectNodes("//Entries/Entry").Count);
                            return;
                        }

                        break;
                    case "2":
                        // Get the DNT terms.
                        CDictionaryDNT objDNTs = new CDictionaryDNT();
                        objDNT = objDNTs.GetDictionaryDNT(CUserClientProperties.strEmailAddress, strSL, strPOS, 0, 0, strT, out rowCount);
                        rootNode = AddTreeNode(null, CTDMClientCommon.NodeType.Root, _TransLocalization.GetResourceString("TDMMessage140"), "1" + CTDMClientCommon.SEMICOLON + CTDMClientCommon.NodeType.Root + CTDMClientCommon.SEMICOLON + m_strFSL);
                        // We don't have any records so
                        // display the Term Filter message
                        // and return.
                        if (objDNT.Tables.Count == 0)
                        {
                            DisplaySearchCriteria(cmbTermType.SelectedValue.ToString(), 0);
                            return;
                        }
                        // We don't have any records so
                        // display the Term Filter message
                        // and return.
                        else if (objDNT.Tables[0].Rows.Count == 0)
                        {
                            DisplaySearchCriteria(cmbTermType.SelectedValue.ToString(), 0);
                            return;
                        }
                        break;
                }

                TreeNode objRN = null;
                string strTDisp = null;
                switch (strTermType)
                {
                    case "1":
                        foreach (XmlNode objXNode in objXml.SelectNodes("//Entries/Entry"))
                        {
                            strTDisp = PrepareNodeText(objXNode.Attributes["E_Source"].Value.ToString(), CTDMClientCommon.NodeType.Term, m_strFSL);
                            // Term Tags are E_ID;Term;SL;E_POS; mnuAddTranslation_Click reads the
                            // fourth field.
                            objRN = AddTreeNode(rootNode, CTDMClientCommon.NodeType.Term, strTDisp, objXNode.Attributes["E_ID"].Value.ToString() + CTDMClientCommon.SEMICOLON + CTDMClientCommon.NodeType.Term + CTDMClientCommon.SEMICOLON + m_strFSL + CTDMClientCommon.SEMICOLON + objXNode.Attributes["E_POS"].Value.ToString());
                            foreach (XmlNode objX in objXNode.SelectNodes("Targets/Target"))
                            {
                                strTDisp = PrepareNodeText(objX.Attributes["BF"].Value.ToString(), CTDMClientCommon.NodeType.Translation, objX.Attributes["LCID"].Value.ToString());
                                // Translation Tags are ID;Translation;LCID; the third field feeds
                                // GetEditEntry and the list of languages already present.
                                AddTreeNode(objRN, CTDMClientCommon.NodeType.Translation, strTDisp, objX.Attributes["ID"].Value.ToString() + CTDMClientCommon.SEMICOLON + CTDMClientCommon.NodeType.Translation + CTDMClientCommon.SEMICOLON + objX.Attributes["LCID"].Value.ToString());
                            }
                        }
                        DisplaySearchCriteria(cmbTermType.SelectedValue.ToString(), objXml.SelectNodes("//Entries/Entry").Count);
                        break;
                    case "2":
                        for (intCntr = 0; intCntr < objDNT.Tables[0].Rows.Count; intCntr++)
                        {
                            strTDisp = PrepareNodeText(objDNT.Tables[0].Rows[intCntr]["DNT_Entry"].ToString(), CTDMClientCommon.NodeType.DNTTerm, m_strFSL);
                            // DNT Tags are DNT_Id;DNTTerm;SL, which is what btnDNTUpdate_Click
                            // rebuilds to reselect the node.
                            objRN = AddTreeNode(rootNode, CTDMClientCommon.NodeType.DNTTerm, objDNT.Tables[0].Rows[intCntr]["DNT_Entry"].ToString(), objDNT.Tables[0].Rows[intCntr]["DNT_Id"].ToString() + CTDMClientCommon.SEMICOLON + CTDMClientCommon.NodeType.DNTTerm + CTDMClientCommon.SEMICOLON + m_strFSL);
                        }
                        DisplaySearchCriteria(cmbTermType.SelectedValue.ToString(), objDNT.Tables[0].Rows.Count);
                        break;
                }

                // Only the root is expanded here; after a search, btnFTerm_Click and Load then
                // pass through ConfigureTreeToggle.
                rootNode.Expand();
            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                MessageBox.Show(objEx.Message);
            }
        }

        /// <summary>
        /// Shortens text longer than GetMaxNodeLength and adds "...". With a limit of 20, a
        /// 25-character text becomes its first 20 characters plus "...", 23 characters in all.
        /// Translation nodes are then prefixed with the part before the first '|' of the language
        /// resource string, followed by a space.
        /// </summary>
        private string PrepareNodeText(string strText, CTDMClientCommon.NodeType objNodeType, string strLang)
        {

            string strReturn = strText;
            int intMaxLenth = CTDMClientCommon.GetMaxNodeLength();
            if (strReturn.Length > intMaxLenth)
            {
                strReturn = strReturn.Substring(0, intMaxLenth);
                strReturn += "...";
            }
            if (objNodeType == CTDMClientCommon.NodeType.Translation)
            {
                strReturn = frmDM.GetResourceString(CTDMClientCommon.Get3LangResourceKey(strLang)).ToString().Split(new Char[] { '|' })[0].ToString() + " " + strReturn;
            }

            return strReturn;
        }

        /// <summary>
        /// Once loading is done, a new source language rebinds the search POS list with ALL
        /// selected for dictionary entries. For DNT entries, the search panel offers no POS filter,
        /// so the list is emptied and disabled.
        /// </summary>
        private void cmbFSLang_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (blnDataLoaded)
                {

                    switch (cmbTermType.SelectedValue.ToString())
                    {
                        case "1":
                            LoadPOS(ref cmbFPOS, "ALL", cmbFSLang.SelectedValue.ToString(), cmbTermType.SelectedValue.ToString());
                            cmbFPOS.Enabled = true;
                            break;
                        case "2":
                            cmbFPOS.DataSource = null;
                            cmbFPOS.Items.Clear();
                            cmbFPOS.Enabled = false;
                            break;
                    }
                }
            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                MessageBox.Show(objEx.Message);
            }
        }

        /// <summary>
        /// Applies the same rule as cmbFSLang_SelectedIndexChanged, triggered by a change of term
        /// type instead.
        /// </summary>
        private void cmbTermType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (blnDataLoaded)
                {
                    switch (cmbTermType.SelectedValue.ToString())
                    {
                        case "1":
                            LoadPOS(ref cmbFPOS, "ALL", cmbFSLang.SelectedValue.ToString(), cmbTermType.SelectedValue.ToString());
                            cmbFPOS.Enabled = true;
                            break;
                        case "2":
                            cmbFPOS.DataSource = null;
                            cmbFPOS.Items.Clear();
                            cmbFPOS.Enabled = false;
                            break;
                    }
                }
            }
            catch (Exception objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                MessageBox.Show(objEx.Message);
            }
        }

        /// <summary>
        /// Accepts a search filter when '*' appears nowhere, only as the first character, only as
        /// the last, or as both first and last. "abc", "*abc", "abc*" and "*abc*" pass, while "a*c"
        /// and "*a*c" fail. An empty filter passes.
        /// </summary>
        private bool ValidateSearchTerm(string strTermFilter)
        {
            if (strTermFilter.Length == 0)
            {
                return true;
            }

            int intPerIndex = strTermFilter.IndexOf("*");

            // A '*' is accepted only at the beginning
            // and/or at the end of the term filter.
            if (intPerIndex < 0)
            {
                return true;
            }
            if (intPerIndex == 0)
            {
                int lstIndex = strTermFilter.LastIndexOf("*");
                // It can only be the first character.
                if (intPerIndex == lstIndex)
                {
                    return true;
                }

                if (lstIndex == strTermFilter.Length - 1)
                {
                    return true;
                }
                return false;
            }
            else if (intPerIndex == strTermFilter.Length - 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the validation message with each $$NL$$ replaced by a newline and a tab.
        /// </summary>
        private string GetSearchTermValidationMessage()
        {
            string strRM = frmDM.GetResourceString("TDMMessage184");
            strRM = strRM.Replace("$$NL$$", "\n\t");
            return strRM;
        }

        /// <summary>
        /// Runs a search from the panel. It validates the term filter, stores the selections in the
        /// m_strF* fields that RefreshTreeData replays, hides the editing panels and rebuilds the
        /// tree. A null POS, which is the case for the DNT term type because the POS combo is
        /// unbound, is stored as ALL. Setting the toggle Tag to "0" makes ConfigureTreeToggle
        /// collapse the tree to the root's children and select the root.
        /// </summary>
        private void btnFTerm_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!ValidateSearchTerm(txtFTerm.Text))
                {
                    MessageBox.Show(GetSearchTermValidationMessage(), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                strSearchSourceLanguage = cmbFSLang.SelectedValue.ToString();
                m_strFDictionaryType = cmbFDictType.SelectedValue.ToString();
                m_strFSL = cmbFSLang.SelectedValue.ToString();
                m_strFTermType = cmbTermType.SelectedValue.ToString();
                if (cmbFPOS.SelectedValue == null)
                {
                    m_strFPOS = "ALL";
                }
                else
                {
                    m_strFPOS = cmbFPOS.SelectedValue.ToString();
                }

                m_strFTerm = txtFTerm.Text;
                HideAllPanels();
                LoadTreeData(cmbFDictType.SelectedValue.ToString(), cmbFSLang.SelectedValue.ToString(), cmbTermType.SelectedValue.ToString(), m_strFPOS, txtFTerm.Text);
                btnTreeToggle.Tag = "0";
                ConfigureTreeToggle();
            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                MessageBox.Show(objEx.Message);
            }
        }

        /// <summary>
        /// Writes the search summary. It shows a heading chosen by term type, one line each for
        /// dictionary type, source language, term type, POS and term text, taken from the current
        /// control texts, and a count line with intTermCount. The branches for the three listed
        /// localisation ids and the default differ only in how many tabs come before each colon.
        /// Afterwards the heading, each value and the count label are bolded.
        /// </summary>
        private void DisplaySearchCriteria(string strTermType, int intTermCount)
        {
            if (strTermType == "1")
            {
                lblSearchMessage.Text = _TransLocalization.GetResourceString("TDMMessage161");
            }
            else
            {
                lblSearchMessage.Text = _TransLocalization.GetResourceString("TDMMessage162");
            }
            // Cleared first, then filled in a single assignment once the StringBuilder is
            // complete.
            rtxtSearchMsg.Text = "";
            StringBuilder objSB = new StringBuilder();
            switch (objTransUser.LocalisationLanguageId.ToString())
            {
                case "0x040C":
                    objSB.Append(_TransLocalization.GetResourceString("TDMMessage156") + "\n");
                    objSB.Append("\t" + _TransLocalization.GetResourceString("TDMMessage157") + "\t : " + cmbFDictType.Text + "\n");
                    objSB.Append("\t" + _TransLocalization.GetResourceString("TDMMessage158") + "\t\t : " + cmbFSLang.Text + "\n");
                    objSB.Append("\t" + _TransLocalization.GetResourceString("TDMMessage159") + "\t\t : " + cmbTermType.Text + "\n");
                    objSB.Append("\t" + _TransLocalization.GetResourceString("TDMMessage101") + "\t : " + cmbFPOS.Text + "\n");
                    objSB.Append("\t" + _TransLocalization.GetResourceString("TDMMessage160") + "\t\t\t : " + txtFTerm.Text + "\n");
                    objSB.Append(_TransLocalization.GetResourceString("TDMMessage163") + "\t : " + intTermCount + " " + _TransLocalization.GetResourceString("TDMMessage164") + "\n");
                    break;
                case "0x0410":
                    objSB.Append(_TransLocalization.GetResourceString("TDMMessage156") + "\n");
                    objSB.Append("\t" + _TransLocalization.GetResourceString("TDMMessage157") + "\t\t : " + cmbFDictType.Text + "\n");
                    objSB.Append("\t" + _TransLocalization.GetResourceString("TDMMessage158") + "\t\t : " + cmbFSLang.Text + "\n");
                    objSB.Append("\t" + _TransLocalization.GetResourceString("TDMMessage159") + "\t\t : " + cmbTermType.Text + "\n");
                    objSB.Append("\t" + _TransLocalization.GetResourceString("TDMMessage101") + "\t : " + cmbFPOS.Text + "\n");
                    objSB.Append("\t" + _TransLocalization.GetResourceString("TDMMessage160") + "\t\t\t : " + txtFTerm.Text + "\n");
                    objSB.Append(_TransLocalization.GetResourceString("TDMMessage163") + "\t : " + intTermCount + " " + _TransLocalization.GetResourceString("TDMMessage164") + "\n");
                    break;
                case "0x0407":
                    objSB.Append(_TransLocalization.GetResourceString("TDMMessage156") + "\n");
                    objSB.Append("\t" + _TransLocalization.GetResourceString("TDMMessage157") + "\t : " + cmbFDictType.Text + "\n");
                    objSB.Append("\t" + _TransLocalization.GetResourceString("TDMMessage158") + "\t : " + cmbFSLang.Text + "\n");
                    objSB.Append("\t" + _TransLocalization.GetResourceString("TDMMessage159") + "\t\t : " + cmbTermType.Text + "\n");
                    objSB.Append("\t" + _TransLocalization.GetResourceString("TDMMessage101") + "\t\t : " + cmbFPOS.Text + "\n");
                    objSB.Append("\t" + _TransLocalization.GetResourceString("TDMMessage160") + "\t\t : " + txtFTerm.Text + "\n");
                    objSB.Append(_TransLocalization.GetResourceString("TDMMessage163") + "\t : " + intTermCount + " " + _TransLocalization.GetResourceString("TDMMessage164") + "\n");
                    break;
                default:
                    objSB.Append(_TransLocalization.GetResourceString("TDMMessage156") + "\n");
                    objSB.Append("\t" + _TransLocalization.GetResourceString("TDMMessage157") + "\t : " + cmbFDictType.Text + "\n");
                    objSB.Append("\t" + _TransLocalization.GetResourceString("TDMMessage158") + "\t : " + cmbFSLang.Text + "\n");
                    objSB.Append("\t" + _TransLocalization.GetResourceString("TDMMessage159") + "\t : " + cmbTermType.Text + "\n");
                    objSB.Append("\t" + _TransLocalization.GetResourceString("TDMMessage101") + "\t : " + cmbFPOS.Text + "\n");
                    objSB.Append("\t" + _TransLocalization.GetResourceString("TDMMessage160") + "\t\t : " + txtFTerm.Text + "\n");
                    objSB.Append(_TransLocalization.GetResourceString("TDMMessage163") + "\t : " + intTermCount + " " + _TransLocalization.GetResourceString("TDMMessage164") + "\n");
                    break;

            }

            rtxtSearchMsg.Text = objSB.ToString();
            // Find selects the first match in the whole text, so a value that also occurs earlier,
            // for example inside a label, bolds that earlier occurrence instead.
            rtxtSearchMsg.Find(_TransLocalization.GetResourceString("TDMMessage156"));
            rtxtSearchMsg.SelectionFont = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
            rtxtSearchMsg.Find(cmbFDictType.Text);
            rtxtSearchMsg.SelectionFont = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
            rtxtSearchMsg.Find(cmbFSLang.Text);
            rtxtSearchMsg.SelectionFont = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
            rtxtSearchMsg.Find(cmbTermType.Text);
            rtxtSearchMsg.SelectionFont = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
            // An empty POS (DNT entries) or term finds nothing; Mono's RichTextBox.Find throws on an empty string.
            if (cmbFPOS.Text.Length > 0)
            {
                rtxtSearchMsg.Find(cmbFPOS.Text);
                rtxtSearchMsg.SelectionFont = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
            }
            if (txtFTerm.Text.Length > 0)
            {
                rtxtSearchMsg.Find(txtFTerm.Text);
                rtxtSearchMsg.SelectionFont = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
            }
            rtxtSearchMsg.Find(_TransLocalization.GetResourceString("TDMMessage163"));
            rtxtSearchMsg.SelectionFont = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);

        }

        /// <summary>
        /// Prints the entries of the last search (term type, language, POS and term) with CTDMPrint:
        /// report 0 for dictionary entries, 1 for DNT entries. An empty result prints nothing.
        /// </summary>
        public void PrintEntries()
        {
            // intCount receives the count returned through the out parameter and is handed to the
            // print dialog.
            int intCount;
            // The stored term type decides both the data source and the report number, not the
            // current combo selection.
            bool blnDNT = m_strFTermType == CTDMClientCommon.CONST_TERMTYPE_DNT;
            DataSet objEntries = new DataSet();
            if (blnDNT)
            {
                objEntries = new CDictionaryDNT().GetDictionaryDNT(CUserClientProperties.strEmailAddress, m_strFSL, m_strFPOS, 0, 0, m_strFTerm, out intCount);
            }
            else
            {
                // ReadXml infers one table per repeated element, so the Entry elements become the
                // table named "Entry" that is looked up below.
                objEntries.ReadXml(new StringReader(new CDictionaryEntry().GetDictionaryEntriesV2(CUserClientProperties.strEmailAddress, m_strFSL, m_strFPOS, m_strFTerm, out intCount)));
            }
            DataTable objTable = objEntries.Tables[blnDNT ? "DNT" : "Entry"];
            if (objTable != null)
            {
                new CTDMPrint(blnDNT ? 1 : 0, objTable.DefaultView, intCount).ShowDialog(this);
            }
        }

        /// <summary>
        /// Posts the prepared request file to the CompilationURL setting and reads the XML reply.
        /// When the reply has no Error element, it stores the QueueId, records a compile log entry,
        /// disables the parent window's compile menu and starts the status poller. Any exception is
        /// logged and thrown on to GetDictionaryForCompile, which reports it.
        /// </summary>
        private void UploadFile(string pFilePath)
        {
            try
            {
                // Set the compilation web service URL.
                string strCloudScriptURL = System.Configuration.ConfigurationManager.AppSettings["CompilationURL"];
                // Instantiate the .NET WebClient class
                WebClient wc = new WebClient();
                // Get the proxy IP that has been passed to WebClient.
                IWebProxy proxy = wc.Proxy;
                // Check if proxy is NOT null and whether it requires authentication.
                if (proxy != null && !proxy.IsBypassed(new Uri(strCloudScriptURL)))
                {
                    // When the URL is reached through a proxy, the proxy is given the user's
                    // default credentials.
                    proxy.Credentials = CredentialCache.DefaultCredentials;
                    wc.Proxy = proxy;

                }
                wc.UseDefaultCredentials = true;
                // WebClient.UploadFile sends the file as a multipart POST and returns the raw
                // response body.
                byte[] responseArray = wc.UploadFile(strCloudScriptURL, "POST", pFilePath);
                // The response bytes are wrapped in a MemoryStream so XmlDocument.Load can read
                // them and detect their encoding itself.
                Stream objStream = new MemoryStream();
                objStream.Write(responseArray, 0, responseArray.Length);
                objStream.Position = 0;
                XmlDocument objXml = new XmlDocument();
                // With no resolver, the parser does not fetch DTDs or other external resources
                // that the reply refers to.
                objXml.XmlResolver = null;
                objXml.Load(objStream);
                XmlNode objXmlNode = objXml.SelectSingleNode("//TalnoliaRequest/Error");
                if (objXmlNode == null)
                {
                    // lngQueueId must be set before CreateBackGroundThread, because the poller
                    // builds its status URL from it.
                    lngQueueId = Convert.ToInt64(objXml.DocumentElement.Attributes["QueueId"].Value);
                    CDictionaryCompile obj = new CDictionaryCompile();
                    obj.CreateCLog(CUserClientProperties.strEmailAddress, lngQueueId, 1);

                    // The cast requires this form to be an MDI child of frmDM.
                    frmDM objMF = (frmDM)this.MdiParent;
                    objMF.SetMenuForCompilation("1", false);
                    CreateBackGroundThread();
                    MessageBox.Show(frmDM.GetResourceString("TDMMessage86"), "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show(objXmlNode.Attributes["ErrorMessage"].Value, "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }


            }
            catch (Exception objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                throw objEx;
            }

        }

        /// <summary>
        /// Asks the CompilationStatusURL setting for the state of lngQueueId, for example
        /// "...?QueueId=17&amp;Version=1", and returns the Status attribute of the reply header. A
        /// status other than "0" records StatusDescription in the compile log, and "0" records
        /// ErrorText. It runs on the polling thread, and errors are logged and rethrown to
        /// CheckCompilationStatus.
        /// </summary>
        private string GetStatus()
        {
            string strReturn;
            try
            {
                string strURL = System.Configuration.ConfigurationManager.AppSettings["CompilationStatusURL"];
                strURL = strURL + "?QueueId=" + lngQueueId + "&Version=1";
                WebRequest objWReq = WebRequest.Create(strURL);
                // Get the proxy IP that has been passed to the request.
                IWebProxy objWP = objWReq.Proxy;
                // Check if proxy is NOT null and whether it requires authentication.
                if (objWP != null && !objWP.IsBypassed(new Uri(strURL)))
                {
                    objWP.Credentials = CredentialCache.DefaultCredentials;
                    objWReq.Proxy = objWP;
                }
                objWReq.UseDefaultCredentials = true;
                // This blocking call runs on the polling thread, so the form stays responsive
                // while the server answers.
                WebResponse objWRes = objWReq.GetResponse();
                Stream objStream = objWRes.GetResponseStream();
                Encoding objEncode = System.Text.Encoding.GetEncoding("utf-8");
                StreamReader objRead = new StreamReader(objStream, objEncode);
                XmlDocument objXml = new XmlDocument();
                objXml.XmlResolver = null;
                objXml.Load(objRead);
                // Closed at once: an open response keeps its connection, and the next polls would wait for one.
                objWRes.Close();
                string strStatus = objXml.SelectSingleNode("TalnoliaResponse/Header").Attributes["Status"].Value;
                string strErrorText;
                if (strStatus != "0")
                {
                    strErrorText = objXml.SelectSingleNode("TalnoliaResponse/Header").Attributes["StatusDescription"].Value;
                }
                else
                {
                    strErrorText = objXml.SelectSingleNode("TalnoliaResponse/Header").Attributes["ErrorText"].Value;
                }
                // Update the compilation log entry.
                if (CUserClientProperties.strEmailAddress != "")
                {
                    CDictionaryCompile objCompile = new CDictionaryCompile();
                    objCompile.UpdateCLogStatus(CUserClientProperties.strEmailAddress, lngQueueId, strStatus, strErrorText);
                }
                strReturn = strStatus;
            }
            catch (Exception objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                throw objEx;
            }

            return strReturn;
        }

        public void ShowUpload()
        {
            frmUpload objFUpload = new frmUpload();
            objFUpload.ShowDialog(this);
        }


        /// <summary>
        /// Re-enables the compile menu in the MDI parent. Because it touches controls, the poller
        /// reaches it only through BeginInvoke.
        /// </summary>
        private void EnableUI()
        {
            frmDM objMF = (frmDM)this.MdiParent;
            objMF.SetMenuForCompilation("1", true);
        }

        /// <summary>
        /// Body of the polling thread. It calls GetStatus until the result is "0", "5" or "9",
        /// sleeping CSPingInterval milliseconds from the application settings between calls, then
        /// queues EnableUI on the UI thread. On any error it logs, marks the log entry with status
        /// "0" and an error text, and re-enables the menu when a user address is set.
        /// </summary>
        private void CheckCompilationStatus()
        {
            MethodInvoker myMethod = new MethodInvoker(this.EnableUI);
            try
            {
                string strStatus;
                while (true)
                {
                    strStatus = GetStatus();
                    if (strStatus == "0"
                        || strStatus == "5"
                        || strStatus == "9")
                    {
                        break;

                    }
                    // A missing setting converts to 0, and Sleep(0) gives no pause between polls.
                    Thread.Sleep(Convert.ToInt32(ConfigurationManager.AppSettings["CSPingInterval"]));
                }
                // BeginInvoke marshals EnableUI to the form's thread without waiting for it to
                // run.
                BeginInvoke(myMethod);
            }
            catch (Exception objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                if (CUserClientProperties.strEmailAddress != "")
                {
                    CDictionaryCompile objCompile = new CDictionaryCompile();
                    objCompile.UpdateCLogStatus(CUserClientProperties.strEmailAddress, lngQueueId, "0", "Unknown Error. You must recompile the dictionary");
                    BeginInvoke(myMethod);
                }
            }
            finally
            {
                // Shut down the status thread.
                objCompThread.Abort();
                objCompThread.Join();
            }


        }


        /// <summary>
        /// IsBackground lets the process exit while a poll is still running.
        /// </summary>
        private void CreateBackGroundThread()
        {
            objCompThread = new Thread(new ThreadStart(CheckCompilationStatus));
            objCompThread.IsBackground = true;
            objCompThread.Start();

        }

        /// <summary>
        /// Builds and uploads a compile request. It fetches the user's USD and a GUID, encrypts the
        /// USD to Base64, maps the user kind to ProductType 1, 2 or 3, and lists the target
        /// languages with commas, so "A|B" becomes "A,B". The XML is saved under a new GUID file
        /// name in a Compilation folder below the registry folder path, then uploaded. The finally
        /// block deletes the file whether or not the upload worked. CTransClientTDMEx is only
        /// logged, while other errors also show a message.
        /// </summary>
        public void GetDictionaryForCompile()
        {
            string strTempFile = "";
            try
            {
                string strGUID = "";
                CDictionaryCompile objCompile = new CDictionaryCompile();
                // strGUID is filled through the ref parameter and later sent in the header.
                string strUSD = objCompile.GetUserUSD(CUserClientProperties.strEmailAddress, ref strGUID);

                CTransEncryption objCrypt = new CTransEncryption();
                string strEFile = objCrypt.EncryptBase64(strUSD);

                string strPT = "";
                CTransClientUser objUser = new CTransClientUser();
                objUser.EmailAddress = CUserClientProperties.strEmailAddress;
                // A user matching none of the three flags sends an empty ProductType.
                if (objUser.IsLightUser)
                {
                    strPT = "1";
                }
                else if (objUser.IsProUser)
                {
                    strPT = "2";
                }
                else if (objUser.IsCorpUser)
                {
                    strPT = "3";
                }

                string strTLs = "";
                // The targets come from the user's configured source language, not from the last
                // searched one.
                string strTLsTemp = CTDMClientCommon.GetConfigKeyValue(CUserClientProperties.strSourceLanguageLCID, "Targets");

                if (strTLsTemp.Length > 0)
                {
                    strTLsTemp = strTLsTemp.Replace("|", ",");
                }

                strTLs = strTLsTemp;

                // Prepare the XML file for submission.
                XmlDocument objDoc = new XmlDocument();
                // The timestamp is rebuilt from the current culture's text form of the date and
                // time, split at the first space, and reformatted as MM/dd/yyyy HH:mm:ss. It
                // therefore depends on the culture writing the date and the time separated by a
                // space.
                string strFullTime = DateTime.Now.ToString();
                string strDateTime =
                    strFullTime.Substring(0, System.DateTime.Now.Date.ToString().IndexOf(" "));
                string strTime = System.DateTime.Now.ToString().Substring(System.DateTime.Now.Date.ToString().IndexOf(" "), 8);
                strDateTime = strDateTime + " " + strTime;
                strDateTime = Convert.ToDateTime(strDateTime).ToString("MM/dd/yyyy HH:mm:ss");

                StringBuilder sb = new StringBuilder();
                sb.Append("<TalnoliaRequest>");
                sb.Append("<Header EMailAddress='" + System.Security.SecurityElement.Escape(CUserClientProperties.strEmailAddress) + "' ");
                sb.Append("ProductType='" + strPT + "' ");
                sb.Append("RequestType='8' ");
                sb.Append("EncryptVersion='2' ");
                sb.Append("ActivationCode='" + objUser.ActivationCode + "' ");
                sb.Append("MachineID='" + objUser.MachineId + "' ");
                sb.Append("localizationID='" + objUser.LocalisationLanguageId + "' ");
                sb.Append("SourceLanguage='" + CUserClientProperties.strSourceLanguageLCID + "' ");
                sb.Append("TargetLanguage='" + strTLs + "' ");
                sb.Append("GUID='" + strGUID + "' ");
                sb.Append("UserDateTime='" + strDateTime + "' >");
                sb.Append("<Profiles>" + objCompile.GetProfilesForUpload(CUserClientProperties.strEmailAddress) + "</Profiles>");
                sb.Append("</Header>");
                // Set the encrypted USD.
                sb.Append("<File>" + strEFile + "</File>");
                sb.Append("</TalnoliaRequest>");

                // LoadXml parses the assembled text before saving, so malformed markup fails here,
                // before any upload.
                objDoc.LoadXml(sb.ToString());
                string strFolderPath = CTransRegistry.GetFolderPath();
                string strFPath = strFolderPath + "\\Talnolia\\Compilation";
                if (!Directory.Exists(strFPath))
                {
                    Directory.CreateDirectory(strFPath);
                }

                Guid objGuid = Guid.NewGuid();
                strTempFile = strFPath + "\\" + objGuid + ".xml";

                objDoc.Save(strTempFile);
                UploadFile(strTempFile);
            }
            catch (WebException objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                MessageBox.Show(frmDM.GetResourceString("TDMMessage87"), "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (CTransClientTDMEx objSEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objSEx);
            }
            catch (Exception objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                MessageBox.Show(frmDM.GetResourceString("TDMMessage88"), "Talnolia", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                if (File.Exists(strTempFile))
                {
                    File.Delete(strTempFile);
                }
            }
        }

        /// <summary>
        /// Toggles between the expanded and the collapsed tree; btnTreeToggle.Tag holds the action
        /// of the next call. "1" expands the whole first root and sets "0". Any other value
        /// collapses everything, expands the root one level, selects the root, hides the panels and
        /// sets "1". The button text changes with it. At least one root node must exist.
        /// </summary>
        private void ConfigureTreeToggle()
        {
            if (btnTreeToggle.Tag.ToString() == "1")
            {
                trvDictionary.Nodes[0].ExpandAll();
                if (trvDictionary.SelectedNode != null)
                {
                    trvDictionary.SelectedNode.EnsureVisible();
                }
                btnTreeToggle.Text = frmDM.GetResourceString("TDMMessage197");
                btnTreeToggle.Tag = "0";
            }
            else
            {
                // CollapseAll followed by Expand on the first root leaves only the root's direct
                // children visible. Selecting the root raises AfterSelect, which also hides the
                // panels for a root.
                trvDictionary.CollapseAll();
                trvDictionary.Nodes[0].Expand();
                trvDictionary.SelectedNode = trvDictionary.Nodes[0];
                if (trvDictionary.SelectedNode != null)
                {
                    trvDictionary.SelectedNode.EnsureVisible();
                }
                HideAllPanels();
                btnTreeToggle.Text = frmDM.GetResourceString("TDMMessage196");
                btnTreeToggle.Tag = "1";
            }
        }

        /// <summary>
        /// Initialises the three language bars, stores the default search selections in the m_strF*
        /// fields and runs the first search. ConfigureWelcomeScreen is called again at the end
        /// because ConfigureTreeToggle selects the root and hides every panel, the welcome panel
        /// included.
        /// </summary>
        private void frmDictionary_Load(object sender, System.EventArgs e)
        {
            try
            {
                ctlDNTTransLangBar.InitHandler();
                ctlSTTransLangBar.InitHandler();
                ctlTTransLangBar.InitHandler();
                btnTreeToggle.Tag = "0";
                ConfigureWelcomeScreen();
                // All stored search fields are taken from the combos as the constructor left them.
                strSearchSourceLanguage = cmbFSLang.SelectedValue.ToString();
                m_strFDictionaryType = cmbFDictType.SelectedValue.ToString();
                m_strFSL = cmbFSLang.SelectedValue.ToString();
                m_strFTermType = cmbTermType.SelectedValue.ToString();
                if (cmbFPOS.SelectedValue == null)
                {
                    m_strFPOS = "ALL";
                }
                else
                {
                    m_strFPOS = cmbFPOS.SelectedValue.ToString();
                }

                m_strFTerm = txtFTerm.Text;
                LoadTreeData(cmbFDictType.SelectedValue.ToString(), cmbFSLang.SelectedValue.ToString(), cmbTermType.SelectedValue.ToString(), m_strFPOS, txtFTerm.Text);
                ConfigureTreeToggle();
                
                ConfigureWelcomeScreen();
            }
          
            catch (Exception objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                MessageBox.Show(objEx.Message);
            }
        }

        /// <summary>
        /// Deletes the translation node that was right-clicked. Its Tag gives the target id and
        /// LCID. The parent term's Tag gives the source id in its first field and is passed whole
        /// to RefreshTreeData, so the term is reselected. The count check and the delete follow the
        /// same rules as btnSTDeleteTranslation_Click.
        /// </summary>
        private void mnuDeleteTranslation_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (MessageBox.Show(frmDM.GetResourceString("TDMMessage193"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
                string strData;
                // objPopUpNode is the node set by the right-click that opened this menu.
                strData = objPopUpNode.Tag.ToString();
                string strTID = null;
                string strType = null;
                string strLCID = null;
                if (strData.Length > 0)
                {
                    strTID = strData.Split(new Char[] { ';' })[0];
                    strType = strData.Split(new Char[] { ';' })[1];
                    strLCID = strData.Split(new Char[] { ';' })[2];
                }

                string strEID = null;
                string strPEID = null;
                // A translation node's parent is its term node, whose Tag has the form
                // id;Term;SL;POS.
                if (objPopUpNode.Parent != null)
                {
                    strEID = objPopUpNode.Parent.Tag.ToString();
                    strPEID = strEID.Split(new Char[] { ';' })[0].ToString();
                }

                CDictionaryEntry objDM = new CDictionaryEntry();
                // The deletion check key is parentId|targetId, the same form
                // btnSTDeleteTranslation_Click builds from lblHSTID.
                int intTCount = objDM.CheckTargetEntryForDeletion(CUserClientProperties.strEmailAddress, strLCID, strPEID + "|" + strTID);
                if (intTCount != 0)
                {
                    if (objDM.DeleteTranslationTerm(CUserClientProperties.strEmailAddress, strPEID, strTID, intTCount))
                    {
                        RefreshTreeData(strEID, CTDMClientCommon.NodeType.Term, m_strFSL);
                        MessageBox.Show(frmDM.GetResourceString("TDMMessage170"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    MessageBox.Show(frmDM.GetResourceString("TDMMessage55"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                MessageBox.Show(objEx.Message);
            }
        }

        /// <summary>
        /// Adds translations from a term's tree menu. The term's Tag gives its id in field 0 and
        /// its POS in field 3. The present languages are rebuilt from field 2 of its child nodes,
        /// because the term panel's list may belong to another term. After a successful add, the
        /// term's whole Tag is used to reselect it.
        /// </summary>
        private void mnuAddTranslation_Click(object sender, System.EventArgs e)
        {
            try
            {
                string strData = objPopUpNode.Tag.ToString();
                if (strData.Length > 0)
                {
                    string strST = strData.Split(new Char[] { ';' })[2];
                }

                // Index 3 exists only on term Tags (id;Term;SL;POS). This handler is reached only
                // from ctmDictTerm, which MouseUp shows for term nodes.
                string strEPOS = strData.Split(new Char[] { ';' })[3].ToString();
                string strID = strData.Split(new Char[] { ';' })[0].ToString();
                m_TranslationLangLCIDs = "";
                foreach (TreeNode objChildNode in objPopUpNode.Nodes)
                {
                    if (m_TranslationLangLCIDs == "")
                    {
                        this.m_TranslationLangLCIDs = objChildNode.Tag.ToString().Split(new Char[] { ';' })[2].ToString();
                    }
                    else
                    {
                        this.m_TranslationLangLCIDs = m_TranslationLangLCIDs + ";" + objChildNode.Tag.ToString().Split(new Char[] { ';' })[2].ToString();
                    }
                }

                // Checked after the language list has been rebuilt, so the check applies to this
                // term's own translations.
                if (!AreNewTranslationsAllowed(m_strFSL))
                {
                    MessageBox.Show(GetTranslationsExceededMessage(m_strFSL), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                frmAddTranslation objAdd = new frmAddTranslation();
                objAdd.SourceTermLanguage = m_strFSL;
                objAdd.SourceTermPOS = strEPOS;
                objAdd.PresentTranslationLanguages = m_TranslationLangLCIDs;
                objAdd.SourceTermID = strID;
                objAdd.ShowDialog();

                if (objAdd.TranslationsAdded)
                {
                    RefreshTreeData(strData, CTDMClientCommon.NodeType.Term, m_strFSL);
                }
            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                MessageBox.Show(objEx.Message);
            }
        }

        /// <summary>
        /// Moves the right-clicked dictionary term into the DNT entries after confirmation, then
        /// reloads the tree and selects the dictionary root ("0"). The inner catch handles errors
        /// from the move, and the outer one covers the confirmation and the Tag parsing.
        /// </summary>
        private void mnuMoveToDNTEntries_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (MessageBox.Show(frmDM.GetResourceString("TDMMessage10"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    string strData;
                    strData = objPopUpNode.Tag.ToString();
                    string strTID = null;
                    string strType = null;
                    if (strData.Length > 0)
                    {
                        strTID = strData.Split(new Char[] { ';' })[0];
                        strType = strData.Split(new Char[] { ';' })[1];
                    }


                    try
                    {
                        CDictionaryDNT objDNT = new CDictionaryDNT();
                        if (objDNT.MoveTermtoDNT(CUserClientProperties.strEmailAddress, m_strFSL, strTID))
                        {
                            HideAllPanels();
                            RefreshTreeData("0", CTDMClientCommon.NodeType.Root, m_strFSL);
                            MessageBox.Show(frmDM.GetResourceString("TDMMessage11"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    catch (CTransClientTDMEx objEx)
                    {
                        MessageBox.Show(objEx.ErrorMessage);
                    }
                    catch (Exception objEx)
                    {
                        MessageBox.Show(objEx.Message);
                    }

                }
            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                MessageBox.Show(objEx.Message);
            }
        }

        /// <summary>
        /// Deletes the right-clicked dictionary term, identified by its Tag id, after confirmation.
        /// It then reloads the tree and selects the dictionary root.
        /// </summary>
        private void mnuDeleteDictTerm_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (MessageBox.Show(frmDM.GetResourceString("TDMMessage8"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    string strData;
                    strData = objPopUpNode.Tag.ToString();
                    string strTID = null;
                    string strType = null;
                    if (strData.Length > 0)
                    {
                        strTID = strData.Split(new Char[] { ';' })[0];
                        strType = strData.Split(new Char[] { ';' })[1];
                    }

                    CDictionaryEntry objDM = new CDictionaryEntry();
                    if (objDM.DeleteSourceTerm(CUserClientProperties.strEmailAddress, strTID))
                    {
                        HideAllPanels();
                        RefreshTreeData("0", CTDMClientCommon.NodeType.Root, m_strFSL);
                        MessageBox.Show(frmDM.GetResourceString("TDMMessage183"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                MessageBox.Show(objEx.Message);
            }

        }

        /// <summary>
        /// Selecting the node raises AfterSelect, which opens the term panel for it.
        /// </summary>
        private void mnuEditDictTerm_Click(object sender, System.EventArgs e)
        {
            trvDictionary.SelectedNode = objPopUpNode;
        }

        /// <summary>
        /// Opens the term wizard for a new dictionary entry unless the entry count has reached the
        /// plan limit: 50 for light users and 1000 for pro users. Other users are not checked here.
        /// The static short and long definitions are cleared before the wizard opens. After a
        /// successful add, the tree is reloaded with the last search and the root is selected.
        /// </summary>
        private void mnuCreateDictEntry_Click(object sender, System.EventArgs e)
        {
            try
            {
                CDictionaryEntry objET = new CDictionaryEntry();
                int intEntries = objET.GetEntryCount(CUserClientProperties.strEmailAddress);
                CUserClientProperties.strSourceShortDef = "";
                CUserClientProperties.strSourceLongDef = "";
                CTransClientUser objUser = new CTransClientUser();
                objUser.EmailAddress = CUserClientProperties.strEmailAddress;
                // Check if the TDM dictionary has hit
                // the limit for the Light user.
                if (objUser.IsLightUser && intEntries >= 50)
                {
                    MessageBox.Show(frmDM.GetResourceString("TDMMessage4"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (objUser.IsProUser && intEntries >= 1000)
                {
                    MessageBox.Show(frmDM.GetResourceString("TDMMessage5"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                frmTermWizard objFTW = new frmTermWizard();
                // The wizard receives the POS of the last search, which may be ALL.
                objFTW.SearchPOS = m_strFPOS;
                objFTW.ShowDialog();
                if (objFTW.TermAdded)
                {
                    int intLastID = CTDMCommon.GetLastUsedId(CUserClientProperties.strEmailAddress);
                    HideAllPanels();
                    RefreshTreeData("0", CTDMClientCommon.NodeType.Root, m_strFSL);
                }
            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                MessageBox.Show(objEx.Message);
            }
        }

        /// <summary>
        /// Public method that switches the stored search to dictionary entries (term type "1"),
        /// reloads the tree and selects the root.
        /// </summary>
        public void RefreshEntries()
        {
            m_strFTermType = "1";
            HideAllPanels();
            RefreshTreeData("0", CTDMClientCommon.NodeType.Root, m_strFSL);
        }


        /// <summary>
        /// Returns the right side to the welcome panel.
        /// </summary>
        public void GotoHome()
        {
            ConfigureWelcomeScreen();
        }

        /// <summary>
        /// Moves the right-clicked DNT entry into the dictionary entries with POS PNOUN and an
        /// empty second value. It then reloads the DNT list and selects its root ("1").
        /// </summary>
        private void mnuDNTToDE_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (MessageBox.Show(frmDM.GetResourceString("TDMMessage14"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    string strData;
                    strData = objPopUpNode.Tag.ToString();
                    string strTID = null;
                    string strType = null;
                    if (strData.Length > 0)
                    {
                        strTID = strData.Split(new Char[] { ';' })[0];
                        strType = strData.Split(new Char[] { ';' })[1];
                    }

                    CDictionaryEntry objDM = new CDictionaryEntry();
                    objDM.MoveDNTToDictionaryEntry(CUserClientProperties.strEmailAddress, m_strFSL, strTID, "", "PNOUN");
                    HideAllPanels();
                    RefreshTreeData("1", CTDMClientCommon.NodeType.Root, m_strFSL);
                    MessageBox.Show(frmDM.GetResourceString("TDMMessage15"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                MessageBox.Show(objEx.Message);
            }
        }

        /// <summary>
        /// Deletes the right-clicked DNT entry after confirmation and reloads the DNT list with its
        /// root selected. The confirmation and the Tag parsing happen outside the try block.
        /// </summary>
        private void mnuDeleteDNTTerm_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show(frmDM.GetResourceString("TDMMessage18"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            string strData;
            strData = objPopUpNode.Tag.ToString();
            string strTID = null;
            string strType = null;
            if (strData.Length > 0)
            {
                strTID = strData.Split(new Char[] { ';' })[0];
                strType = strData.Split(new Char[] { ';' })[1];
            }

            try
            {
                CDictionaryDNT objDNT = new CDictionaryDNT();
                objDNT.DeleteDNTEntry(CUserClientProperties.strEmailAddress, strTID);
                HideAllPanels();
                RefreshTreeData("1", CTDMClientCommon.NodeType.Root, m_strFSL);
                MessageBox.Show(frmDM.GetResourceString("TDMMessage181"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                MessageBox.Show(objEx.Message);
            }
        }

        private void mnuEditDNTTerm_Click(object sender, System.EventArgs e)
        {
            trvDictionary.SelectedNode = objPopUpNode;
        }

        private void mnuEditTranslation_Click(object sender, System.EventArgs e)
        {
            trvDictionary.SelectedNode = objPopUpNode;
        }

        /// <summary>
        /// Opens frmManageDNT to create a DNT entry, under the same 50 and 1000 limits as
        /// dictionary entries, counted by GetEntryCount. The DNT list is reloaded only if an entry
        /// was created.
        /// </summary>
        private void mnuCreateDNT_Click(object sender, System.EventArgs e)
        {
            try
            {
                CDictionaryEntry objET = new CDictionaryEntry();
                int intEntries = objET.GetEntryCount(CUserClientProperties.strEmailAddress);
                CTransClientUser objUser = new CTransClientUser();
                objUser.EmailAddress = CUserClientProperties.strEmailAddress;
                // Check if the TDM dictionary has hit
                // the limit for the Light user.
                if (objUser.IsLightUser && intEntries >= 50)
                {
                    MessageBox.Show(frmDM.GetResourceString("TDMMessage4"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (objUser.IsProUser && intEntries >= 1000)
                {
                    MessageBox.Show(frmDM.GetResourceString("TDMMessage5"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                frmManageDNT objFDNT = new frmManageDNT();
                objFDNT.ShowDialog();
                if (objFDNT.DNTCreated)
                {
                    HideAllPanels();
                    RefreshTreeData("1", CTDMClientCommon.NodeType.Root, m_strFSL);
                }
            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                MessageBox.Show(objEx.Message);
            }
        }

        /// <summary>
        /// Public counterpart of RefreshEntries for DNT entries: it sets term type "2" and selects
        /// the DNT root.
        /// </summary>
        public void RefreshTreeDNTEntries()
        {
            m_strFTermType = "2";
            HideAllPanels();
            RefreshTreeData("1", CTDMClientCommon.NodeType.Root, m_strFSL);
        }

        /// <summary>
        /// Binds cmbDNTSL to the last searched language as its only item and disables it;
        /// SaveDNTEntry also uses m_strFSL.
        /// </summary>
        private void LoadDNTSL()
        {
            CTransLanguagePair objTransLP = new CTransLanguagePair(objTransUser.LocalisationLanguageId);
            ArrayList arLanguages = new ArrayList();
            arLanguages.Add(new CTransComboItem(objTransLP.GetLocalisedLanguage(m_strFSL), m_strFSL));
            cmbDNTSL.DataSource = null;
            cmbDNTSL.Items.Clear();
            cmbDNTSL.DataSource = arLanguages;
            cmbDNTSL.DisplayMember = "DisplayData";
            cmbDNTSL.ValueMember = "ValueData";
            cmbDNTSL.SelectedValue = m_strFSL;
            cmbDNTSL.Enabled = false;
        }

        /// <summary>
        /// Shows or hides a panel's language bar. For the two listed codes, the caption, help
        /// button and bar panel are hidden and the panel width is set to 0. For any other language,
        /// the panel gets a width of 50, the bar's SourceLanguage is set and LoadData fills it.
        /// </summary>
        private void LoadLanguageBar(string strLang, ref Panel objPanel, ref ctlTransLangBar objBar, ref Label objCaption, ref Button objBtnHelp)
        {
            if (strLang == "0x0809" || strLang == "0x0004")
            {
                objCaption.Visible = false;
                objPanel.Width = 0;
                objPanel.Visible = false;
                objBtnHelp.Visible = false;
                return;
            }

            objPanel.Width = 50;
            objPanel.Visible = true;
            objCaption.Visible = true;
            objBtnHelp.Visible = true;
            objBar.SourceLanguage = strLang;
            objBar.LoadData();
        }

        /// <summary>
        /// Loads a DNT entry. It stores the id for btnDNTUpdate_Click, binds the language combo and
        /// reads the //Entry/Base text. An empty XML reply leaves the previous text in the box.
        /// </summary>
        private void DisplayDNTProperties(string strID)
        {
            try
            {
                lblHDNTID.Text = strID;
                LoadDNTSL();
                CDictionaryDNT objDNT = new CDictionaryDNT();
                string strXML = objDNT.GetDNTEntry(CUserClientProperties.strEmailAddress, strID, m_strFSL);
                if (strXML.Length > 0)
                {
                    XmlDocument objXML = new XmlDocument();
                    objXML.LoadXml(strXML);
                    txtDNTEntry.Text = objXML.SelectSingleNode("//Entry/Base").InnerText;
                }
                LoadLanguageBar(m_strFSL, ref pnlDNTLangBar, ref ctlDNTTransLangBar, ref lblDNTLangBar, ref btnDNTLangHelp);

            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                MessageBox.Show(objEx.Message);
            }
        }

        /// <summary>
        /// Saves the DNT entry text after several checks. The text must not be empty and may be at
        /// most 320 characters, untrimmed. It must not already be a dictionary entry, and it must
        /// not be an existing DNT entry for the searched language; the current id is passed with
        /// that check. It is saved as PNOUN, then the tree is reloaded and the DNT node reselected.
        /// </summary>
        private void btnDNTUpdate_Click(object sender, System.EventArgs e)
        {
            if (txtDNTEntry.Text == "")
            {
                MessageBox.Show(frmDM.GetResourceString("TDMMessage76"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtDNTEntry.Focus();
                return;
            }
            if (txtDNTEntry.Text.ToString().Length > 320)
            {
                MessageBox.Show(frmDM.GetResourceString("TDMMessage77"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtDNTEntry.Focus();
                return;
            }

            try
            {
                // Check if the term already exists in the DE.
                CDictionaryEntry objEntryCheck = new CDictionaryEntry();
                // This check uses the user's configured source language from
                // CUserClientProperties, while the duplicate-DNT check below uses the last
                // searched language m_strFSL.
                if (objEntryCheck.IsSourceDictionaryEntryExist(CUserClientProperties.strEmailAddress.ToString(), txtDNTEntry.Text, CUserClientProperties.strSourceLanguageLCID.ToString()))
                {

                    MessageBox.Show(frmDM.GetResourceString("TDMMessage202"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else
                {
                    CDictionaryDNT objDNT = new CDictionaryDNT();
                    if (objDNT.DoesDNTEntryExist(CUserClientProperties.strEmailAddress, m_strFSL, txtDNTEntry.Text, lblHDNTID.Text))
                    {
                        MessageBox.Show(frmDM.GetResourceString("TDMMessage179"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        txtDNTEntry.Focus();
                        return;
                    }
                    else
                    {
                        // The id in lblHDNTID selects which entry is overwritten with the new
                        // text.
                        objDNT.SaveDNTEntry(CUserClientProperties.strEmailAddress, m_strFSL, lblHDNTID.Text, txtDNTEntry.Text, "PNOUN");
                        MessageBox.Show(frmDM.GetResourceString("TDMMessage180"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // lblHDNTID plus ";DNTTerm;" and the language rebuilds the node's Tag for
                        // reselection.
                        RefreshTreeData(lblHDNTID.Text, CTDMClientCommon.NodeType.DNTTerm, m_strFSL);
                    }
                }
            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
                return;
            }
            catch (Exception objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                MessageBox.Show(objEx.Message);
                return;
            }
        }

        private void btnSearchTermHelp_Click(object sender, System.EventArgs e)
        {
            frmSearchTermHelp objFrmSTH = new frmSearchTermHelp();
            objFrmSTH.ShowDialog();
        }

        private void ShowLangBarHelp()
        {
            frmLangBarHelp objLangBarHelp = new frmLangBarHelp();
            objLangBarHelp.ShowDialog();
        }

        private void btnDNTLangHelp_Click(object sender, System.EventArgs e)
        {
            ShowLangBarHelp();
        }

        private void txtDNTEntry_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        private void txtDNTEntry_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            HandleDrop(e, ref txtDNTEntry);
        }

        /// <summary>
        /// Appends dropped text to the target box and puts the caret after it. Only string data is
        /// taken, and only when the effect is Copy, which each DragEnter handler in this form sets
        /// for every drag.
        /// </summary>
        private void HandleDrop(System.Windows.Forms.DragEventArgs objDgEvent, ref TextBox objTarget)
        {
            if (objDgEvent.Data.GetDataPresent(typeof(string)))
            {
                object objData = objDgEvent.Data.GetData(typeof(string));
                if (objDgEvent.Effect == DragDropEffects.Copy)
                {
                    objTarget.Text = objTarget.Text + objData.ToString();
                    objTarget.Focus();
                    objTarget.SelectionStart = objTarget.Text.Length;
                }
            }
        }

        private void btnSTLBHelp_Click(object sender, System.EventArgs e)
        {
            ShowLangBarHelp();
        }

        private void txtSTerm_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        private void txtSTerm_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            HandleDrop(e, ref txtSTerm);
        }

        private void txtSTSDef_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        private void txtSTSDef_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            HandleDrop(e, ref txtSTSDef);
        }

        private void txtSTLDef_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        private void txtSTLDef_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            HandleDrop(e, ref txtSTLDef);
        }

        /// <summary>
        /// Follows the same flow as btnSTVETranslation_Click, started by double-clicking a
        /// translation row.
        /// </summary>
        private void lsvSTTranslations_DoubleClick(object sender, System.EventArgs e)
        {
            string strTag;
            string strTEID;
            string strTLCID;
            int intTIndex;
            frmViewEditTranslation objFVE;

            try
            {
                if (lsvSTTranslations.SelectedItems.Count == 0)
                {
                    MessageBox.Show(frmDM.GetResourceString("TDMMessage176"), frmDM.GetResourceString("TDMMessage89"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                strTag = lsvSTTranslations.SelectedItems[0].Tag.ToString();
                intTIndex = lsvSTTranslations.SelectedItems[0].Index;
                strTEID = strTag.Split(new Char[] { ';' })[0];
                strTLCID = strTag.Split(new Char[] { ';' })[1];

                objFVE = new frmViewEditTranslation();
                objFVE.TargetLCID = strTLCID;
                objFVE.TargetEntryID = strTEID;
                objFVE.ShowDialog();

                if (objFVE.TargetUpdated)
                {
                    RefreshTreeData(lblHSTID.Text + CTDMClientCommon.SEMICOLON + CTDMClientCommon.NodeType.Term + CTDMClientCommon.SEMICOLON + m_strFSL + CTDMClientCommon.SEMICOLON + cmbSTSPOS.SelectedValue.ToString(), CTDMClientCommon.NodeType.Term, m_strFSL);
                }
            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                MessageBox.Show(objEx.Message);
            }
        }

        /// <summary>
        /// Resets the search panel to its defaults: the user's source language, dictionary type
        /// "1", term type "1", POS ALL and an empty term. It stores them as the last search and
        /// reloads the collapsed tree, like btnFTerm_Click but without validation.
        /// </summary>
        private void btnFRandR_Click(object sender, System.EventArgs e)
        {
            try
            {
                cmbFSLang.SelectedValue = CUserClientProperties.strSourceLanguageLCID;
                cmbFDictType.SelectedValue = "1";
                cmbTermType.SelectedValue = "1";
                // The change handler of cmbFSLang may already have rebound the POS list; this call
                // makes sure it holds the term type "1" list with ALL selected before m_strFPOS is
                // read from it.
                LoadPOS(ref cmbFPOS, "ALL", cmbFSLang.SelectedValue.ToString(), cmbTermType.SelectedValue.ToString());
                cmbFPOS.Enabled = true;
                txtFTerm.Text = "";

                strSearchSourceLanguage = cmbFSLang.SelectedValue.ToString();
                m_strFDictionaryType = cmbFDictType.SelectedValue.ToString();
                m_strFSL = cmbFSLang.SelectedValue.ToString();
                m_strFTermType = cmbTermType.SelectedValue.ToString();
                m_strFPOS = cmbFPOS.SelectedValue.ToString();

                m_strFTerm = txtFTerm.Text;
                HideAllPanels();
                LoadTreeData(cmbFDictType.SelectedValue.ToString(), cmbFSLang.SelectedValue.ToString(), cmbTermType.SelectedValue.ToString(), m_strFPOS, txtFTerm.Text);
                btnTreeToggle.Tag = "0";
                ConfigureTreeToggle();

            }
            catch (CTransClientTDMEx objEx)
            {
                MessageBox.Show(objEx.ErrorMessage);
            }
            catch (Exception objEx)
            {
                CTransEvents.Log(this, EventLogEntryType.Error, objEx);
                MessageBox.Show(objEx.Message);
            }
        }

        /// <summary>
        /// Puts the form back into the maximised state each time it becomes active.
        /// </summary>
        private void frmDictionary_Activated(object sender, System.EventArgs e)
        {
            WindowState = FormWindowState.Maximized;
        }

        private void btnTLB_Click(object sender, System.EventArgs e)
        {
            ShowLangBarHelp();
        }

        private void txtTBF_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        private void txtTBF_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            HandleDrop(e, ref txtTBF);
        }

        private void txtTSDef_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            HandleDrop(e, ref txtTSDef);
        }

        private void txtTSDef_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        private void txtTLDef_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        private void txtTLDef_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            HandleDrop(e, ref txtTLDef);
        }

        private void btnFLegend_Click(object sender, System.EventArgs e)
        {
            frmLegend objFL = new frmLegend();
            objFL.ShowDialog();
        }

        private void btnTreeToggle_Click(object sender, System.EventArgs e)
        {
            ConfigureTreeToggle();
        }

        private void label1_Click(object sender, System.EventArgs e)
        {

        }

        private void lblTLDef_Click(object sender, System.EventArgs e)
        {

        }
    }
}
