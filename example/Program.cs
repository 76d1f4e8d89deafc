// dotnet run --project example -- [level]: builds that level (0 title and intro, 1 the game) and plays it from
// the commands typed on standard input, one a line (see README). PlayerPrefs live in the working folder.
using System;
using System.IO;

int start = args.Length > 0 ? int.Parse(args[0]) : 0;
Host.Start(start, Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.txt"));
string line;
while (Host.level <= 1 && (line = Console.ReadLine()) != null)
    if (!Host.Command(line)) break;
