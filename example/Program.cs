/*
 * The start: runs the game headless from MenuScene and takes a player's commands, one a line, from
 * standard input. Options: --server URL, --seed N, --data DIR.
 */
using System;

string server = "http://127.0.0.1:5080", data = "data";
int? seed = null;
for (int n = 0; n + 1 < args.Length; n += 2)
{
	if (args[n] == "--server") server = args[n + 1];
	else if (args[n] == "--seed") seed = int.Parse(args[n + 1]);
	else if (args[n] == "--data") data = args[n + 1];
}
var host = new Host(server, seed, data);
host.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
	Console.WriteLine("> " + line);
	if (!host.Run(line)) break;
}
