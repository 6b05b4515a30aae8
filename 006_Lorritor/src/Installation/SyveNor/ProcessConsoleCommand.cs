/*
 * Runs one console command through ConsolePipe, blocking until it finishes, and keeps its exit
 * code for ErrorLevel.
 */
namespace Lorritor.Installation.SyveNor
{
	public class ProcessConsoleCommand
	{
		#region Private Data

		private bool				complete;

		private long				errorLevel;

		private string				command = "";

		private string				startupPath = "";

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ProcessConsoleCommand class
		/// </summary>
		/// <param name="processCommand"></param>
		/// <param name="processStartupPath"></param>
		public ProcessConsoleCommand(string processCommand, string processStartupPath)
		{
			command = processCommand;
			startupPath = processStartupPath;
		}

		#endregion

		#region Functions

		public void ExecuteCommand()
		{
			// Reset first, so if the blocking call throws, ErrorLevel reads 0 rather than a
			// previous run's value.
			errorLevel = 0;

			string consoleError = "";

			complete = ConsolePipe.ExecuteConsoleCommandBlocked(command, startupPath, out consoleError);

			// Read from ConsolePipe after the call returns; ErrorLevel is 0 until ExecuteCommand
			// has run.
			errorLevel = ConsolePipe.GetErrorLevel();
		}

		#endregion

		#region Properties

		public long ErrorLevel
		{
			get
			{
				return errorLevel;
			}
		}

		#endregion
	}
}
