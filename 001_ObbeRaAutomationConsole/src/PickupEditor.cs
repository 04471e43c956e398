namespace ObbeRa.AutomationConsole
{
	/// <summary>
	/// Editor for a pickup step: the file selection of FileStepEditor, the semaphore folder and
	/// whether picked-up files are deleted.
	/// </summary>
	public class PickupEditor : FileStepEditor
	{
		public PickupEditor()
		{
			Pickup = true;
			Text = Properties.Resources.StepName_pickup;
		}
	}
}
