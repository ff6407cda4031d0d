/*
 * Reads start options into Options, starts the game, and prints its start output and any caught
 * exceptions. It then runs one command per input line through Game.Run, printing each command's
 * output before the new exceptions. It stops at the end of input or after quit. Bad options print
 * the message and the usage and exit with 1, without starting anything.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The console: start options, then one command a line from standard input until it ends or `quit`.
	/// </summary>
	public static class Program
	{
		const string Usage = "options: --lang LANGUAGE  --force-lang LANGUAGE  --prefs DIR  --delete-save  --scene NAME  --engage key=value[,key=value]\n"
			+ "         --conversion JSON  --refuse-sign-in  --video complete|incomplete|failed";

		/// <summary>
		/// Index of the next exception in StandIn.Exceptions that has not been printed yet.
		/// </summary>
		static int reported;

		public static int Main(string[] args)
		{
			Options o;
			try
			{
				o = Parse(args);
			}
			catch (ArgumentException e) // an unknown option, or a bad or missing value
			{
				Console.WriteLine(e.Message + "\n" + Usage);
				return 1;
			}
			Game.Start(o);
			Console.Write(Game.TakeOutput());
			// Start's exceptions print after its output and before any command is read.
			Report();
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				Console.Write(Game.Run(line));
				Report();
				// Checked after Run, so the output of quit itself is still printed.
				if (line.Trim() == "quit")
					break;
			}
			return 0;
		}

		static Options Parse(string[] args)
		{
			var o = new Options();
			for (int i = 0; i < args.Length; i++)
			{
				// Moves i onto the value. For example, a trailing "--prefs" with no value throws
				// "--prefs needs a value".
				string Next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException(args[i] + " needs a value");
				switch (args[i])
				{
					// Parsing ignores case, and IsDefined rejects numbers that TryParse accepts,
					// such as "999". The stored name is canonical, so "german" becomes "German".
					// By the time it throws, args[i] already holds the value.
					case "--lang": o.Language = Enum.TryParse(Next(), true, out SystemLanguage l) && Enum.IsDefined(l) ? l.ToString() : throw new ArgumentException("no language " + args[i]); break;
					case "--force-lang": o.ForceLanguage = Next(); break;
					case "--prefs": o.PrefsFolder = Next(); break;
					case "--delete-save": o.DeleteSave = true; break;
					case "--scene": o.Scene = Next(); break;
					case "--engage": o.Engagement = Engagement(Next()); break;
					case "--conversion": o.ConversionData = Next(); break;
					case "--refuse-sign-in": o.RefuseSignIn = true; break;
					case "--video": o.VideoResult = Next() switch { "complete" => "incentivized_result_complete", "incomplete" => "incentivized_result_incomplete", "failed" => "failed",
						var v => throw new ArgumentException("no video result " + v) }; break;
					default: throw new ArgumentException("unknown option " + args[i]);
				}
			}
			return o;
		}

		// Prints the exceptions the stand-in caught since the last command.
		static void Report()
		{
			// Each exception prints only its first four lines, with the later ones indented.
			for (; reported < StandIn.Exceptions.Count; reported++)
				Console.WriteLine("EXCEPTION " + string.Join("\n  ", StandIn.Exceptions[reported].ToString().Split('\n').Take(4)));
		}

		static Dictionary<string, object> Engagement(string s)
		{
			var d = new Dictionary<string, object>();
			foreach (var pair in s.Split(',', StringSplitOptions.RemoveEmptyEntries))
			{
				// Splits at the first '=' only, so any further '=' stays in the value.
				var kv = pair.Split('=', 2);
				if (kv.Length < 2)
					throw new ArgumentException("--engage needs key=value pairs");
				// A value becomes an int when it parses and stays a string otherwise;
				// "checkpointFrequency=3,mode=a" gives 3 and "a". For a repeated key, the last
				// value wins.
				d[kv[0]] = int.TryParse(kv[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out int n) ? n : kv[1];
			}
			return d;
		}
	}
}
