// The console of the player: `tap NAME`, `type NAME TEXT`, `key NAME`, `wait SECONDS`, `look`, `quit`; frames run between the commands.
// NAME#N names the Nth (from 0) of that name; a wait runs in real time, which runs on while the game is paused.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		BlockingCollection<string> tLines = new BlockingCollection<string>();
		// Reads stdin on its own thread so frames keep running while no line has arrived.
		// Background, so it never keeps the process alive; CompleteAdding at end of input lets the
		// loop below end.
		new Thread(() => { string tLine; while ((tLine = Console.ReadLine()) != null) tLines.Add(tLine); tLines.CompleteAdding(); }) { IsBackground = true }.Start();
		Player.Start();
		float tWaitUntil = 0f;
		while (!Engine.QuitRequested)
		{
			Engine.Frame();
			// During a wait, frames still run but no command is taken. The wait is measured in
			// real time, so it also runs on while the game is paused.
			if (Time.realtimeSinceStartup < tWaitUntil) continue;
			string tCmd;
			if (!tLines.TryTake(out tCmd))
			{
				// Input is closed and every line has been taken, so the console is finished.
				if (tLines.IsCompleted) break;
				Thread.Sleep((int)(Engine.FrameTime * 1000));
				continue;
			}
			// Splits into at most 3 parts so the TEXT of type keeps its inner spaces.
			string[] tArgs = tCmd.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (tArgs.Length == 0) continue;
			switch (tArgs[0])
			{
				case "tap": Console.WriteLine(tArgs.Length > 1 && Player.Tap(tArgs[1]) ? "> tapped " + tArgs[1] : "> nothing to tap of that name"); break;
				case "type": Console.WriteLine(tArgs.Length > 2 && Player.TypeText(tArgs[1], tArgs[2]) ? "> typed" : "> no input of that name"); break;
				case "key":
					KeyCode tKey = 0;
					// TryParse also accepts numbers; IsDefined rejects a number that names no
					// KeyCode.
					bool tKnown = tArgs.Length > 1 && Enum.TryParse(tArgs[1], out tKey) && Enum.IsDefined(typeof(KeyCode), tKey);
					if (tKnown) Engine.PressKey(tKey);
					Console.WriteLine(tKnown ? "> pressed " + tArgs[1] : "> no key of that name");
					break;
				case "wait":
					// With no argument, wait lasts 1 second. Invariant culture makes "0.5" parse
					// the same on every machine.
					float tSecs = 1f;
					if (tArgs.Length > 1 && !float.TryParse(tArgs[1], NumberStyles.Float, CultureInfo.InvariantCulture, out tSecs)) { Console.WriteLine("> wait SECONDS"); break; }
					tWaitUntil = Time.realtimeSinceStartup + tSecs;
					break;
				case "look": Console.WriteLine(Player.Look()); break;
				case "quit": return;
				default: Console.WriteLine("> tap NAME[#N] | type NAME[#N] TEXT | key NAME | wait SECONDS | look | quit"); break;
			}
		}
	}
}
