namespace Talnolia.TransClient.TCCCommon
{
    /// <summary>
    /// Shown by the text translator, the wizard and the e-mail editor to a user who is not activated: it offers
    /// the purchase (TCCConfig.UpgradeToProURL), as frmActivatedLight offers the upgrade.
    /// </summary>
    public class frmUnActivated : frmActivatedLight
    {
        public frmUnActivated()
            : base("Purchase",
                "Your copy of Talnolia is not activated.\r\n\r\nPurchase a licence to use this program.")
        {
        }
    }
}
