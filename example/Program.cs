using System;

/// <summary>
/// The start: builds Scene_Home and reads typed commands, one a line, from standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] ARGS)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Commands.Start();
        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            if (line.Trim().Length > 0 && !line.TrimStart().StartsWith("#")) { Console.Out.WriteLine("> " + line.Trim()); }
            if (!Commands.Execute(line)) { break; }
        }
    }
}
