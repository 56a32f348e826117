/*
 * Shows a fixed-size dialog over a running Word application. The dialog lists terms by category on
 * tabs (dict items, DNTs, NFWs, WAMs, named entities). When the user picks a term, it highlights
 * the term in the active document and selects one occurrence. The constructor that takes the
 * application wraps it in the _TransWord helper and fills the NFW list from an XML file beside the
 * document; if that file is absent, it removes the NFW and WAM pages. List handlers go through
 * _SearchAndHighlight, which first undoes any earlier highlight via DeHighlight and
 * deleteCountVariables, then hands the text to the helper and calls search, while the First, Prev,
 * Next and Last buttons call search alone over a range built from the current selection.
 * DirtyFlag, the counter name in VariableName and the start, end and temp positions are shared by
 * these handlers, and closing or cancelling removes the highlight while DirtyFlag is still set.
 */
namespace Talnolia.TransClient.AddIn.WordAddIn
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;
	using System.Data;
	using System.Xml;
	using System.IO.Compression;
	using System.Text;
	using System.Xml.XPath;
	using Talnolia.TransClient.Common;
	// Built into the Word add-in (009): its TalnoliaWord, and Word as the interop.
	using Talnolia.TransClient.Addin.Word;
	using Word = Microsoft.Office.Interop.Word;

	/// <summary>
	/// Summary description for Review.
	/// </summary>
	public class Review:  System.Windows.Forms.Form
	{
		
		#region Private variable declarations

		/// <summary>
		/// Created only by the constructor that takes a Word application. With the parameterless
		/// constructor it stays null, as does _ObjWordApplication.
		/// </summary>
		private TalnoliaWord _TransWord = null;
		/// <summary>
		/// True while the document carries highlighting applied by _SearchAndHighlight. That
		/// method, Review_Closed and BtnCancel_Click each undo the highlight and reset this flag,
		/// so cleanup runs once per marked term.
		/// </summary>
		private bool  DirtyFlag=false;
		private System.Windows.Forms.TabControl TabReview;
		private System.Windows.Forms.Button BtnPrev;
		private System.Windows.Forms.Button BtnNext;
		private System.Windows.Forms.TabPage TabItems;
		private System.Windows.Forms.ListBox listWAM;
		private System.Windows.Forms.Button BtnLast;
		private System.Windows.Forms.Button BtnFirst;
		private System.Windows.Forms.ComboBox CmbDictionary;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton OptDNT;
		private System.Windows.Forms.Button BtnUpdateNFWs;
		private System.Windows.Forms.RadioButton OptDNTInstance;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TabPage TabDNTs;
		private System.Windows.Forms.ListBox ListDictAltMeanings;
		private System.Windows.Forms.ListBox ListDictItems;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TabPage TabNFWs;
		private System.Windows.Forms.GroupBox GrpNFW;
		private System.Windows.Forms.GroupBox grpDictItems;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.GroupBox GrpDNT;
		private System.Windows.Forms.ListBox ListDNT;
		private System.Windows.Forms.ListBox ListNFW;
		private System.Windows.Forms.Button CopyToMSD;
		private System.Windows.Forms.Button CopyToUSD;
		private System.Windows.Forms.TabPage TabWAMs;
		private System.Windows.Forms.GroupBox GrpWAM;
		private System.Windows.Forms.Button WAMAssignToAll;
		private System.Windows.Forms.Button WAMAssignToInstance;
		private System.Windows.Forms.CheckBox DNTThisInstance;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Button DeleteDNT;
		private System.Windows.Forms.TabPage TabNamedEntities;
		private System.Windows.Forms.GroupBox GrpNamedEntities;
		private System.Windows.Forms.ListBox listNamedEntities;
		private System.Windows.Forms.RadioButton NamedEntitiesDictItem;
		private System.Windows.Forms.RadioButton NamedEntitiesDNT;
		private System.Windows.Forms.RadioButton NamedEntitiesThisInstance;
		private System.Windows.Forms.TextBox NamedEntitiesAltMeaning;
		private System.Windows.Forms.Button NamedEntitiesUpdate;
		private System.Windows.Forms.Button BtnDictItemsAssignToInstance;
		private System.Windows.Forms.Button BtnDictItemsAssignToAll;
		private System.Windows.Forms.Button BtnAddDNT;
		private System.Windows.Forms.ComboBox CmbDictForeColor;
		private System.Windows.Forms.ComboBox CmDictBackColor;
		private System.Windows.Forms.ComboBox CmbPropNamedEntitiesForeColor;
		private System.Windows.Forms.ComboBox CmbPropNamedEntitiesBackColor;
		private System.Windows.Forms.ComboBox CmbPropWAMForeColor;
		private System.Windows.Forms.ComboBox CmbPropWAMBackColor;
		private System.Windows.Forms.ComboBox CmbPropNFWForeColor;
		private System.Windows.Forms.ComboBox CmbPropNFWBackColor;
		private System.Windows.Forms.ComboBox CmbPropDNTForeColor;
		private System.Windows.Forms.ComboBox CmbPropDNTBackColor;
		private System.Windows.Forms.TabPage TabProperties;
		private System.Windows.Forms.ComboBox CmbPropDictionary;
		private System.Windows.Forms.CheckBox ChkAutoDetect;
		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Button button11;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.RadioButton OptNFWDictItem;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox TxtDnt;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ListBox ListWAMAltMeanings;
		private System.Windows.Forms.TextBox TxtNFWAltMeaning;
		private System.Windows.Forms.Button BtnClose;
		private System.Windows.Forms.HelpProvider helpProvider1;

		private int _count =0;
		/// <summary>
		/// Selection end saved by _SearchAndHighlight so the caret can be put back after the helper
		/// call and used as the start of the follow-up search.
		/// </summary>
		int temp=0;
		/// <summary>
		/// Lower bound of the range the navigation handlers pass to search; search itself
		/// overwrites it with the start of the range it builds.
		/// </summary>
		int start =0;
		
		/// <summary>
		/// Word interop calls such as Find.Execute and Variables.Add take arguments as ref object,
		/// so values are boxed into these fields before each call; search refills objFindText,
		/// objTrue, objFalse and objReplaceWith every time.
		/// </summary>
		object objFindText = new object();
		object objTrue = new object();
		object objFalse = new object();
		object objReplaceWith = new object();
		object objRef = new object();
		object _objReference = new object();

		/// <summary>
		/// Name of the document variable used as the highlight counter. DeHighlight derives
		/// per-entry variable and bookmark names from it by appending an index, e.g. "var0" and
		/// "var1" for a counter of 2.
		/// </summary>
		string  VariableName="var";
		/// <summary>
		/// Upper bound of the search range: the document end for First, Next and Last, and the
		/// selection start for Prev.
		/// </summary>
		int end =0;
		
		public Word.Application _ObjWordApplication;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion
		

		#region InitialiseComponent
		/// <summary>
		/// Designer-only constructor; it leaves the Word application and the helper unset.
		/// </summary>
		public Review()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public Review(ref Word.Application ObjWordApplication)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Both fields are set before the file check, because the sidecar path comes from the
			// application's active document.
			_ObjWordApplication=ObjWordApplication;
			_TransWord= new TalnoliaWord(_ObjWordApplication);
			//--Load the NFWS			
			string pFile=Path.ChangeExtension(_ObjWordApplication.ActiveDocument.FullName,".xml");
			// The sidecar file shares the document's path with the extension replaced, e.g.
			// C:\docs\report.docx gives C:\docs\report.xml.
			if (!File.Exists(pFile))
			{
				// Without the XML file the NFWs and WAMs pages are removed and the load is
				// skipped. Handlers that compare tab text or the page itself are unaffected;
				// only the first two pages keep matching by SelectedIndex.
				TabReview.TabPages.Remove(TabNFWs);
				this.TabReview.TabPages.Remove(TabWAMs);

				return;
			}
			// Load errors are not caught here, so a malformed sidecar file makes the constructor
			// throw after the controls already exist.
			this._LoadTranslationCheck(pFile);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal; the base call runs in
			// both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.BtnClose = new System.Windows.Forms.Button();
			this.TabReview = new System.Windows.Forms.TabControl();
			this.TabItems = new System.Windows.Forms.TabPage();
			this.label2 = new System.Windows.Forms.Label();
			this.grpDictItems = new System.Windows.Forms.GroupBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.BtnDictItemsAssignToAll = new System.Windows.Forms.Button();
			this.BtnDictItemsAssignToInstance = new System.Windows.Forms.Button();
			this.ListDictAltMeanings = new System.Windows.Forms.ListBox();
			this.label3 = new System.Windows.Forms.Label();
			this.ListDictItems = new System.Windows.Forms.ListBox();
			this.label4 = new System.Windows.Forms.Label();
			this.TabDNTs = new System.Windows.Forms.TabPage();
			this.DNTThisInstance = new System.Windows.Forms.CheckBox();
			this.GrpDNT = new System.Windows.Forms.GroupBox();
			this.DeleteDNT = new System.Windows.Forms.Button();
			this.BtnAddDNT = new System.Windows.Forms.Button();
			this.TxtDnt = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.CopyToUSD = new System.Windows.Forms.Button();
			this.CopyToMSD = new System.Windows.Forms.Button();
			this.ListDNT = new System.Windows.Forms.ListBox();
			this.TabNFWs = new System.Windows.Forms.TabPage();
			this.GrpNFW = new System.Windows.Forms.GroupBox();
			this.label8 = new System.Windows.Forms.Label();
			this.TxtNFWAltMeaning = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.BtnUpdateNFWs = new System.Windows.Forms.Button();
			this.OptDNTInstance = new System.Windows.Forms.RadioButton();
			this.OptNFWDictItem = new System.Windows.Forms.RadioButton();
			this.OptDNT = new System.Windows.Forms.RadioButton();
			this.ListNFW = new System.Windows.Forms.ListBox();
			this.TabWAMs = new System.Windows.Forms.TabPage();
			this.GrpWAM = new System.Windows.Forms.GroupBox();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.WAMAssignToAll = new System.Windows.Forms.Button();
			this.WAMAssignToInstance = new System.Windows.Forms.Button();
			this.label11 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.ListWAMAltMeanings = new System.Windows.Forms.ListBox();
			this.listWAM = new System.Windows.Forms.ListBox();
			this.TabNamedEntities = new System.Windows.Forms.TabPage();
			this.GrpNamedEntities = new System.Windows.Forms.GroupBox();
			this.label10 = new System.Windows.Forms.Label();
			this.NamedEntitiesAltMeaning = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.NamedEntitiesUpdate = new System.Windows.Forms.Button();
			this.NamedEntitiesThisInstance = new System.Windows.Forms.RadioButton();
			this.NamedEntitiesDictItem = new System.Windows.Forms.RadioButton();
			this.NamedEntitiesDNT = new System.Windows.Forms.RadioButton();
			this.listNamedEntities = new System.Windows.Forms.ListBox();
			this.TabProperties = new System.Windows.Forms.TabPage();
			this.button11 = new System.Windows.Forms.Button();
			this.CmbPropDictionary = new System.Windows.Forms.ComboBox();
			this.label20 = new System.Windows.Forms.Label();
			this.CmbPropNamedEntitiesForeColor = new System.Windows.Forms.ComboBox();
			this.CmbPropNamedEntitiesBackColor = new System.Windows.Forms.ComboBox();
			this.CmbPropWAMForeColor = new System.Windows.Forms.ComboBox();
			this.CmbPropWAMBackColor = new System.Windows.Forms.ComboBox();
			this.CmbPropNFWForeColor = new System.Windows.Forms.ComboBox();
			this.CmbPropNFWBackColor = new System.Windows.Forms.ComboBox();
			this.CmbPropDNTForeColor = new System.Windows.Forms.ComboBox();
			this.CmbPropDNTBackColor = new System.Windows.Forms.ComboBox();
			this.CmbDictForeColor = new System.Windows.Forms.ComboBox();
			this.label19 = new System.Windows.Forms.Label();
			this.ChkAutoDetect = new System.Windows.Forms.CheckBox();
			this.CmDictBackColor = new System.Windows.Forms.ComboBox();
			this.label18 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.BtnPrev = new System.Windows.Forms.Button();
			this.BtnNext = new System.Windows.Forms.Button();
			this.BtnLast = new System.Windows.Forms.Button();
			this.BtnFirst = new System.Windows.Forms.Button();
			this.CmbDictionary = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.TabReview.SuspendLayout();
			this.TabItems.SuspendLayout();
			this.grpDictItems.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.TabDNTs.SuspendLayout();
			this.GrpDNT.SuspendLayout();
			this.TabNFWs.SuspendLayout();
			this.GrpNFW.SuspendLayout();
			this.TabWAMs.SuspendLayout();
			this.GrpWAM.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.TabNamedEntities.SuspendLayout();
			this.GrpNamedEntities.SuspendLayout();
			this.TabProperties.SuspendLayout();
			this.SuspendLayout();
			// 
			// BtnClose
			// 
			this.BtnClose.Location = new System.Drawing.Point(72, 392);
			this.BtnClose.Name = "BtnClose";
			this.BtnClose.TabIndex = 10;
			this.BtnClose.Text = "Save";
			this.BtnClose.Click += new System.EventHandler(this.BtnClose_Click);
			// 
			// TabReview
			// 
			this.TabReview.Controls.Add(this.TabItems);
			this.TabReview.Controls.Add(this.TabDNTs);
			this.TabReview.Controls.Add(this.TabNFWs);
			this.TabReview.Controls.Add(this.TabWAMs);
			this.TabReview.Controls.Add(this.TabNamedEntities);
			this.TabReview.Controls.Add(this.TabProperties);
			this.TabReview.Location = new System.Drawing.Point(0, 8);
			this.TabReview.Name = "TabReview";
			this.TabReview.SelectedIndex = 0;
			this.TabReview.Size = new System.Drawing.Size(360, 344);
			this.TabReview.TabIndex = 1;
			this.TabReview.Click += new System.EventHandler(this.TabReview_Click);
			this.TabReview.TabIndexChanged += new System.EventHandler(this.TabReview_TabIndexChanged);
			// 
			// TabItems
			// 
			this.TabItems.Controls.Add(this.label2);
			this.TabItems.Controls.Add(this.grpDictItems);
			this.TabItems.Controls.Add(this.ListDictItems);
			this.TabItems.Controls.Add(this.label4);
			this.TabItems.Location = new System.Drawing.Point(4, 22);
			this.TabItems.Name = "TabItems";
			this.TabItems.Size = new System.Drawing.Size(352, 318);
			this.TabItems.TabIndex = 1;
			this.TabItems.Text = "Dict Items";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Avail words";
			// 
			// grpDictItems
			// 
			this.grpDictItems.Controls.Add(this.groupBox6);
			this.grpDictItems.Controls.Add(this.ListDictAltMeanings);
			this.grpDictItems.Controls.Add(this.label3);
			this.grpDictItems.Location = new System.Drawing.Point(128, 8);
			this.grpDictItems.Name = "grpDictItems";
			this.grpDictItems.Size = new System.Drawing.Size(224, 304);
			this.grpDictItems.TabIndex = 1;
			this.grpDictItems.TabStop = false;
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.BtnDictItemsAssignToAll);
			this.groupBox6.Controls.Add(this.BtnDictItemsAssignToInstance);
			this.groupBox6.Location = new System.Drawing.Point(8, 224);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(200, 80);
			this.groupBox6.TabIndex = 2;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Assign To";
			// 
			// BtnDictItemsAssignToAll
			// 
			this.BtnDictItemsAssignToAll.Enabled = false;
			this.BtnDictItemsAssignToAll.Location = new System.Drawing.Point(56, 48);
			this.BtnDictItemsAssignToAll.Name = "BtnDictItemsAssignToAll";
			this.BtnDictItemsAssignToAll.Size = new System.Drawing.Size(128, 24);
			this.BtnDictItemsAssignToAll.TabIndex = 11;
			this.BtnDictItemsAssignToAll.Text = "To all";
			// 
			// BtnDictItemsAssignToInstance
			// 
			this.BtnDictItemsAssignToInstance.Enabled = false;
			this.BtnDictItemsAssignToInstance.Location = new System.Drawing.Point(56, 24);
			this.BtnDictItemsAssignToInstance.Name = "BtnDictItemsAssignToInstance";
			this.BtnDictItemsAssignToInstance.Size = new System.Drawing.Size(128, 24);
			this.BtnDictItemsAssignToInstance.TabIndex = 10;
			this.BtnDictItemsAssignToInstance.Text = "This instance";
			// 
			// ListDictAltMeanings
			// 
			this.ListDictAltMeanings.Location = new System.Drawing.Point(8, 48);
			this.ListDictAltMeanings.Name = "ListDictAltMeanings";
			this.ListDictAltMeanings.Size = new System.Drawing.Size(208, 173);
			this.ListDictAltMeanings.TabIndex = 1;
			this.ListDictAltMeanings.SelectedIndexChanged += new System.EventHandler(this.ListDictAltMeanings_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 23);
			this.label3.TabIndex = 0;
			this.label3.Text = "Alt meaning";
			this.label3.Click += new System.EventHandler(this.label3_Click);
			// 
			// ListDictItems
			// 
			this.ListDictItems.Items.AddRange(new object[] {
															   "Language",
															   "Phrase",
															   "Company"});
			this.ListDictItems.Location = new System.Drawing.Point(0, 24);
			this.ListDictItems.MultiColumn = true;
			this.ListDictItems.Name = "ListDictItems";
			this.ListDictItems.Size = new System.Drawing.Size(120, 290);
			this.ListDictItems.TabIndex = 0;
			this.ListDictItems.SelectedIndexChanged += new System.EventHandler(this.ListDictItems_SelectedIndexChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(232, 8);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(120, 23);
			this.label4.TabIndex = 1;
			this.label4.Text = "label4";
			// 
			// TabDNTs
			// 
			this.TabDNTs.Controls.Add(this.DNTThisInstance);
			this.TabDNTs.Controls.Add(this.GrpDNT);
			this.TabDNTs.Controls.Add(this.ListDNT);
			this.TabDNTs.Location = new System.Drawing.Point(4, 22);
			this.TabDNTs.Name = "TabDNTs";
			this.TabDNTs.Size = new System.Drawing.Size(352, 318);
			this.TabDNTs.TabIndex = 0;
			this.TabDNTs.Text = "DNTs";
			// 
			// DNTThisInstance
			// 
			this.DNTThisInstance.Location = new System.Drawing.Point(136, 24);
			this.DNTThisInstance.Name = "DNTThisInstance";
			this.DNTThisInstance.Size = new System.Drawing.Size(184, 24);
			this.DNTThisInstance.TabIndex = 2;
			this.DNTThisInstance.Text = "DNTs marked for this instance";
			this.DNTThisInstance.CheckedChanged += new System.EventHandler(this.DNTThisInstance_CheckedChanged);
			// 
			// GrpDNT
			// 
			this.GrpDNT.Controls.Add(this.DeleteDNT);
			this.GrpDNT.Controls.Add(this.BtnAddDNT);
			this.GrpDNT.Controls.Add(this.TxtDnt);
			this.GrpDNT.Controls.Add(this.label5);
			this.GrpDNT.Controls.Add(this.CopyToUSD);
			this.GrpDNT.Controls.Add(this.CopyToMSD);
			this.GrpDNT.Location = new System.Drawing.Point(128, 64);
			this.GrpDNT.Name = "GrpDNT";
			this.GrpDNT.Size = new System.Drawing.Size(216, 240);
			this.GrpDNT.TabIndex = 1;
			this.GrpDNT.TabStop = false;
			this.GrpDNT.Text = "Word X of Y";
			// 
			// DeleteDNT
			// 
			this.DeleteDNT.Location = new System.Drawing.Point(16, 72);
			this.DeleteDNT.Name = "DeleteDNT";
			this.DeleteDNT.Size = new System.Drawing.Size(176, 23);
			this.DeleteDNT.TabIndex = 6;
			this.DeleteDNT.Text = "Delete DNT";
			// 
			// BtnAddDNT
			// 
			this.BtnAddDNT.Location = new System.Drawing.Point(24, 168);
			this.BtnAddDNT.Name = "BtnAddDNT";
			this.BtnAddDNT.TabIndex = 5;
			this.BtnAddDNT.Text = "Add";
			// 
			// TxtDnt
			// 
			this.TxtDnt.Location = new System.Drawing.Point(16, 136);
			this.TxtDnt.Name = "TxtDnt";
			this.TxtDnt.Size = new System.Drawing.Size(176, 20);
			this.TxtDnt.TabIndex = 4;
			this.TxtDnt.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 112);
			this.label5.Name = "label5";
			this.label5.TabIndex = 3;
			this.label5.Text = "Add as DNT";
			// 
			// CopyToUSD
			// 
			this.CopyToUSD.Enabled = false;
			this.CopyToUSD.Location = new System.Drawing.Point(16, 48);
			this.CopyToUSD.Name = "CopyToUSD";
			this.CopyToUSD.Size = new System.Drawing.Size(176, 23);
			this.CopyToUSD.TabIndex = 2;
			this.CopyToUSD.Text = "Copy to USD";
			// 
			// CopyToMSD
			// 
			this.CopyToMSD.Enabled = false;
			this.CopyToMSD.Location = new System.Drawing.Point(16, 24);
			this.CopyToMSD.Name = "CopyToMSD";
			this.CopyToMSD.Size = new System.Drawing.Size(176, 23);
			this.CopyToMSD.TabIndex = 1;
			this.CopyToMSD.Text = "Copy to MSD";
			// 
			// ListDNT
			// 
			this.ListDNT.Items.AddRange(new object[] {
														 "Words",
														 "Talnolia",
														 "Sonata"});
			this.ListDNT.Location = new System.Drawing.Point(8, 8);
			this.ListDNT.Name = "ListDNT";
			this.ListDNT.Size = new System.Drawing.Size(120, 303);
			this.ListDNT.TabIndex = 0;
			this.ListDNT.SelectedIndexChanged += new System.EventHandler(this.ListDNT_SelectedIndexChanged);
			// 
			// TabNFWs
			// 
			this.TabNFWs.Controls.Add(this.GrpNFW);
			this.TabNFWs.Controls.Add(this.ListNFW);
			this.TabNFWs.Location = new System.Drawing.Point(4, 22);
			this.TabNFWs.Name = "TabNFWs";
			this.TabNFWs.Size = new System.Drawing.Size(352, 318);
			this.TabNFWs.TabIndex = 2;
			this.TabNFWs.Text = "NFWs";
			// 
			// GrpNFW
			// 
			this.GrpNFW.Controls.Add(this.label8);
			this.GrpNFW.Controls.Add(this.TxtNFWAltMeaning);
			this.GrpNFW.Controls.Add(this.label6);
			this.GrpNFW.Controls.Add(this.BtnUpdateNFWs);
			this.GrpNFW.Controls.Add(this.OptDNTInstance);
			this.GrpNFW.Controls.Add(this.OptNFWDictItem);
			this.GrpNFW.Controls.Add(this.OptDNT);
			this.GrpNFW.Location = new System.Drawing.Point(144, 8);
			this.GrpNFW.Name = "GrpNFW";
			this.GrpNFW.Size = new System.Drawing.Size(200, 304);
			this.GrpNFW.TabIndex = 1;
			this.GrpNFW.TabStop = false;
			this.GrpNFW.Text = "Word X of Y";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(128, 23);
			this.label8.TabIndex = 6;
			this.label8.Text = "English to French";
			// 
			// TxtNFWAltMeaning
			// 
			this.TxtNFWAltMeaning.Enabled = false;
			this.TxtNFWAltMeaning.Location = new System.Drawing.Point(16, 176);
			this.TxtNFWAltMeaning.Name = "TxtNFWAltMeaning";
			this.TxtNFWAltMeaning.Size = new System.Drawing.Size(96, 20);
			this.TxtNFWAltMeaning.TabIndex = 5;
			this.TxtNFWAltMeaning.Text = "";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 152);
			this.label6.Name = "label6";
			this.label6.TabIndex = 4;
			this.label6.Text = "Alt Meaning";
			// 
			// BtnUpdateNFWs
			// 
			this.BtnUpdateNFWs.Enabled = false;
			this.BtnUpdateNFWs.Location = new System.Drawing.Point(40, 208);
			this.BtnUpdateNFWs.Name = "BtnUpdateNFWs";
			this.BtnUpdateNFWs.TabIndex = 3;
			this.BtnUpdateNFWs.Text = "Update";
			// 
			// OptDNTInstance
			// 
			this.OptDNTInstance.Location = new System.Drawing.Point(16, 64);
			this.OptDNTInstance.Name = "OptDNTInstance";
			this.OptDNTInstance.Size = new System.Drawing.Size(144, 24);
			this.OptDNTInstance.TabIndex = 2;
			this.OptDNTInstance.Text = "DNT this Instance";
			this.OptDNTInstance.CheckedChanged += new System.EventHandler(this.OptDNTInstance_CheckedChanged);
			// 
			// OptNFWDictItem
			// 
			this.OptNFWDictItem.Location = new System.Drawing.Point(16, 112);
			this.OptNFWDictItem.Name = "OptNFWDictItem";
			this.OptNFWDictItem.Size = new System.Drawing.Size(136, 24);
			this.OptNFWDictItem.TabIndex = 1;
			this.OptNFWDictItem.Text = "Add as Dict Item";
			this.OptNFWDictItem.CheckedChanged += new System.EventHandler(this.OptNFWDictItem_CheckedChanged);
			// 
			// OptDNT
			// 
			this.OptDNT.Location = new System.Drawing.Point(16, 88);
			this.OptDNT.Name = "OptDNT";
			this.OptDNT.TabIndex = 0;
			this.OptDNT.Text = "Add as DNT";
			this.OptDNT.CheckedChanged += new System.EventHandler(this.OptDNT_CheckedChanged);
			// 
			// ListNFW
			// 
			this.ListNFW.Items.AddRange(new object[] {
														 "Programme",
														 "dotnet"});
			this.ListNFW.Location = new System.Drawing.Point(8, 8);
			this.ListNFW.Name = "ListNFW";
			this.ListNFW.Size = new System.Drawing.Size(128, 303);
			this.ListNFW.TabIndex = 0;
			this.ListNFW.SelectedIndexChanged += new System.EventHandler(this.ListNFW_SelectedIndexChanged);
			// 
			// TabWAMs
			// 
			this.TabWAMs.Controls.Add(this.GrpWAM);
			this.TabWAMs.Controls.Add(this.listWAM);
			this.TabWAMs.Location = new System.Drawing.Point(4, 22);
			this.TabWAMs.Name = "TabWAMs";
			this.TabWAMs.Size = new System.Drawing.Size(352, 318);
			this.TabWAMs.TabIndex = 3;
			this.TabWAMs.Text = "WAMs";
			// 
			// GrpWAM
			// 
			this.GrpWAM.Controls.Add(this.groupBox7);
			this.GrpWAM.Controls.Add(this.label11);
			this.GrpWAM.Controls.Add(this.label9);
			this.GrpWAM.Controls.Add(this.ListWAMAltMeanings);
			this.GrpWAM.Location = new System.Drawing.Point(144, 8);
			this.GrpWAM.Name = "GrpWAM";
			this.GrpWAM.Size = new System.Drawing.Size(208, 296);
			this.GrpWAM.TabIndex = 5;
			this.GrpWAM.TabStop = false;
			this.GrpWAM.Text = "Word X of Y";
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.WAMAssignToAll);
			this.groupBox7.Controls.Add(this.WAMAssignToInstance);
			this.groupBox7.Location = new System.Drawing.Point(8, 216);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(200, 80);
			this.groupBox7.TabIndex = 10;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Assign To";
			// 
			// WAMAssignToAll
			// 
			this.WAMAssignToAll.Location = new System.Drawing.Point(56, 48);
			this.WAMAssignToAll.Name = "WAMAssignToAll";
			this.WAMAssignToAll.Size = new System.Drawing.Size(128, 24);
			this.WAMAssignToAll.TabIndex = 11;
			this.WAMAssignToAll.Text = "To all";
			// 
			// WAMAssignToInstance
			// 
			this.WAMAssignToInstance.Location = new System.Drawing.Point(56, 24);
			this.WAMAssignToInstance.Name = "WAMAssignToInstance";
			this.WAMAssignToInstance.Size = new System.Drawing.Size(128, 24);
			this.WAMAssignToInstance.TabIndex = 10;
			this.WAMAssignToInstance.Text = "This instance";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 16);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(128, 23);
			this.label11.TabIndex = 9;
			this.label11.Text = "English to French";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 40);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(64, 23);
			this.label9.TabIndex = 8;
			this.label9.Text = "Alt meaning";
			// 
			// ListWAMAltMeanings
			// 
			this.ListWAMAltMeanings.Location = new System.Drawing.Point(8, 64);
			this.ListWAMAltMeanings.Name = "ListWAMAltMeanings";
			this.ListWAMAltMeanings.Size = new System.Drawing.Size(192, 147);
			this.ListWAMAltMeanings.TabIndex = 5;
			this.ListWAMAltMeanings.SelectedIndexChanged += new System.EventHandler(this.ListWAMMeanings_SelectedIndexChanged);
			// 
			// listWAM
			// 
			this.listWAM.Items.AddRange(new object[] {
														 "Windows"});
			this.listWAM.Location = new System.Drawing.Point(0, 24);
			this.listWAM.Name = "listWAM";
			this.listWAM.Size = new System.Drawing.Size(136, 290);
			this.listWAM.TabIndex = 3;
			this.listWAM.SelectedIndexChanged += new System.EventHandler(this.listWAM_SelectedIndexChanged);
			// 
			// TabNamedEntities
			// 
			this.TabNamedEntities.Controls.Add(this.GrpNamedEntities);
			this.TabNamedEntities.Controls.Add(this.listNamedEntities);
			this.TabNamedEntities.Location = new System.Drawing.Point(4, 22);
			this.TabNamedEntities.Name = "TabNamedEntities";
			this.TabNamedEntities.Size = new System.Drawing.Size(352, 318);
			this.TabNamedEntities.TabIndex = 4;
			this.TabNamedEntities.Text = "Named Entities";
			// 
			// GrpNamedEntities
			// 
			this.GrpNamedEntities.Controls.Add(this.label10);
			this.GrpNamedEntities.Controls.Add(this.NamedEntitiesAltMeaning);
			this.GrpNamedEntities.Controls.Add(this.label7);
			this.GrpNamedEntities.Controls.Add(this.NamedEntitiesUpdate);
			this.GrpNamedEntities.Controls.Add(this.NamedEntitiesThisInstance);
			this.GrpNamedEntities.Controls.Add(this.NamedEntitiesDictItem);
			this.GrpNamedEntities.Controls.Add(this.NamedEntitiesDNT);
			this.GrpNamedEntities.Location = new System.Drawing.Point(144, 7);
			this.GrpNamedEntities.Name = "GrpNamedEntities";
			this.GrpNamedEntities.Size = new System.Drawing.Size(200, 304);
			this.GrpNamedEntities.TabIndex = 3;
			this.GrpNamedEntities.TabStop = false;
			this.GrpNamedEntities.Text = "Word X of Y";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 24);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(128, 23);
			this.label10.TabIndex = 8;
			this.label10.Text = "English to French";
			// 
			// NamedEntitiesAltMeaning
			// 
			this.NamedEntitiesAltMeaning.Enabled = false;
			this.NamedEntitiesAltMeaning.Location = new System.Drawing.Point(16, 192);
			this.NamedEntitiesAltMeaning.Name = "NamedEntitiesAltMeaning";
			this.NamedEntitiesAltMeaning.Size = new System.Drawing.Size(176, 20);
			this.NamedEntitiesAltMeaning.TabIndex = 7;
			this.NamedEntitiesAltMeaning.Text = "";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 168);
			this.label7.Name = "label7";
			this.label7.TabIndex = 6;
			this.label7.Text = "Alt Meaning";
			// 
			// NamedEntitiesUpdate
			// 
			this.NamedEntitiesUpdate.Enabled = false;
			this.NamedEntitiesUpdate.Location = new System.Drawing.Point(32, 224);
			this.NamedEntitiesUpdate.Name = "NamedEntitiesUpdate";
			this.NamedEntitiesUpdate.TabIndex = 3;
			this.NamedEntitiesUpdate.Text = "Update";
			// 
			// NamedEntitiesThisInstance
			// 
			this.NamedEntitiesThisInstance.Location = new System.Drawing.Point(8, 72);
			this.NamedEntitiesThisInstance.Name = "NamedEntitiesThisInstance";
			this.NamedEntitiesThisInstance.Size = new System.Drawing.Size(144, 24);
			this.NamedEntitiesThisInstance.TabIndex = 2;
			this.NamedEntitiesThisInstance.Text = "DNT this Instance";
			// 
			// NamedEntitiesDictItem
			// 
			this.NamedEntitiesDictItem.Location = new System.Drawing.Point(8, 120);
			this.NamedEntitiesDictItem.Name = "NamedEntitiesDictItem";
			this.NamedEntitiesDictItem.Size = new System.Drawing.Size(136, 24);
			this.NamedEntitiesDictItem.TabIndex = 1;
			this.NamedEntitiesDictItem.Text = "Add as Dict Item";
			this.NamedEntitiesDictItem.CheckedChanged += new System.EventHandler(this.NamedEntitiesDictItem_CheckedChanged);
			// 
			// NamedEntitiesDNT
			// 
			this.NamedEntitiesDNT.Location = new System.Drawing.Point(8, 96);
			this.NamedEntitiesDNT.Name = "NamedEntitiesDNT";
			this.NamedEntitiesDNT.TabIndex = 0;
			this.NamedEntitiesDNT.Text = "Add as DNT";
			this.NamedEntitiesDNT.CheckedChanged += new System.EventHandler(this.NamedEntitiesDNT_CheckedChanged);
			// 
			// listNamedEntities
			// 
			this.listNamedEntities.Items.AddRange(new object[] {
																   "Company"});
			this.listNamedEntities.Location = new System.Drawing.Point(8, 7);
			this.listNamedEntities.Name = "listNamedEntities";
			this.listNamedEntities.Size = new System.Drawing.Size(128, 303);
			this.listNamedEntities.TabIndex = 2;
			this.listNamedEntities.SelectedIndexChanged += new System.EventHandler(this.listNamedEntities_SelectedIndexChanged);
			// 
			// TabProperties
			// 
			this.TabProperties.Controls.Add(this.button11);
			this.TabProperties.Controls.Add(this.CmbPropDictionary);
			this.TabProperties.Controls.Add(this.label20);
			this.TabProperties.Controls.Add(this.CmbPropNamedEntitiesForeColor);
			this.TabProperties.Controls.Add(this.CmbPropNamedEntitiesBackColor);
			this.TabProperties.Controls.Add(this.CmbPropWAMForeColor);
			this.TabProperties.Controls.Add(this.CmbPropWAMBackColor);
			this.TabProperties.Controls.Add(this.CmbPropNFWForeColor);
			this.TabProperties.Controls.Add(this.CmbPropNFWBackColor);
			this.TabProperties.Controls.Add(this.CmbPropDNTForeColor);
			this.TabProperties.Controls.Add(this.CmbPropDNTBackColor);
			this.TabProperties.Controls.Add(this.CmbDictForeColor);
			this.TabProperties.Controls.Add(this.label19);
			this.TabProperties.Controls.Add(this.ChkAutoDetect);
			this.TabProperties.Controls.Add(this.CmDictBackColor);
			this.TabProperties.Controls.Add(this.label18);
			this.TabProperties.Controls.Add(this.label17);
			this.TabProperties.Controls.Add(this.label16);
			this.TabProperties.Controls.Add(this.label14);
			this.TabProperties.Controls.Add(this.label15);
			this.TabProperties.Controls.Add(this.label13);
			this.TabProperties.Controls.Add(this.label12);
			this.TabProperties.Location = new System.Drawing.Point(4, 22);
			this.TabProperties.Name = "TabProperties";
			this.TabProperties.Size = new System.Drawing.Size(352, 318);
			this.TabProperties.TabIndex = 5;
			this.TabProperties.Text = "Properties";
			// 
			// button11
			// 
			this.button11.Location = new System.Drawing.Point(80, 288);
			this.button11.Name = "button11";
			this.button11.TabIndex = 23;
			this.button11.Text = "Update";
			// 
			// CmbPropDictionary
			// 
			this.CmbPropDictionary.Items.AddRange(new object[] {
																   "MSD",
																   "USD",
																   "CSD",
																   "DSD"});
			this.CmbPropDictionary.Location = new System.Drawing.Point(136, 224);
			this.CmbPropDictionary.Name = "CmbPropDictionary";
			this.CmbPropDictionary.Size = new System.Drawing.Size(80, 21);
			this.CmbPropDictionary.TabIndex = 22;
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(16, 224);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(104, 23);
			this.label20.TabIndex = 21;
			this.label20.Text = "Default Dictionary";
			// 
			// CmbPropNamedEntitiesForeColor
			// 
			this.CmbPropNamedEntitiesForeColor.Items.AddRange(new object[] {
																			   "Black",
																			   "Blue",
																			   "Yellow",
																			   "Red",
																			   "Green",
																			   "Turquoise",
																			   "DarkBlue",
																			   "DarkRed",
																			   "BrightGreen",
																			   "Gray25",
																			   "Gray50",
																			   "Teal",
																			   "Pink",
																			   "DarkYellow",
																			   "None"});
			this.CmbPropNamedEntitiesForeColor.Location = new System.Drawing.Point(200, 184);
			this.CmbPropNamedEntitiesForeColor.Name = "CmbPropNamedEntitiesForeColor";
			this.CmbPropNamedEntitiesForeColor.Size = new System.Drawing.Size(80, 21);
			this.CmbPropNamedEntitiesForeColor.TabIndex = 20;
			// 
			// CmbPropNamedEntitiesBackColor
			// 
			this.CmbPropNamedEntitiesBackColor.Items.AddRange(new object[] {
																			   "Black",
																			   "Blue",
																			   "Yellow",
																			   "Red",
																			   "Green",
																			   "Turquoise",
																			   "DarkBlue",
																			   "DarkRed",
																			   "BrightGreen",
																			   "Gray25",
																			   "Gray50",
																			   "Teal",
																			   "Pink",
																			   "DarkYellow",
																			   "None"});
			this.CmbPropNamedEntitiesBackColor.Location = new System.Drawing.Point(88, 184);
			this.CmbPropNamedEntitiesBackColor.Name = "CmbPropNamedEntitiesBackColor";
			this.CmbPropNamedEntitiesBackColor.Size = new System.Drawing.Size(80, 21);
			this.CmbPropNamedEntitiesBackColor.TabIndex = 19;
			// 
			// CmbPropWAMForeColor
			// 
			this.CmbPropWAMForeColor.Items.AddRange(new object[] {
																	 "Black",
																	 "Blue",
																	 "Yellow",
																	 "Red",
																	 "Green",
																	 "Turquoise",
																	 "DarkBlue",
																	 "DarkRed",
																	 "BrightGreen",
																	 "Gray25",
																	 "Gray50",
																	 "Teal",
																	 "Pink",
																	 "DarkYellow",
																	 "None"});
			this.CmbPropWAMForeColor.Location = new System.Drawing.Point(200, 152);
			this.CmbPropWAMForeColor.Name = "CmbPropWAMForeColor";
			this.CmbPropWAMForeColor.Size = new System.Drawing.Size(80, 21);
			this.CmbPropWAMForeColor.TabIndex = 18;
			// 
			// CmbPropWAMBackColor
			// 
			this.CmbPropWAMBackColor.Items.AddRange(new object[] {
																	 "Black",
																	 "Blue",
																	 "Yellow",
																	 "Red",
																	 "Green",
																	 "Turquoise",
																	 "DarkBlue",
																	 "DarkRed",
																	 "BrightGreen",
																	 "Gray25",
																	 "Gray50",
																	 "Teal",
																	 "Pink",
																	 "DarkYellow",
																	 "None"});
			this.CmbPropWAMBackColor.Location = new System.Drawing.Point(88, 152);
			this.CmbPropWAMBackColor.Name = "CmbPropWAMBackColor";
			this.CmbPropWAMBackColor.Size = new System.Drawing.Size(80, 21);
			this.CmbPropWAMBackColor.TabIndex = 17;
			// 
			// CmbPropNFWForeColor
			// 
			this.CmbPropNFWForeColor.Items.AddRange(new object[] {
																	 "Black",
																	 "Blue",
																	 "Yellow",
																	 "Red",
																	 "Green",
																	 "Turquoise",
																	 "DarkBlue",
																	 "DarkRed",
																	 "BrightGreen",
																	 "Gray25",
																	 "Gray50",
																	 "Teal",
																	 "Pink",
																	 "DarkYellow",
																	 "None"});
			this.CmbPropNFWForeColor.Location = new System.Drawing.Point(200, 120);
			this.CmbPropNFWForeColor.Name = "CmbPropNFWForeColor";
			this.CmbPropNFWForeColor.Size = new System.Drawing.Size(80, 21);
			this.CmbPropNFWForeColor.TabIndex = 16;
			// 
			// CmbPropNFWBackColor
			// 
			this.CmbPropNFWBackColor.Items.AddRange(new object[] {
																	 "Black",
																	 "Blue",
																	 "Yellow",
																	 "Red",
																	 "Green",
																	 "Turquoise",
																	 "DarkBlue",
																	 "DarkRed",
																	 "BrightGreen",
																	 "Gray25",
																	 "Gray50",
																	 "Teal",
																	 "Pink",
																	 "DarkYellow",
																	 "None"});
			this.CmbPropNFWBackColor.Location = new System.Drawing.Point(88, 120);
			this.CmbPropNFWBackColor.Name = "CmbPropNFWBackColor";
			this.CmbPropNFWBackColor.Size = new System.Drawing.Size(80, 21);
			this.CmbPropNFWBackColor.TabIndex = 15;
			// 
			// CmbPropDNTForeColor
			// 
			this.CmbPropDNTForeColor.Items.AddRange(new object[] {
																	 "Black",
																	 "Blue",
																	 "Yellow",
																	 "Red",
																	 "Green",
																	 "Turquoise",
																	 "DarkBlue",
																	 "DarkRed",
																	 "BrightGreen",
																	 "Gray25",
																	 "Gray50",
																	 "Teal",
																	 "Pink",
																	 "DarkYellow",
																	 "None"});
			this.CmbPropDNTForeColor.Location = new System.Drawing.Point(200, 88);
			this.CmbPropDNTForeColor.Name = "CmbPropDNTForeColor";
			this.CmbPropDNTForeColor.Size = new System.Drawing.Size(80, 21);
			this.CmbPropDNTForeColor.TabIndex = 14;
			// 
			// CmbPropDNTBackColor
			// 
			this.CmbPropDNTBackColor.Items.AddRange(new object[] {
																	 "Black",
																	 "Blue",
																	 "Yellow",
																	 "Red",
																	 "Green",
																	 "Turquoise",
																	 "DarkBlue",
																	 "DarkRed",
																	 "BrightGreen",
																	 "Gray25",
																	 "Gray50",
																	 "Teal",
																	 "Pink",
																	 "DarkYellow",
																	 "None"});
			this.CmbPropDNTBackColor.Location = new System.Drawing.Point(88, 88);
			this.CmbPropDNTBackColor.Name = "CmbPropDNTBackColor";
			this.CmbPropDNTBackColor.Size = new System.Drawing.Size(80, 21);
			this.CmbPropDNTBackColor.TabIndex = 13;
			// 
			// CmbDictForeColor
			// 
			this.CmbDictForeColor.Items.AddRange(new object[] {
																  "Black",
																  "Blue",
																  "Yellow",
																  "Red",
																  "Green",
																  "Turquoise",
																  "DarkBlue",
																  "DarkRed",
																  "BrightGreen",
																  "Gray25",
																  "Gray50",
																  "Teal",
																  "Pink",
																  "DarkYellow",
																  "None"});
			this.CmbDictForeColor.Location = new System.Drawing.Point(200, 56);
			this.CmbDictForeColor.Name = "CmbDictForeColor";
			this.CmbDictForeColor.Size = new System.Drawing.Size(80, 21);
			this.CmbDictForeColor.TabIndex = 12;
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(200, 16);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(72, 24);
			this.label19.TabIndex = 11;
			this.label19.Text = "ForeGround Colour";
			// 
			// ChkAutoDetect
			// 
			this.ChkAutoDetect.Location = new System.Drawing.Point(16, 256);
			this.ChkAutoDetect.Name = "ChkAutoDetect";
			this.ChkAutoDetect.Size = new System.Drawing.Size(144, 24);
			this.ChkAutoDetect.TabIndex = 9;
			this.ChkAutoDetect.Text = "Auto detect Words";
			// 
			// CmDictBackColor
			// 
			this.CmDictBackColor.Items.AddRange(new object[] {
																 "Black",
																 "Blue",
																 "Yellow",
																 "Red",
																 "Green",
																 "Turquoise",
																 "DarkBlue",
																 "DarkRed",
																 "BrightGreen",
																 "Gray25",
																 "Gray50",
																 "Teal",
																 "Pink",
																 "DarkYellow",
																 "None"});
			this.CmDictBackColor.Location = new System.Drawing.Point(88, 56);
			this.CmDictBackColor.Name = "CmDictBackColor";
			this.CmDictBackColor.Size = new System.Drawing.Size(80, 21);
			this.CmDictBackColor.TabIndex = 8;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(96, 16);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(72, 24);
			this.label18.TabIndex = 6;
			this.label18.Text = "BackGround Colour";
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(16, 184);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(64, 32);
			this.label17.TabIndex = 5;
			this.label17.Text = "Named Entities";
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(408, 192);
			this.label16.Name = "label16";
			this.label16.TabIndex = 4;
			this.label16.Text = "label16";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(16, 152);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(56, 23);
			this.label14.TabIndex = 3;
			this.label14.Text = "WAMs";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(16, 120);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(56, 23);
			this.label15.TabIndex = 2;
			this.label15.Text = "NFWs";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(16, 88);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(56, 23);
			this.label13.TabIndex = 1;
			this.label13.Text = "DNTs";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(16, 56);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(56, 23);
			this.label12.TabIndex = 0;
			this.label12.Text = "Dict Items";
			// 
			// BtnPrev
			// 
			this.BtnPrev.Location = new System.Drawing.Point(216, 360);
			this.BtnPrev.Name = "BtnPrev";
			this.BtnPrev.Size = new System.Drawing.Size(40, 24);
			this.BtnPrev.TabIndex = 4;
			this.BtnPrev.Text = "Prev";
			this.BtnPrev.Click += new System.EventHandler(this.BtnPrev_Click);
			// 
			// BtnNext
			// 
			this.BtnNext.Location = new System.Drawing.Point(256, 360);
			this.BtnNext.Name = "BtnNext";
			this.BtnNext.Size = new System.Drawing.Size(40, 24);
			this.BtnNext.TabIndex = 3;
			this.BtnNext.Text = "Next";
			this.BtnNext.Click += new System.EventHandler(this.BtnNext_Click);
			// 
			// BtnLast
			// 
			this.BtnLast.Location = new System.Drawing.Point(296, 360);
			this.BtnLast.Name = "BtnLast";
			this.BtnLast.Size = new System.Drawing.Size(40, 24);
			this.BtnLast.TabIndex = 5;
			this.BtnLast.Text = "Last";
			this.BtnLast.Click += new System.EventHandler(this.BtnLast_Click);
			// 
			// BtnFirst
			// 
			this.BtnFirst.Location = new System.Drawing.Point(176, 360);
			this.BtnFirst.Name = "BtnFirst";
			this.BtnFirst.Size = new System.Drawing.Size(40, 24);
			this.BtnFirst.TabIndex = 6;
			this.BtnFirst.Text = "First";
			this.BtnFirst.Click += new System.EventHandler(this.BtnFirst_Click);
			// 
			// CmbDictionary
			// 
			this.CmbDictionary.Items.AddRange(new object[] {
															   "USD",
															   "MSD",
															   "CSD",
															   "DSD"});
			this.CmbDictionary.Location = new System.Drawing.Point(112, 360);
			this.CmbDictionary.Name = "CmbDictionary";
			this.CmbDictionary.Size = new System.Drawing.Size(56, 21);
			this.CmbDictionary.TabIndex = 7;
			this.CmbDictionary.SelectedIndexChanged += new System.EventHandler(this.CmbDictionary_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 360);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.TabIndex = 8;
			this.label1.Text = "Select Dictionary";
			// 
			// BtnCancel
			// 
			this.BtnCancel.Location = new System.Drawing.Point(168, 392);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.TabIndex = 9;
			this.BtnCancel.Text = "Cancel";
			this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "C:\\Talnolia\\WORDnew.chm";
			// 
			// Review
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(362, 431);
			this.Controls.Add(this.BtnCancel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.CmbDictionary);
			this.Controls.Add(this.BtnFirst);
			this.Controls.Add(this.BtnLast);
			this.Controls.Add(this.BtnPrev);
			this.Controls.Add(this.BtnNext);
			this.Controls.Add(this.TabReview);
			this.Controls.Add(this.BtnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.helpProvider1.SetHelpKeyword(this, "Review_Manager_DNT.htm");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.helpProvider1.SetHelpString(this, "Review_Manager_DNT.htm");
			this.Location = new System.Drawing.Point(650, 0);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Review";
			this.helpProvider1.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Talnolia  Review";
			this.Load += new System.EventHandler(this.Review_Load);
			this.Closed += new System.EventHandler(this.Review_Closed);
			this.TabReview.ResumeLayout(false);
			this.TabItems.ResumeLayout(false);
			this.grpDictItems.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.TabDNTs.ResumeLayout(false);
			this.GrpDNT.ResumeLayout(false);
			this.TabNFWs.ResumeLayout(false);
			this.GrpNFW.ResumeLayout(false);
			this.TabWAMs.ResumeLayout(false);
			this.GrpWAM.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.TabNamedEntities.ResumeLayout(false);
			this.GrpNamedEntities.ResumeLayout(false);
			this.TabProperties.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
		private void _BtnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Searches forward from the end of the current selection to the end of the document. With
		/// a match selected at 40..48, the range is 48..end, so the next occurrence gets selected.
		/// With no item selected in the active list, SelectedItem is null and the resulting
		/// exception is shown in the message box below.
		/// </summary>
		private void BtnNext_Click(object sender, System.EventArgs e)
		{
			try
			{
				start = _ObjWordApplication.Selection.End;
				end=this._ObjWordApplication.ActiveDocument.Content.End;
				// Indices follow the order pages are added to TabReview (Dict Items, DNTs, NFWs,
				// WAMs, Named Entities, Properties), not their TabIndex values. When the
				// constructor removes NFWs and WAMs, Named Entities moves to index 2 and
				// Properties to 3, so those later pages are matched by reference.
				if(TabReview.SelectedIndex==0)
				{
					this.search(this.ListDictItems.SelectedItem.ToString(),start,end,true);
				}
				else if(TabReview.SelectedIndex==1)
				{
					this.search(this.ListDNT.SelectedItem.ToString(),start,end,true);
				}
				else if (TabReview.SelectedTab==TabNFWs)
				{
					this.search(this.ListNFW.SelectedItem.ToString(),start,end,true);
				}
				else if(TabReview.SelectedTab==TabWAMs)
				{
					this.search(this.listWAM.SelectedItem.ToString(),start,end,true);
				}
				else if(TabReview.SelectedTab==TabNamedEntities)
				{
					this.search(this.listNamedEntities.SelectedItem.ToString(),start,end,true);
				}
				// Runs after the search so the alternatives follow the newly selected word; if
				// nothing was found, the selection and therefore the list stay as before.
				this.PopulateMeaning();
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message,"[Talnolia]");
			}
		}

		private void TabReview_TabIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void TabReview_Click(object sender, System.EventArgs e)
		{
			
		}	

		/// <summary>
		/// Review_Load sets the first entry here while the Dict Items page is active, so that first
		/// LoadList call matches no page and clears nothing.
		/// </summary>
		private void CmbDictionary_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		  try
		  {				
			  //--Loading the Dictionary list
				if(this.CmbDictionary.SelectedIndex>=0)
				{
					this.LoadList(CmbDictionary.SelectedItem.ToString());				
				}			
				
				// Copy buttons are set per dictionary only on the DNTs page. MSD enables copying
				// to USD alone; USD, CSD and DSD disable both; CSD and DSD also lock the add and
				// delete controls. Choosing USD or MSD later does not unlock those again;
				// DNTThisInstance_CheckedChanged re-enables the add controls when unchecked.
				if(this.TabReview.SelectedTab.Text.Trim().Equals("DNTs"))
				{
					if(this.CmbDictionary.SelectedItem.ToString().Trim().Equals("USD"))
					{						
						this.CopyToMSD.Enabled=false;
						this.CopyToUSD.Enabled=false;
					}
					if(this.CmbDictionary.SelectedItem.ToString().Trim().Equals("MSD"))
					{						
						this.CopyToMSD.Enabled=false;
						this.CopyToUSD.Enabled=true;
					}
					if(this.CmbDictionary.SelectedItem.ToString().Trim().Equals("CSD"))
					{
						this.CopyToMSD.Enabled=false;
						this.CopyToUSD.Enabled=false;
						this.DeleteDNT.Enabled=false;
						this.TxtDnt.Enabled=false;
						this.BtnAddDNT.Enabled=false;
					}
					if(this.CmbDictionary.SelectedItem.ToString().Trim().Equals("DSD"))
					{
						this.CopyToMSD.Enabled=false;
						this.CopyToUSD.Enabled=false;
						this.DeleteDNT.Enabled=false;
						this.TxtDnt.Enabled=false;
						this.BtnAddDNT.Enabled=false;
					}
				}
		  }
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message,"[Talnolia]");
			}			
		}
			
		private void _DisplayError(string pMessage)
		{			
			try
			{
				MessageBox.Show(pMessage);
			}
			catch
			{
				MessageBox.Show(pMessage);
			}
		}
		/// <summary>
		/// Read an xml file into a delimited string, using '|' delimiters, using an xpath to select the nodes
		/// </summary>
		/// <param name="XmlFile"></param>
		/// <param name="NodeName"></param>
		/// <returns></returns>
		public string ReadValuesIntoList(string XmlFile, string NodeName)
		{						
			// A missing file raises FileNotFoundException inside the try, so every failure is
			// shown in a box and then rethrown to the caller. With XmlResolver null, the document
			// does not fetch external resources such as a referenced DTD.
			try
			{
				if (File.Exists(XmlFile))
				{
					XmlDocument doc = new XmlDocument();
					doc.XmlResolver = null;
					doc.Load(XmlFile);
                    System.Text.StringBuilder builder = new System.Text.StringBuilder();
					XPathNavigator nav = doc.CreateNavigator();						
						
					// NodeName is an XPath expression, and each matched node contributes its
					// string value. A separator is added only once the built text is non-blank
					// after trimming: nodes "a", "b" give "a|b", while nodes "", "b" give just
					// "b".
					XPathNodeIterator it = nav.Select(NodeName);
					while(it.MoveNext())
					{
						if(builder.ToString().Trim().Equals(""))
						{
							builder.Append(it.Current.ToString());
						}
						else
						{
							builder.Append("|"+it.Current.ToString());
						}
					}
					//--Return a string seaparting tokens by '|'
					return builder.ToString();
				}
				FileNotFoundException notFound = new FileNotFoundException();
				throw notFound;									
				
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message,"[Talnolia]");
				throw ex;
			}
		}

		private void label3_Click(object sender, System.EventArgs e)
		{
		
		}
		
		// NFWS
		private void OptDNT_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// On the NFW page, both the DNT option and the dict item option unlock the
				// alternative meaning box and the Update button. OptDNTInstance has an empty
				// handler, so choosing it unchecks these two within the group, and their handlers
				// disable the controls.
				if(OptDNT.Checked)
				{
					this.TxtNFWAltMeaning.Enabled=true;
					this.BtnUpdateNFWs.Enabled=true;
				}
				else
				{
					this.TxtNFWAltMeaning.Enabled=false;
					this.BtnUpdateNFWs.Enabled=false;
				}
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message,"[Talnolia]");
			}
		}

		private void OptDNTInstance_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		private void listWAM_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				
				ListWAMAltMeanings.Items.Clear();
				// Alternatives are fixed strings for the first WAM only; any other entry leaves
				// the list empty.
				if(this.listWAM.SelectedIndex==0)
				{
					ListWAMAltMeanings.Items.Add("Broken Glass");
					ListWAMAltMeanings.Items.Add("Operating System");
					ListWAMAltMeanings.Items.Add("Opening");
				}
				// The assign buttons stay off until an alternative is picked, which
				// ListWAMMeanings_SelectedIndexChanged handles.
				this.WAMAssignToInstance.Enabled=false;
				this.WAMAssignToAll.Enabled=false;
				this._SearchAndHighlight(listWAM.SelectedItem.ToString());
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message,"[Talnolia]");
			}
		}
		// Dict Items
		
		private void ListDictItems_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{				
				this.ListDictAltMeanings.Items.Clear();	
				// Highlighting must come before PopulateMeaning. PopulateMeaning reads Word's
				// selection, which the search inside _SearchAndHighlight moves onto the first
				// match at or after the caret.
				this._SearchAndHighlight(this.ListDictItems.SelectedItem.ToString());
				this.BtnDictItemsAssignToAll.Enabled		=false;
				this.BtnDictItemsAssignToInstance.Enabled	=false;
				PopulateMeaning();
				this.grpDictItems.Text= this.ListDictItems.SelectedItem.ToString() +"  occurence X of "+ _count;
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message,"[Talnolia]");
			}
		}

		public void LoadList(string Variable)
		{
			try
			{
				// Identifies the page by its trimmed, lower-cased tab text and empties that page's
				// list; the Dict Items and Properties pages match no branch. Unchecking
				// DNTThisInstance first runs its handler, which also re-enables the DNT add
				// controls.
				if(this.TabReview.SelectedTab.Text.Trim().ToLower().Equals("dnts"))
				{
					DNTThisInstance.Checked=false;			
					this.ListDNT.Items.Clear();
				}
				else if(this.TabReview.SelectedTab.Text.Trim().ToLower().Equals("nfws"))
				{						
					this.ListNFW.Items.Clear();
				}		
				else if(this.TabReview.SelectedTab.Text.Trim().ToLower().Equals("wams"))
				{						
					this.listWAM.Items.Clear();
				}		
				else if(this.TabReview.SelectedTab.Text.Trim().ToLower().Equals("named entities"))
				{						
					this.listNamedEntities.Items.Clear();
				}		
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message,"[Talnolia]");
			}
		}
		private void _SearchAndHighlight(string TextToBeSearched)
		{
			try
			{
				
				// Remembers the caret so it can be restored after the helper call and used as the
				// start of the search.
				temp =this._ObjWordApplication.Selection.End ;
				// Earlier highlighting is removed before a new term is marked.
				// deleteCountVariables then deletes the counter if DeHighlight left it at "0", so
				// the Add below creates it afresh.
				if(DirtyFlag)
				{
					this.DeHighlight(VariableName);
					this.deleteCountVariables(VariableName);
					DirtyFlag=false;
				}
				objRef="0";
				// The counter starts at "0" for the new term; DeHighlight reads it later to know
				// how many entries to clear.
				this._ObjWordApplication.ActiveDocument.Variables.Add(VariableName,ref objRef);
				
				
				// Passes the whole document content, the turquoise highlight index and the counter
				// name to the helper. DirtyFlag is set right after, so later cleanup knows there
				// is something to undo.
				_TransWord.SearchInRange(TextToBeSearched,this._ObjWordApplication.ActiveDocument.Content,Word.WdColorIndex.wdTurquoise,VariableName,this._ObjWordApplication.ActiveDocument);
				
				DirtyFlag=true;	
				// Collapsing the selection to the saved point and searching from there to the
				// document end selects the first occurrence at or after where the caret was.
				this._ObjWordApplication.Selection.Start=temp;
				this._ObjWordApplication.Selection.End=temp;
				
				start=temp;
				end=this._ObjWordApplication.ActiveDocument.Content.End;
				this.search(TextToBeSearched,start,end,true);
				this._ObjWordApplication.ScreenRefresh();
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message,"[Talnolia]");
			}
		}
		private void BtnFirst_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A whole-document range searched forward selects the first occurrence.
				start=this._ObjWordApplication.ActiveDocument.Content.Start;
				end=this._ObjWordApplication.ActiveDocument.Content.End;
				if(TabReview.SelectedIndex==0)
				{
					this.search(this.ListDictItems.SelectedItem.ToString(),start,end,true);
				}
				else if(TabReview.SelectedIndex==1)
				{
					this.search(this.ListDNT.SelectedItem.ToString(),start,end,true);
				}
				else if(TabReview.SelectedTab==TabNFWs)
				{
					this.search(this.ListNFW.SelectedItem.ToString(),start,end,true);
				}
				else if(TabReview.SelectedTab==TabWAMs)
				{
					this.search(this.listWAM.SelectedItem.ToString(),start,end,true);
				}
				else if(TabReview.SelectedTab==TabNamedEntities)
				{
					this.search(this.listNamedEntities.SelectedItem.ToString(),start,end,true);
				}
				this.PopulateMeaning();
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message,"[Talnolia]");
			}
		}

		private void BtnLast_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Same whole-document range, but Forward is false, so the search runs back from
				// the end and selects the last occurrence.
				start=this._ObjWordApplication.ActiveDocument.Content.Start;
				end=this._ObjWordApplication.ActiveDocument.Content.End;
				if(TabReview.SelectedIndex==0)
				{
					this.search(this.ListDictItems.SelectedItem.ToString(),start,end,false);
				}
				else if(TabReview.SelectedIndex==1)
				{
					this.search(this.ListDNT.SelectedItem.ToString(),start,end,false);
				}
				else if(TabReview.SelectedTab==TabNFWs)
				{
					this.search(this.ListNFW.SelectedItem.ToString(),start,end,false);
				}
				else if(TabReview.SelectedTab==TabWAMs)
				{
					this.search(this.listWAM.SelectedItem.ToString(),start,end,false);
				}
				else if(TabReview.SelectedTab==TabNamedEntities)
				{
					this.search(this.listNamedEntities.SelectedItem.ToString(),start,end,false);
				}
				this.PopulateMeaning();
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message,"[Talnolia]");
			}
		}

		public void PopulateMeaning()
		{
			try
			{
				// Compares the trimmed, lower-cased selection text with three fixed words; any
				// other text leaves the list empty. The meanings are literal strings.
				ListDictAltMeanings.Items.Clear();
				if(_ObjWordApplication.Selection.Text.Trim().ToLower().Equals("language"))
				{
					ListDictAltMeanings.Items.Add("method of communication");
					ListDictAltMeanings.Items.Add("means of programming");
				}
				if(_ObjWordApplication.Selection.Text.Trim().ToLower().Equals("phrase"))
				{
					ListDictAltMeanings.Items.Add("set of words");
					ListDictAltMeanings.Items.Add("part of a sentence");
				}
				if(_ObjWordApplication.Selection.Text.Trim().ToLower().Equals("company"))
				{
					ListDictAltMeanings.Items.Add("group of people");
					ListDictAltMeanings.Items.Add("organisation");
				}
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message,"[Talnolia]");
			}
		}

		private void BtnPrev_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Searches backward from the document start up to the start of the current
				// selection. With a match selected at 120..128, the range 0..120 yields the
				// nearest earlier occurrence.
				start=this._ObjWordApplication.ActiveDocument.Content.Start;
				end=this._ObjWordApplication.Selection.Start;
				if(TabReview.SelectedIndex==0)
				{
					this.search(this.ListDictItems.SelectedItem.ToString(),start,end,false);
				}
				else if(TabReview.SelectedIndex==1)
				{
					this.search(this.ListDNT.SelectedItem.ToString(),start,end,false);
				}
				else if(TabReview.SelectedTab==TabNFWs)
				{
					this.search(this.ListNFW.SelectedItem.ToString(),start,end,false);
				}
				else if(TabReview.SelectedTab==TabWAMs)
				{
					this.search(this.listWAM.SelectedItem.ToString(),start,end,false);
				}
				else if(TabReview.SelectedTab==TabNamedEntities)
				{
					this.search(this.listNamedEntities.SelectedItem.ToString(),start,end,false);
				}
				this.PopulateMeaning();
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message,"[Talnolia]");
			}
		}

		public void search(string FindText,int StartRange,int EndRange,bool Forward)
		{
			try
			{
				
				object NullValue		= new object();
				object CollapseDirection= new object();

				// Document.Range takes its bounds as ref object, so the ints are boxed first.
				object startRange= new object();
				startRange=StartRange;
				object endRange= new object();
				endRange=EndRange;
				
				Word.Range rg;
				rg=this._ObjWordApplication.ActiveDocument.Range(ref startRange, ref endRange);
				
				rg.Find.Text = FindText;
				rg.Find.Forward = true;
				rg.Find.MatchCase = false;
				// The Execute call below passes its own MatchCase, MatchWholeWord and direction
				// arguments, so the Forward parameter decides the direction despite this setting.
				rg.Find.MatchWholeWord = true;

				// Records the range start in the shared field.
				start=rg.Start;
				objFindText=FindText;
				
				objTrue=true;
				objFalse=false;
				object objForward=new object();
				objForward=Forward;
				objReplaceWith=FindText;
				// Positional arguments follow Find.Execute: the text; MatchCase false;
				// MatchWholeWord true; no wildcards, sounds-like or word forms; the requested
				// direction; Wrap false (stop at the range end); Format true; then the same text
				// as replacement with Replace false, so nothing is replaced.
				rg.Find.Execute(ref objFindText ,ref objFalse ,ref objTrue ,ref objFalse ,ref objFalse ,ref objFalse , ref objForward , ref objFalse ,ref objTrue , ref objReplaceWith ,ref objFalse , ref objFalse , ref objFalse , ref objFalse , ref objFalse	);
				// On success Find narrows rg to the match, and Select moves Word's selection
				// there; otherwise the selection is left untouched.
				if(rg.Find.Found)
				{
					rg.Select();
				}
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message,"[Talnolia]");
			}
		}

		public void deleteCountVariables(string VariableName)
		{
			try
			{
				Word.Variable  variable;
				variable= _TransWord._GetVariable(this._ObjWordApplication.ActiveDocument,VariableName);
				// The counter is removed only when it reads "0"; any other value keeps it in the
				// document.
				if(variable.Value=="0")
				{
					_TransWord._GetVariable(this._ObjWordApplication.ActiveDocument,VariableName).Delete();
				}
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message,"[Talnolia]");
			}
		}
		public void DeleteBookmark(string BookmarkName )
		{
			try
			{
				// Looks up the bookmark through the helper and deletes it; errors are shown in an
				// untitled box.
				_TransWord._GetBookMark(this._ObjWordApplication.ActiveDocument,BookmarkName).Delete();
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
	
		// DeHighlight the search stuff
		public void DeHighlight(string VariableName)
		{
			try
			{	
				// Screen updating is turned off for the loop and turned back on in both the normal
				// path and the catch.
				this._ObjWordApplication.ScreenUpdating=false;
				// The count is read once, so decrementing the counter inside the loop does not
				// shorten it. For a counter of 3, the loop visits "var0", "var1" and "var2".
				int _Outercount=System.Convert.ToInt32( _TransWord._GetvariableValue(VariableName,this._ObjWordApplication.ActiveDocument));
				string   _BookMark="";
				for(int _outer=0;_outer< _Outercount;_outer++)
				{					
					_BookMark=VariableName+_outer;
					string _variableValue=System.Convert.ToString(_TransWord._GetvariableValue(_BookMark,this._ObjWordApplication.ActiveDocument));
					if(_TransWord._BookmarkExists(_BookMark,this._ObjWordApplication.ActiveDocument))
					{						
						Word.Bookmark _bookmark;
						_bookmark=_TransWord._GetBookMark(this._ObjWordApplication.ActiveDocument,_BookMark);
							
						string[] _Outer ;
						// Each per-entry variable holds '|'-separated items whose second '#' field
						// names a colour for GetColor. For "a#Yellow|b#None", every character is
						// set to Yellow's colour and then to None's, so the last item decides. An
						// item without '#' has no second field, and the exception ends the loop
						// through the catch.
						foreach( string _out in _variableValue.Split('|'))
						{
							_Outer=_out.Split('#');
							// Characters.Item is 1-based, so i runs from 1 to the bookmark's
							// length.
							for(int i=1;i<=_bookmark.Range.End-_bookmark.Range.Start;i++)
							{
								_bookmark.Range.Characters.Item(i).HighlightColorIndex=_TransWord.GetColor(_Outer[1].ToString());
							}
						
						}
						// After the colours are restored, the entry's variable and bookmark are
						// removed and the counter is decremented. An entry whose bookmark no
						// longer exists only loses its variable and decrements the counter.
						_TransWord._DeleteVariable(_BookMark,this._ObjWordApplication.ActiveDocument);
						_TransWord._DeleteBookmark(_BookMark,this._ObjWordApplication.ActiveDocument);
						_TransWord._DecrementVariable(VariableName,this._ObjWordApplication.ActiveDocument);
							
							
					}
					else
					{
						_TransWord._DeleteVariable(_BookMark,this._ObjWordApplication.ActiveDocument);
						_TransWord._DecrementVariable(VariableName,this._ObjWordApplication.ActiveDocument);
					}
					
					
					
				}
				this._ObjWordApplication.ScreenUpdating=true;
			}
			catch(Exception  ex)
			{
				this._ObjWordApplication.ScreenUpdating=true;
				MessageBox.Show(ex.Message);
			}
		}

		private void Review_Load(object sender, System.EventArgs e)
		{
			try
			{
                        
				//--Loading DNT list.		
					
				this.CmbDictionary.SelectedIndex=0;
				// Indices refer to the designer item lists: 1 is "USD" in CmbPropDictionary, 5 is
				// "Turquoise" and 14 is "None" in the colour boxes.
				this.CmbPropDictionary.SelectedIndex=1;
				this.CmDictBackColor.SelectedIndex	=5;
				this.CmbDictForeColor.SelectedIndex=14;
				this.CmbPropDNTBackColor.SelectedIndex=5;
				this.CmbPropDNTForeColor.SelectedIndex=14;				
				this.CmbPropNamedEntitiesBackColor.SelectedIndex=5;
				this.CmbPropNamedEntitiesForeColor.SelectedIndex=14;
				this.CmbPropNFWBackColor.SelectedIndex=5;
				this.CmbPropNFWForeColor.SelectedIndex=14;
				this.CmDictBackColor.SelectedIndex=5;
				this.CmbPropWAMBackColor.SelectedIndex=5;
				this.CmbPropWAMForeColor.SelectedIndex=14;
				// Replaces the fixed help path set in the designer with one under the directory
				// read from the registry.
				helpProvider1.HelpNamespace=CTransRegistry.GetDirectoryNameFromRegistry()+ "/WORDnew.chm";
				}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void OptNFWDictItem_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Same rule as OptDNT: either option on the NFW page unlocks the alternative
				// meaning box and the Update button.
				if(OptNFWDictItem.Checked)
				{
					TxtNFWAltMeaning.Enabled=true;
					BtnUpdateNFWs.Enabled=true;
				}
				else
				{
					TxtNFWAltMeaning.Enabled=false;
					BtnUpdateNFWs.Enabled=false;
				}
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		

		private void DNTThisInstance_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Checked swaps the list for a single fixed entry and locks adding. Unchecked
				// empties the list, unlocks adding and disables both copy buttons.
				if(DNTThisInstance.Checked)
				{
					this.ListDNT.Items.Clear();					
					this.ListDNT.Items.Add("software");					
					this.TxtDnt.Enabled=false;
					this.BtnAddDNT.Enabled=false;
				}
				else
				{
					this.ListDNT.Items.Clear();
					this.TxtDnt.Enabled=true;
					this.BtnAddDNT.Enabled=true;
					this.CopyToMSD.Enabled=false;
					this.CopyToUSD.Enabled=false;
				}
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void ListWAMMeanings_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Picking an alternative unlocks assigning it; listWAM_SelectedIndexChanged locks
				// these again when another WAM is chosen.
				this.WAMAssignToInstance.Enabled=true;
				this.WAMAssignToAll.Enabled=true;
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void ListDNT_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Selecting an item enables both copy buttons whatever dictionary CmbDictionary
				// shows, replacing the per-dictionary settings. When the selection is cleared,
				// SelectedItem is null, and the exception from the highlight call is shown by the
				// catch.
				if(this.ListDNT.SelectedIndex<0)
				{					
					this.CopyToMSD.Enabled=false;
					this.CopyToUSD.Enabled=false;
				}
				else
				{
					this.CopyToMSD.Enabled=true;
					this.CopyToUSD.Enabled=true;
				}
				if(this.ListDNT.Items.Count <=0)
				{					
					this.CopyToMSD.Enabled=false;
					this.CopyToUSD.Enabled=false;
				}
				//--Display the hilighted text
				this._SearchAndHighlight(this.ListDNT.SelectedItem.ToString());
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void NamedEntitiesDNT_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// NamedEntitiesThisInstance has no handler. Choosing it unchecks this option and
				// NamedEntitiesDictItem, and their handlers disable the box and the Update button.
				if(NamedEntitiesDNT.Checked)
				{
					NamedEntitiesAltMeaning.Enabled=true;
					NamedEntitiesUpdate.Enabled=true;					
					
				}
				else
				{
					NamedEntitiesAltMeaning.Enabled=false;
					NamedEntitiesUpdate.Enabled=false;
				}
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void NamedEntitiesDictItem_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(NamedEntitiesDictItem.Checked)
				{
					NamedEntitiesAltMeaning.Enabled=true;
					NamedEntitiesUpdate.Enabled=true;
				}
				else
				{
					NamedEntitiesAltMeaning.Enabled=false;
					NamedEntitiesUpdate.Enabled=false;
				}
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void ListDictAltMeanings_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Picking an alternative unlocks both assign buttons;
				// ListDictItems_SelectedIndexChanged locks them again.
				this.BtnDictItemsAssignToAll.Enabled=true;
				this.BtnDictItemsAssignToInstance.Enabled=true;
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void ListNFW_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Highlights the chosen NFW in the same way as the other lists.
				this._SearchAndHighlight(this.ListNFW.SelectedItem.ToString());
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void listNamedEntities_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				this._SearchAndHighlight(this.listNamedEntities.SelectedItem.ToString());
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void Review_Closed(object sender, System.EventArgs e)
		{
			try
			{
				// Cancel resets DirtyFlag before closing, so its cleanup is not repeated here. The
				// Save button closes without cleanup and leaves that work to this handler.
				if(DirtyFlag)
				{
					this.DeHighlight(VariableName);
					this.deleteCountVariables(VariableName);					
					DirtyFlag=false;
				}
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void BtnCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Cleanup runs before Close, so the Closed handler finds DirtyFlag false; Word is
				// maximized and refreshed afterwards.
				if(DirtyFlag)
				{
					this.DeHighlight(VariableName);
					this.deleteCountVariables(VariableName);
					DirtyFlag=false;
				}
				this.Close();
				_ObjWordApplication.WindowState=Word.WdWindowState.wdWindowStateMaximize;
				_ObjWordApplication.ScreenRefresh();
			}
			catch(Exception  ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void BtnClose_Click(object sender, System.EventArgs e)
		{
			// Handler for the button labelled Save: it restores Word's window and closes, and
			// Review_Closed removes any remaining highlighting.
			_ObjWordApplication.WindowState=Word.WdWindowState.wdWindowStateMaximize;
			_ObjWordApplication.ScreenRefresh();
			this.Close();
		}
		
		private void _LoadNFWs(Stream pStream)
		{
			try
			{
				ListNFW.Items.Clear();
				
				// Rewinds the stream so reading starts at the beginning, whatever position the
				// caller left it at.
				pStream.Position=0;
				XmlDocument _doc=new XmlDocument();
				_doc.XmlResolver=null;
				_doc.Load(pStream);
				XPathNavigator _finalNav=_doc.CreateNavigator();
				
					XPathNodeIterator _finalWalk=	_finalNav.Select(	_finalNav.Compile("//WSD/NFWs/Entry"));
					
					while(_finalWalk.MoveNext())
					{
						// Each Entry under a WSD/NFWs path at any depth adds its Word attribute. A
						// missing attribute yields an empty string, which is still added.
						ListNFW.Items.Add(	_finalWalk.Current.GetAttribute("Word",""));
					}
			}		
			catch(System.Exception ex)
			{
				// Errors travel through _LoadTranslationCheck up to the constructor.
				throw ex;
			}

		}

		private void _LoadTranslationCheck(string pFileName)
		{
			try
			{
				// The file is parsed, written to an in-memory stream and handed on rewound, so
				// _LoadNFWs reads a stream rather than the path. A malformed file throws out to
				// the constructor.
				Stream pStream=new MemoryStream();
				XmlDocument _doc=new XmlDocument();
				_doc.XmlResolver=null;
				_doc.Load(	pFileName);
				
				_doc.Save(	pStream);
				pStream.Position=0;
				_LoadNFWs(pStream);
			}
			catch(System.Exception ex)
			{
				throw ex;
			}
		}

		
	}
		


}
