namespace DictionaryManager
{
	public enum ETransDataGridStyle
	{
		eInset = 0,
		eSolidBorder=1,
		eFlat=2,
		e3DSet=3
	};

	/// <summary>
	/// Response mode desired when lite activation response indicates update to pro version.
	/// </summary>
	public enum RegLightResponseMode
	{
		/// <summary>
		/// Numbering starts at 1, so 0 matches no mode.
		/// </summary>
		UpdateToPro = 1,
		ContinueAsLight = 2
	}

	/// <summary>
	/// How frmExpBaseForm was closed: its callers read the expanded base form only after OK.
	/// </summary>
	public enum ViewExpBaseForm
	{
		Cancel = 0,
		OK = 1
	}

	/// <summary>
	/// How frmDefinition was closed: its callers read the definitions only after OK.
	/// </summary>
	public enum ViewExpDefinition
	{
		Cancel = 0,
		OK = 1
	}

	/// <summary>
	/// Entry states for ctlBasic.EntryMode, which callers also set as plain numbers (1 for an
	/// existing entry), so the states are int constants.
	/// </summary>
	public sealed class ObjState
	{
		/// <summary>A new entry: nothing loaded yet.</summary>
		public const int nul = 0;

		private ObjState()
		{
		}
	}
}
