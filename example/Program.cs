// The start: `dotnet run --project example [--data DIR] [--lang ko|en] [--device ID] ...` runs the game, reading typed commands from standard input.
public static class Program
{
	public static int Main(string[] args)
	{
		new Session(System.Console.Out, args).Run(System.Console.In);
		return 0;
	}
}
