/*
 * Checks that running the sec_example scene exports its placed objects as a section that level 1
 * loads back unchanged. Each test copies the shipped Resources into a scratch folder and restarts
 * into the scene with DataPath pointing there, so the export lands in the copy. LoadExported then
 * rewrites Lv0001.xml to hold only that section and restarts again. Placed and the laid list are
 * both (type, sprite, position) triples, so the scene and the loaded section compare directly.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>The level exporter, SectipnSetup, on the host's example editor scene.</summary>
public class ExporterTests : GameTest
{
	/// <summary>
	/// Unique per test instance because prefs carries a fresh GUID, so File.Copy in CopyData never
	/// meets an existing file; Dispose does not delete this folder, so each test removes it.
	/// </summary>
	string data => prefs + "-data";

	// A scratch copy of src/, so the shipped data stays; returns the shipped Resources folder.
	string CopyData()
	{
		string res = StandIn.ResourcesRoot;
		foreach (var f in Directory.GetFiles(res, "*", SearchOption.AllDirectories))
		{
			// Keeps each file's subfolder path under data/Resources, e.g. Levels/data/Lv0001.xml.
			string to = Path.Combine(data, "Resources", Path.GetRelativePath(res, f));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
		// The shipped root comes back so a test can check that the export wrote nothing there.
		return res;
	}

	/// <summary>
	/// Objects without a Data component drop out at the null check.
	/// </summary>
	static List<(int, int, Vector3)> Placed() => StandIn.AllObjects.Select(g => g.GetComponent<Data>()).Where(d => d != null)
		.Select(d => (d.type, d.sprite, d.transform.position)).ToList();

	// Level 1 becomes the exported section alone; its sectors laid out from the section's start.
	LevelSections LoadExported(out List<(int, int, Vector3)> laid)
	{
		// Needs CopyData first, because WriteAllText does not create the Levels/data folder.
		File.WriteAllText(Path.Combine(data, "Resources", "Levels", "data", "Lv0001.xml"),
			"<Data><Game_ count=\"1\"><Game_0 name=\"sec_example\" /></Game_></Data>");
		Restart(new Options { DataPath = data });
		// With i as the sector index, an element at offset (2, 0, 1) in sector 3 ends at (2, 0,
		// 7); a sector's elements come before its enemies.
		var section = SpawnList.current.levelGlobal[0].sections[0];
		// Each sector is laid 2 further on.
		laid = section.sectors.SelectMany((s, i) => s.elements.Select(e => (e.type, e.sprite, e.offset))
			.Concat(s.enemy.Select(e => (e.type, e.sprite, e.offset))).Select(e => (e.type, e.sprite, e.offset + new Vector3(0, 0, 2 * i)))).ToList();
		return section;
	}

	[Fact]
	public void TheExportedSectionLoadsIntoSpawnListWithTheSameObjects()
	{
		string res = CopyData();
		try
		{
			Restart(new Options { Scene = "sec_example", DataPath = data });
			Assert.Contains("Saved", Game.TakeOutput());
			var placed = Placed();
			Assert.Equal(6, placed.Count);
			// The export went to the scratch copy, not the shipped folder.
			Assert.False(File.Exists(Path.Combine(res, "Levels", "sec_example.xml")));

			var section = LoadExported(out var laid);
			Assert.Equal(("sec_example", 12), (section.type, section.size));
			// The section starts where the StartSection marker stood (z 0).
			Assert.Equal(placed, laid);
		}
		finally
		{
			// Removes the scratch copy whatever the outcome.
			Directory.Delete(data, true);
		}
	}

	[Fact]
	public void ALongSectionAwayFromZeroExportedWithACommaCultureLoadsInPlace()
	{
		var culture = CultureInfo.CurrentCulture;
		// de-DE writes 0.5 as 0,5, yet the test expects the exported numbers to load back equal.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		CopyData();
		try
		{
			Restart(new Options { Scene = "sec_example", DataPath = data });
			// The data objects and the start marker move together, so every position relative to
			// the start stays the same.
			foreach (var g in StandIn.AllObjects.Where(g => g.GetComponent<Data>() != null || g.CompareTag("StartSection")))
				g.transform.position += new Vector3(0, 0, 10);
			GameObject.FindGameObjectWithTag("EndSection").transform.position = new Vector3(0, 0, 42); // 32 past the start: 16 sectors
			// Set after the shift, so this object's final z is 40 rather than its old z plus 10.
			GameObject.FindGameObjectWithTag("EnemyLive").transform.position = new Vector3(0, 0, 40);
			// Taking off the shift measures positions from the start marker, the frame the
			// section's offsets use.
			var placed = Placed().Select(p => (p.Item1, p.Item2, p.Item3 - new Vector3(0, 0, 10))).ToList();
			var setup = StandIn.AllObjects.Select(g => g.GetComponent<SectipnSetup>()).First(c => c != null);
			// Cleared so that the rerun of Start below rebuilds these lists from the moved
			// objects.
			setup.editsetupSection = new();
			setup.startSecObjList = new();
			// Re-runs the exporter while the scene is up, so the section is written again with the
			// new layout.
			setup.SendMessage("Start");

			var section = LoadExported(out var laid);
			Assert.Equal(16, section.size);
			// Sorted by z because the scene's object order and the section's sector order need not
			// agree.
			Assert.Equal(placed.OrderBy(p => p.Item3.z), laid.OrderBy(p => p.Item3.z));
		}
		finally
		{
			// The culture is restored before the delete, so it comes back even if the delete
			// throws.
			CultureInfo.CurrentCulture = culture;
			Directory.Delete(data, true);
		}
	}
}
