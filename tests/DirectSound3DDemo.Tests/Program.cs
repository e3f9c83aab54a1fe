namespace DirectSound3DDemo.Tests
{
	using System;

	using Xunit.Runner.InProc.SystemConsole;

	// The test assembly's entry point, in place of xunit's generated one. Mono 6.8 can abort
	// with "Assertion at object.c" when the process ends while xunit's thread-pool watchdog
	// starts its timer; ending with Environment.Exit stops the pool's threads without aborting them.
	internal static class Program
	{
		public static void Main(string[] args)
		{
			Environment.Exit(ConsoleRunner.Run(args).GetAwaiter().GetResult());
		}
	}
}
