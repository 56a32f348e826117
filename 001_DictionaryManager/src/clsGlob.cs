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
}
