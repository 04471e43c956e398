namespace ObbeRa.AutomationServer
{
	/// <summary>
	/// Run the dispatcher
	/// </summary>
	public interface IDispatcher
	{
		/// <summary>
		/// Call this to start it
		/// </summary>
		void OnStart();

		/// <summary>
		/// Call this to stop it
		/// </summary>
		void OnStop();
	}
}
