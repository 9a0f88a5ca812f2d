namespace stCore
{
	public class IMessage
	{
		// Both delegates do nothing until a caller replaces them.
		public System.Action<System.Int32, System.Int32, System.Int32, System.String, System.Boolean> ProgressBar { get; set; } = (bar, count, total, label, finished) => { };
		public System.Action<System.String> LogInfo { get; set; } = (line) => { };
	}
}
