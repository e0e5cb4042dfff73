// The start: does Unity's part for the game in src/ (placeholder until the host is written).
public static class Program
{
	public static int Main(string[] args)
	{
		System.Console.WriteLine("FindingWind host: not yet written");
		return 0;
	}
}
