// The start: builds what Unity would load, opens Home, then reads the player's commands from
// standard input, one a line, and runs one frame after each.
using System;

public static class Program
{
	public static void Main()
	{
		Scenes.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				if (!Commands.Execute(line, Console.Out))
					break;
			}
			catch (Exception e)
			{
				Console.WriteLine("Error: " + e);
			}
		}
	}
}
