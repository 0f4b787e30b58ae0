// The player program: `dotnet run --project stubs/Player`. Starts the game (Driver.Launch) and carries out
// the commands read from standard input, one per line, in order (see Driver.Exec); frames run only when a
// `frames N` command asks. Ends at `quit`, when the game calls Application.Quit, or at the end of input.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        Driver.Launch();
        try
        {
            string line;
            while (!Driver.Done && (line = Console.In.ReadLine()) != null)
                Driver.Exec(line);
            Driver.Quit();
        }
        finally
        {
            Driver.Stop();
        }
        return 0;
    }
}
