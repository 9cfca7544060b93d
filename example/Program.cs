using System;
using System.Text;

/// <summary>
/// Starts the viewer as the engine would: scene 0 (loading), then scene 1, one frame per command read
/// from standard input (see README.md for the commands).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        Console.InputEncoding = Encoding.UTF8;
        Session session = new Session(Array.IndexOf(args, "--lite") >= 0);
        string line;
        while ((line = Console.ReadLine()) != null && session.Run(line)) { }
    }
}
