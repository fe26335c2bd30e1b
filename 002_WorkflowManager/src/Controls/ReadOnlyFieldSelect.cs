/*
 * Extends the base field picker's table list by overriding InitializeDataTables: the base setup
 * runs first, then eleven more entries from StandardTables are added, each under a key spelled the
 * same as the StandardTables member it holds.
 */
using WorkflowManager.Definitions;
using System.Windows.Forms;

namespace WorkflowManager.Controls
{
	/// <summary>
	/// Standard <see cref="FieldSelect"/> that contains all pre-defined database tables that are flagged as read-only.
	/// </summary>
	public class ReadOnlyFieldSelect : FieldSelect
	{
		protected override void InitializeDataTables()
		{
			// Called first so the base class's entries are set up before these are added alongside
			// them.
			base.InitializeDataTables();

			// Keys are literal strings, so renaming a StandardTables member does not change its
			// key here.
			DataTables.Add("FamLaw_App", WorkflowManager.Definitions.StandardTables.FamLaw_App);
			DataTables.Add("FamLaw_Res", WorkflowManager.Definitions.StandardTables.FamLaw_Res);
			DataTables.Add("FamLaw_Child", WorkflowManager.Definitions.StandardTables.FamLaw_Child);
			DataTables.Add("FamLaw_TP", WorkflowManager.Definitions.StandardTables.FamLaw_TP);
			DataTables.Add("Probate_Executors", WorkflowManager.Definitions.StandardTables.Probate_Executors);
			DataTables.Add("Probate_Witnesses", WorkflowManager.Definitions.StandardTables.Probate_Witnesses);
			DataTables.Add("Property", WorkflowManager.Definitions.StandardTables.Property);
			DataTables.Add("Court_Plaintiff", WorkflowManager.Definitions.StandardTables.Court_Plaintiff);
			DataTables.Add("Court_Defendant", WorkflowManager.Definitions.StandardTables.Court_Defendant);
			DataTables.Add("Court_ThirdParty", WorkflowManager.Definitions.StandardTables.Court_ThirdParty);
			DataTables.Add("Contacts", WorkflowManager.Definitions.StandardTables.Contacts);
		}
	}
}
