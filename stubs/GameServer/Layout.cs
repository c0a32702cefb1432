// Stand-in for the CatTrip server's run layouts: the columns of a stage's run (RunData of SingleRunStart), written from the data file's RunLayout.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static partial class CatTripServer
	{
		// A run in the format GainManager reads (its header documents it): Start plain columns ending with the start flag, then
		// pieces picked at random with Gap plain columns after each (holes from a map's second stage on, not on a boss stage),
		// Columns + StageColumns for each stage after the first in all, the end flag at the end. Put on plain road over them:
		// the treasure box near the end, the seven balls in the first half (a boss stage has balls all along, enough for its
		// BossHP), one of the stage's clues, a tool every ToolColumns, a scene change every SceneColumns; after "|" the heaven.
		static string Layout(JsonNode stage)
		{
			JsonNode rule = Data["RunLayout"];
			int start = rule.I("Start"), length = rule.I("Columns") + rule.I("StageColumns") * (stage.I("StageIndex") - 1);
			bool boss = stage.I("StageType") == 2;
			List<string> pieces = rule["Pieces"].AsArray().Select(n => (string)n).ToList();
			if (stage.I("StageIndex") > 1 && !boss) pieces.AddRange(rule["Holes"].AsArray().Select(n => (string)n));
			List<string> cols = Enumerable.Repeat("201", start).ToList();
			while (cols.Count < length - 20) {
				cols.AddRange(pieces[rng.Next(pieces.Count)].Split(';'));
				cols.AddRange(Enumerable.Repeat("201", rule.I("Gap")));
			}
			cols.AddRange(Enumerable.Repeat("201", length - cols.Count));
			void Put(int at, int code) { while (cols[at] != "201") at++; cols[at] += "," + code; }
			Put(start - 1, 61);
			Put(length - 6, 62);
			Put(length - 14, 81);
			int balls = boss ? (stage.I("BossHP") * 7 + 3) / 4 + 7 : 7;
			for (int k = 0; k < balls; k++) Put(start + 10 + k * (boss ? length - start - 30 : length / 2) / balls, 51 + k % 7);
			Put(length * rng.Next(30, 70) / 100, 600 + rng.Next(stage["Clue"].AsArray().Count));
			JsonArray tools = rule["Tools"].AsArray();
			for (int c = start + rule.I("ToolColumns"); c < length - 20; c += rule.I("ToolColumns")) Put(c, (int)tools[rng.Next(tools.Count)]);
			for (int c = rule.I("SceneColumns"); c < length - 20; c += rule.I("SceneColumns")) Put(c, 500);
			return string.Join(";", cols) + "|" + (string)rule["Heaven"];
		}
	}
}
