/*
 * Holds add-in error message formats; {0:N} renders a position of 3 as "3.00" under en-US.
 */
namespace Talnolia.Common
{
	/// <summary>
	/// Summary description for CTransErrors.
	/// </summary>
	public class CTransErrors
	{
		public CTransErrors()
		{
		}

        #region OFFICEADDIN ERRORS

		public const string ERROR_MENUBAR_HELP_NOTFOUND = "Help menu item not found on MenuBar. Position = {0:N}";
		
		#endregion OFFICEADDIN ERRORS
	}
}
