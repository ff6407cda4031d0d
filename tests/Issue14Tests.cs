using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>The level exporter, SectipnSetup, on the host's example editor scene.</summary>
public class Issue14Tests : GameTest
{
	[Fact]
	public void TheExportedSectionLoadsIntoSpawnListWithTheSameObjects()
	{
		string data = prefs + "-data", res = StandIn.ResourcesRoot; // a scratch copy of src/, so the shipped data stays
		foreach (var f in Directory.GetFiles(res, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(data, "Resources", Path.GetRelativePath(res, f));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
		try
		{
			Restart(new Options { Scene = "sec_example", DataPath = data });
			Assert.Contains("Saved", Game.TakeOutput());
			var placed = StandIn.AllObjects.Select(g => g.GetComponent<Data>()).Where(d => d != null)
				.Select(d => (d.type, d.sprite, d.transform.position)).ToList();
			Assert.Equal(6, placed.Count);
			Assert.False(File.Exists(Path.Combine(res, "Levels", "sec_example.xml")));

			File.WriteAllText(Path.Combine(data, "Resources", "Levels", "data", "Lv0001.xml"),
				"<Data><Game_ count=\"1\"><Game_0 name=\"sec_example\" /></Game_></Data>");
			Restart(new Options { DataPath = data });
			var section = SpawnList.current.levelGlobal[0].sections[0];
			Assert.Equal(("sec_example", 12), (section.type, section.size));
			// Each sector is laid 2 further on; the section starts where the StartSection marker stood (z 0).
			var laid = section.sectors.SelectMany((s, i) => s.elements.Select(e => (e.type, e.sprite, e.offset))
				.Concat(s.enemy.Select(e => (e.type, e.sprite, e.offset))).Select(e => (e.type, e.sprite, e.offset + new Vector3(0, 0, 2 * i))));
			Assert.Equal(placed, laid);
		}
		finally
		{
			Directory.Delete(data, true);
		}
	}
}
