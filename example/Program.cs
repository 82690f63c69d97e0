// The start: dotnet run --project example -- <data.json>, then commands on stdin (see README).
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Print(Commands.Start(args.Length > 0 ? args[0] : "stubs/sample-data.json"));
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Print(Commands.Run(line));
        }
    }

    static void Print(string text)
    {
        if (text.Length > 0) Console.WriteLine(text);
    }
}
