/*
 * Passes one or two command-line arguments to CommandManager.ExecuteCommands; any other count does
 * nothing.
 */
using galvotor.CommandRelayer.Objects;

sealed class CommandLauncher {
	static void Main(string[] args) {
		if (args != null)
			if (args.Length == 1) {
				// With one argument, null goes in as the second value.
				CommandManager.ExecuteCommands(args[0], null);
			}
			else if (args.Length == 2) {
				CommandManager.ExecuteCommands(args[0], args[1]);
			}
	}
}
