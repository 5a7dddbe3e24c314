// The start: plays BepInEx and the game for the TanksMod plug-in, then drives the chosen survivor from standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TanksMod.Example;

var mods = new List<string>(); var settings = new List<string>(); var rest = new List<string>(); bool lobby = false; string difficulty = null;
string configDir = Path.Combine(Path.GetTempPath(), "TanksModExample", "config");
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--config") configDir = args[++i];
    else if (args[i] == "--set") settings.Add(args[++i]);
    else if (args[i] == "--lobby") lobby = true;
    else if (args[i] == "--difficulty" && i + 1 < args.Length && Game.Difficulties.Contains(args[i + 1])) difficulty = args[++i];
    else if (args[i].StartsWith("--") && Game.OptionalMods.ContainsKey(args[i].Substring(2))) mods.Add(args[i].Substring(2));
    else if (args[i].StartsWith("--")) { Console.Error.WriteLine("usage: [--config DIR] [--set Section/Key=Value] [--scepter] [--riskofoptions] [--idph] [--lobby] [--difficulty Drizzle|Rainstorm|Monsoon] [Body [row=variant ...]]"); return 2; }
    else rest.Add(args[i]);
}

var game = Game.LoadPlugin(configDir, settings, mods.ToArray());
if (difficulty != null) Game.StartRun(difficulty);
foreach (var line in Game.Summary()) Console.WriteLine(line);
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
    var words = input.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
    if (lobby)
    {
        if (words.Length > 0 && words[0] == "ready") { game.Ready(); Console.WriteLine(game.Status()); lobby = false; }
        else if (words.Length > 0 && int.TryParse(words[0], out int steps)) { game.StepLobby(steps, words.Skip(1).ToArray()); Console.WriteLine(game.LobbyStatus()); }
        continue;
    }
    if (words.Length > 0 && words[0] == "monster") { game.SpawnMonster(words.Length > 1 ? float.Parse(words[1]) : 30f); continue; }
    if (words.Length > 1 && words[0] == "give") { Console.WriteLine(game.Give(words[1], words.Length > 2 ? int.Parse(words[2]) : 1)); continue; }
    if (words.Length > 1 && words[0] == "hit") { game.Hit(float.Parse(words[1])); continue; }
    // After the run's end and its report, as in the game, the players go back to the character select, whose lines follow.
    if (words.Length > 1 && words[0] == "end") { game.EndRun(words[1]); Console.WriteLine(game.Status()); game.EnterLobby(rest[0], rest.Skip(1).ToArray()); lobby = true; continue; }
    if (words.Length > 0 && words[0] == "target") { game.SpawnTarget(words.Length > 1 ? float.Parse(words[1]) : 10f, words.Length > 3 ? float.Parse(words[3]) : 10000f, words.Length > 2 ? float.Parse(words[2]) : 0f); continue; }
    if (words.Length == 0 || !int.TryParse(words[0], out int frames)) continue;
    game.Step(frames, words.Skip(1).ToArray());
    Console.WriteLine(game.Status());
}
return 0;
