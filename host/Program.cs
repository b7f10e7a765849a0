using System;

public static class Program
{
    public static int Main(string[] args)
    {
        Console.WriteLine("The game does not build yet.");
        return 0;
    }
}
