namespace DormeVan.WinAgent
{
	public class frmAgentJobList
	{
		// The job logs of each job as last seen on this machine, kept in the LocalJobJobLog file.
		public static LocalJobJobLogData dsLocal;
	}
}
