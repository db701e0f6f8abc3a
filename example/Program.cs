using System;
using System.Linq;

/// <summary>
/// The start: hosts one level the way the engine would, then reads one command a line and prints a
/// status line after each.
/// dotnet run --project example -- MODE AREA LEVEL [health] [traffic] [tutorial]
/// </summary>
public static class Program {
	public static int Main(string[] args){
		string[] modes = { "Parking", "ParkMultiple", "CollectAndParking", "CarTransporter" };
		if(args.Length < 3 || !modes.Contains(args[0])){
			Console.Error.WriteLine("usage: MODE AREA LEVEL [health] [traffic] [tutorial], MODE one of " + string.Join(", ", modes));
			return 2;
		}
		LevelScene.Start(args[0], int.Parse(args[1]), int.Parse(args[2]), args.Contains("health"), args.Contains("traffic"), args.Contains("tutorial"));
		Console.WriteLine(Commands.Status());
		string line;
		while((line = Console.ReadLine()) != null){
			Console.WriteLine(Commands.Run(line));
		}
		return 0;
	}
}
