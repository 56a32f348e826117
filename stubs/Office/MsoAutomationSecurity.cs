// Stand-in for the Office core library's macro security setting, which the Word stand-in's
// Application.AutomationSecurity takes. Only the member the project sets.
namespace Microsoft.Office.Core
{
	public enum MsoAutomationSecurity
	{
		msoAutomationSecurityForceDisable
	}
}
