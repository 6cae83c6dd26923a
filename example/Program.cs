using System;

public static class Program
{
	public static void Main(string[] args)
	{
		Host host = new Host(args);
		string line;
		// Stops at the end of input or after a quit command.
		while((line = Console.ReadLine()) != null)
		{
			if(!host.Run(line))
				break;
		}
	}
}
