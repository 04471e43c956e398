namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for a delete step: the file selection of FileStepEditor and the two attributes
	/// SubFolders (search subfolders) and DeleteFolders (remove the subfolders too).
	/// </summary>
	public class DeleteEditor : FileStepEditor
	{
		public DeleteEditor()
		{
			Pickup = false;
			Text = Properties.Resources.StepName_delete;
		}
	}
}
