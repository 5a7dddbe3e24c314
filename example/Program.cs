// The start: plays BepInEx and the game for the TanksMod plug-in, then drives the chosen survivor from standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TanksMod.Example;

// Options are read left to right, so a repeated --config or --difficulty keeps the last value
// given.
var mods = new List<string>(); var settings = new List<string>(); var rest = new List<string>(); bool lobby = false; string difficulty = null;
string configDir = Path.Combine(Path.GetTempPath(), "TanksModExample", "config");
for (int i = 0; i < args.Length; i++)
{
    // An option that takes a value consumes the next argument only when one exists.
    if (args[i] == "--config" && i + 1 < args.Length) configDir = args[++i];
    else if (args[i] == "--set" && i + 1 < args.Length) settings.Add(args[++i]);
    else if (args[i] == "--lobby") lobby = true;
    else if (args[i] == "--difficulty" && i + 1 < args.Length && Game.Difficulties.Contains(args[i + 1])) difficulty = args[++i];
    else if (args[i].StartsWith("--") && Game.OptionalMods.ContainsKey(args[i].Substring(2))) mods.Add(args[i].Substring(2));
    else if (args[i].StartsWith("--")) { Console.Error.WriteLine("usage: [--config DIR] [--set Section/Key=Value] [--scepter] [--riskofoptions] [--idph] [--lobby] [--difficulty Drizzle|Rainstorm|Monsoon] [Body [row=variant ...]]"); return 2; }
    else rest.Add(args[i]);
}

var game = Game.LoadPlugin(configDir, settings, mods.ToArray());
if (difficulty != null) Game.StartRun(difficulty);
foreach (var line in Game.Summary()) Console.WriteLine(line);
// With no body name, nothing is spawned and only the summary is printed.
if (rest.Count == 0) return 0;
// The character select (with --lobby, and after the run's end): each line "<frames> [row=variant ...]" changes the loadout, steps that many frames and prints the lobby line; "ready" starts the next run.
if (lobby) game.EnterLobby(rest[0], rest.Skip(1).ToArray());
else
{
    if (mods.Contains("idph")) Console.WriteLine(Game.OpenItemDisplayEditor(rest[0]));
    game.Spawn(rest[0], rest.Skip(1).ToArray());
    Console.WriteLine(game.Status());
}
string input;
while ((input = Console.ReadLine()) != null)
{
    // A null separator splits on whitespace, and RemoveEmptyEntries makes a blank line give zero
    // words.
    var words = input.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
    if (lobby)
    {
        if (words.Length > 0 && words[0] == "ready") { game.Ready(); Console.WriteLine(game.Status()); lobby = false; }
        else if (words.Length > 0 && int.TryParse(words[0], out int steps)) { game.StepLobby(steps, words.Skip(1).ToArray()); Console.WriteLine(game.LobbyStatus()); }
        continue;
    }
    // The distance defaults to 30 when none is given; a given distance that does not parse skips
    // the spawn rather than using the default.
    if (words.Length > 0 && words[0] == "monster") { float distance = 30f; if (words.Length < 2 || float.TryParse(words[1], out distance)) game.SpawnMonster(distance); continue; }
    if (words.Length > 1 && words[0] == "give") { int count = 1; if (words.Length < 3 || int.TryParse(words[2], out count)) Console.WriteLine(game.Give(words[1], count)); continue; }
    if (words.Length > 1 && words[0] == "hit") { if (float.TryParse(words[1], out float damage)) game.Hit(damage); continue; }
    // After the run's end and its report, as in the game, the players go back to the character select, whose lines follow.
    if (words.Length > 1 && words[0] == "end") { game.EndRun(words[1]); Console.WriteLine(game.Status()); game.EnterLobby(rest[0], rest.Skip(1).ToArray()); lobby = true; continue; }
    // Input order is distance, height, health, but SpawnTarget takes distance, health, height. Any
    // value that does not parse skips the spawn.
    if (words.Length > 0 && words[0] == "target") { float distance = 10f, height = 0f, health = 10000f; if ((words.Length < 2 || float.TryParse(words[1], out distance)) && (words.Length < 3 || float.TryParse(words[2], out height)) && (words.Length < 4 || float.TryParse(words[3], out health))) game.SpawnTarget(distance, health, height); continue; }
    // A line that neither matches a command nor starts with an integer is ignored.
    if (words.Length == 0 || !int.TryParse(words[0], out int frames)) continue;
    game.Step(frames, words.Skip(1).ToArray());
    Console.WriteLine(game.Status());
}
return 0;
