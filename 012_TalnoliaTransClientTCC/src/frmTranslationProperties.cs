/*
 * Shows and edits the TCC translation settings kept on TransClientUser: service on/off, maximum
 * document size, source and target language, formality, dictionary profile and the multi-mode
 * checkbox. Load fills the source, formality and profile lists first and only then selects the
 * stored values, because selecting a source raises cmbSL_SelectedIndexChanged, which rebuilds the
 * target list and flag images. The service state lives in btnService.Tag as a bool, is flipped by
 * the service button and read by Save. Save writes the controls back to TransClientUser, while
 * Default only resets the controls from CTransConfig, so Save is still needed to keep them.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Xml.XPath;
using System.Data;
using Talnolia.TransClient.Common;
using Talnolia.TransClient.TDM;
using Talnolia.TransClient.TCCCommon;
using static Talnolia.TransClient.TCCCommon.TCCUser;


namespace Talnolia.TransClient.TCC
{
    public partial class frmTranslationProperties : Form
    {
        public frmTranslationProperties()
        {
            InitializeComponent();

        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Lists must be bound before SelectedValue is set, since a value set on an unbound combo
        /// selects nothing. Setting cmbSL.SelectedValue loads that source's targets before
        /// cmbTL.SelectedValue is applied. Any exception shows its message and closes the form.
        /// </summary>
        private void frmTranslationProperties_Load(object sender, EventArgs e)
        {
            try
            {
                this.LoadSourceLanguages();
                this.LoadFormalities();
                this.LoadProfiles();
                // A stored size outside nudSize's range throws here, which sends Load to the catch
                // and closes the form.
                nudSize.Value = Convert.ToInt32(TransClientUser.MaximumSizeOfDocumentToBeTranslatedForTCC);
                cmbSL.SelectedValue = TransClientUser.SourceLanguageForTCC;
                cmbTL.SelectedValue = TransClientUser.TargetLanguageForTCC;
                // true maps to "1" (Formal) and false to "2" (Informal), the values built in
                // LoadFormalities.
                if (TransClientUser.FormalityForTCC)
                {
                    cmbFormality.SelectedValue = "1";
                }
                else
                {
                    cmbFormality.SelectedValue = "2";
                }
                if (TransClientUser.DictionaryProfileForTCC.Length == 0)
                {
                    // This writes "Standard" into the user settings at once, even if Save is never
                    // pressed.
                    TransClientUser.DictionaryProfileForTCC = "Standard";
                }
                // GetProfileGuid returns "0" when no profile has this name, and cmbDP is then left
                // with nothing selected, so Save keeps the stored profile name.
                cmbDP.SelectedValue = GetProfileGuid(TransClientUser.DictionaryProfileForTCC);
                chkAAT.Checked = TransClientUser.MultiModeTranslationForTCC;
                this.SetServiceStatus(TransClientUser.UseTranslationServiceForTCC);
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message);
                this.Close();
            }
        }

        /// <summary>
        /// Filters the user's profiles by name with DataTable.Select and returns the first match's
        /// P_GUID, or "0" when none matches. Quotes are doubled so the filter expression stays
        /// valid: a name like Legal's becomes P_Name='Legal''s'. A null name is treated as empty.
        /// </summary>
        private string GetProfileGuid(string strProfileName)
        {
            CDictionaryProfile oDP;
            try
            {
                string strGUID = "0";
                oDP = new CDictionaryProfile();
                DataSet oDS = oDP.GetProfiles(TransClientUser.EmailAddress);
                string strEscapedName = (strProfileName ?? "").Replace("'", "''");
                DataRow[] oDRs = oDS.Tables[0].Select("P_Name='" + strEscapedName + "'");
                if ((oDRs != null) && (oDRs.Length > 0))
                {
                    strGUID = oDRs[0]["P_GUID"].ToString();
                }
                return strGUID;
            }
            finally
            {
                oDP = null;
            }
        }

        /// <summary>
        /// Tag always ends up a bool, which btnService_Click and btnSave_Click cast directly. The
        /// ImageKey values name entries in imglH2424.
        /// </summary>
        private void SetServiceStatus(bool blnServiceON)
        {
            if (blnServiceON)
            {
                lblIService.ImageKey = "ON.png";
                btnService.Text = "Talnolia service is turned $$T1$$".Replace("$$T1$$", "ON");
                btnService.Tag = true;
            }
            else
            {
                lblIService.ImageKey = "OFF.png";
                btnService.Text = "Talnolia service is turned $$T1$$".Replace("$$T1$$", "OFF");
                btnService.Tag = false;
            }
            return;
        }

        /// <summary>
        /// DataSource is cleared before Items.Clear because Items cannot be changed while bound.
        /// Binding the new list raises SelectedIndexChanged, which loads targets for the first
        /// source. An empty list makes SelectedIndex = 0 throw; the message is shown and Load goes
        /// on.
        /// </summary>
        private void LoadSourceLanguages()
        {
            CTransLanguagePair oLP;
            CTransCollection oTCol;
            ArrayList oAL;
            try
            {
                oLP = new CTransLanguagePair(TransClientUser.LocalisationLanguageId);
                oTCol = oLP.GetSourceLanguages();
                oAL = new ArrayList();
                for (int i = 0; i < oTCol.Count; i++)
                {
                    oAL.Add(oTCol[i]);
                }
                lblISL.ImageKey = "";
                cmbSL.DataSource = null;
                cmbSL.Items.Clear();
                cmbSL.DisplayMember = "Value";
                cmbSL.ValueMember = "Key";
                cmbSL.DataSource = oAL;
                cmbSL.SelectedIndex = 0;
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message);
            }
        }

        /// <summary>
        /// The target flag is cleared first. When the source has no targets the method returns
        /// before touching cmbTL.
        /// </summary>
        private void LoadTargetLanguages(string SLId)
        {
            CTransLanguagePair oLP;
            CTransCollection oTCol;
            ArrayList oAL;
            try
            {
                lblITL.ImageKey = "";
                oLP = new CTransLanguagePair(TransClientUser.LocalisationLanguageId);
                oTCol = oLP.GetTargetLanguages(SLId);
                if (oTCol.Count == 0)
                {
                    return;
                }
                oAL = new ArrayList();
                for (int i = 0; i < oTCol.Count; i++)
                {
                    oAL.Add(oTCol[i]);
                }
                cmbTL.DataSource = null;
                cmbTL.Items.Clear();
                cmbTL.DisplayMember = "Value";
                cmbTL.ValueMember = "Key";
                cmbTL.DataSource = oAL;
                cmbTL.SelectedIndex = 0;
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message);
            }
        }


        /// <summary>
        /// Load, Save and Default all compare against "1" and "2", so these values must stay in
        /// step with them.
        /// </summary>
        private void LoadFormalities()
        {
            ArrayList oAL;
            try
            {
                oAL = new ArrayList();
                oAL.Add(new CTransComboItem("Formal", "1"));
                oAL.Add(new CTransComboItem("Informal", "2"));
                cmbFormality.DataSource = null;
                cmbFormality.Items.Clear();
                cmbFormality.DisplayMember = "DisplayData";
                cmbFormality.ValueMember = "ValueData";
                cmbFormality.DataSource = oAL;
                cmbFormality.SelectedIndex = 0;
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message);
            }
        }

        /// <summary>
        /// The GUID is the value and the name is the display text. Save stores the name, and Load
        /// and Default turn it back into a GUID through GetProfileGuid.
        /// </summary>
        private void LoadProfiles()
        {
            CDictionaryProfile oDP;
            ArrayList oAL;
            try
            {
                oDP = new CDictionaryProfile();
                DataSet oDS = oDP.GetProfiles(TransClientUser.EmailAddress);
                oAL = new ArrayList();
                for (int i = 0; i < oDS.Tables[0].Rows.Count; i++)
                {
                    oAL.Add(new CTransComboItem(oDS.Tables[0].Rows[i]["P_Name"].ToString(), oDS.Tables[0].Rows[i]["P_GUID"].ToString()));
                }
                cmbDP.DataSource = null;
                cmbDP.Items.Clear();
                cmbDP.DisplayMember = "DisplayData";
                cmbDP.ValueMember = "ValueData";
                cmbDP.DataSource = oAL;
                cmbDP.SelectedIndex = 0;
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message);
            }
        }

        /// <summary>
        /// SelectedValue is null while the list is being unbound or rebound. The key also names the
        /// flag image, so key 0x0809 shows 0x0809.png.
        /// </summary>
        private void cmbSL_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbSL.SelectedValue == null)
            {
                return;
            }
            string strSL = cmbSL.SelectedValue.ToString();
            if (strSL != "0")
            {
                lblISL.ImageKey = strSL + ".png";
                this.LoadTargetLanguages(strSL);
            }
            else
            {
                // A "0" source clears both flags and the target list, so cmbTL.SelectedValue is
                // null when Save runs.
                lblISL.ImageKey = "";
                lblITL.ImageKey = "";
                this.cmbTL.DataSource = null;
                this.cmbTL.Items.Clear();
            }
        }

        /// <summary>
        /// Both guards skip the moments when cmbTL is being cleared or rebound.
        /// </summary>
        private void cmbTL_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbTL.SelectedValue == null)
            {
                return;
            }
            if (cmbTL.Items.Count == 0)
            {
                return;
            }
            string strTL = cmbTL.SelectedValue.ToString();
            lblITL.ImageKey = strTL + ".png";
        }

        private void btnService_Click(object sender, EventArgs e)
        {
            // Only flips the on-screen state; nothing reaches TransClientUser until Save.
            this.SetServiceStatus(!(bool)btnService.Tag);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Asks only when the saved state is ON and the button now says OFF. Answering No
                // abandons the whole save, including every other changed field.
                if ((TransClientUser.UseTranslationServiceForTCC) && (!(bool)btnService.Tag) &&
                    (MessageBox.Show(" Do you want to turn OFF the Talnolia service?", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.No ))
                {
                    return;
                }

                TransClientUser.UseTranslationServiceForTCC = (bool)btnService.Tag;
                TransClientUser.MaximumSizeOfDocumentToBeTranslatedForTCC = Convert.ToInt32(nudSize.Value);
                // If no source is selected, SelectedValue is null and this throws. The catch shows
                // the message, but the service and size values written above are kept.
                TransClientUser.SourceLanguageForTCC = cmbSL.SelectedValue.ToString();
                // No target is shown after the "0" source, or when the stored target is not one of the
                // source's; the stored target is kept then.
                if (cmbTL.SelectedValue != null)
                {
                    TransClientUser.TargetLanguageForTCC = cmbTL.SelectedValue.ToString();
                }
                if (cmbFormality.SelectedValue.ToString() == "1")
                {
                    TransClientUser.FormalityForTCC = true;
                }
                else
                {
                    TransClientUser.FormalityForTCC = false;
                }
                // The profile is stored by its display name, not its GUID.
                CTransComboItem oCTCI = (CTransComboItem)cmbDP.SelectedItem;
                if (oCTCI != null)
                {
                    TransClientUser.DictionaryProfileForTCC = oCTCI.DisplayData;
                }
                TransClientUser.MultiModeTranslationForTCC = chkAAT.Checked;
                MessageBox.Show("TCC properties saved successfully");
            }
            catch (Exception oExp)
            {
                MessageBox.Show(oExp.Message);
            }
        }

        /// <summary>
        /// Resets the controls to the product-type defaults and turns the service ON. chkAAT is
        /// left as it is, and nothing is written to TransClientUser.
        /// </summary>
        private void btnDefault_Click(object sender, EventArgs e)
        {
            CTransConfig oTransConfig;
            oTransConfig = new CTransConfig(TransClientUser.ProductType);
            this.SetServiceStatus(true);
            nudSize.Value = Convert.ToInt32(oTransConfig.MaximumSizeOfTheDocument);
            // This raises the source change, which reloads the targets before the default target
            // is selected.
            cmbSL.SelectedValue = oTransConfig.SourceLanguage;
            cmbTL.SelectedValue = oTransConfig.TargetLanguage;
            bool blnFormality = Convert.ToBoolean(oTransConfig.Formality);
            if (blnFormality)
            {
                cmbFormality.SelectedValue = "1";
            }
            else
            {
                cmbFormality.SelectedValue = "2";
            }
            string strDP;
            if (oTransConfig.DictionaryProfile.Length == 0)
            {
                strDP = "Standard";
            }
            else
            {
                strDP = oTransConfig.DictionaryProfile;
            }
            cmbDP.SelectedValue = GetProfileGuid(strDP);
        }

        /// <summary>
        /// Opens the help topic for this form.
        /// </summary>
        private void lblDOHImage_Click(object sender, EventArgs e)
        {
            CTCCUtils.ShowHelp(this, "TCC_Properties.htm");
        }
    }
}
