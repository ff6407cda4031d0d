using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// Indexes into SpawnList: the level, the section within the level and the sector within the
/// section.
/// </summary>
[System.Serializable]
/// <summary>
/// Current setup setting
/// </summary>
/// <version>1.1</version>
public class CurrentSetup
{
	/// <summary>
	/// The level's integer position.
	/// </summary>
    public int level;
	/// <summary>
	/// The section's integer position.
	/// </summary>
	public int section;
	/// <summary>
	/// The sector's integer position.
	/// </summary>
	public int sector;
}

/// <summary>
/// Spawn script.
/// </summary>
public class SpawnScript : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so the last instance to wake is the one used.
    /// </summary>
    public static SpawnScript current;
    /// <summary>
    /// If the game play endless.
    /// Mixes the level order
    /// </summary>
	public bool rndEndless = false;

    private GameObject obj;
    /// <summary>
    /// The spawn range.
    /// Move direction in space
    /// </summary>
    public Vector3 spawnRange;
    /// <summary>
    /// The spawn position.
    /// </summary>
    private Vector3 spawnPosition;
	/// <summary>
	/// The track order of section.
	/// </summary>
	public int[] ladderSections;
	public bool shuffle = false;
    /// <summary>
    /// The number of sections Reset lays at once.
    /// </summary>
    private int maxTiles = 30;

    public CurrentSetup currentSetup;
    /// <summary>
    /// The track integer position.
    /// </summary>
    private int trackOrderSectionPos = 0;
    /// <summary>
    /// The current track.
    /// </summary>
    private int currentLevel;

    private int sectionsSize;
    private int sectorsSize;

    private int maxlevels;

    private bool needTutorialDelete;

    private void Awake()
    {
        current = this;
    }

    private void Start()
    {
        maxlevels = GameManager.current.maxLevels;
        if (GameManager.current.tutorial != 0)
        {
            needTutorialDelete = false;
        }
    }

    /// <summary>
    /// The first section sits at z = -12 and each next one 2 further on; after the 30 starting
    /// spawns, the next position is z = -12 + 30 * 2 = 48.
    /// </summary>
    public void Reset()
    {
        spawnRange = new Vector3(0, 0, 2);
        spawnPosition = new Vector3(0, 0, -12);

        currentSetup.level = 0;
        currentSetup.section = 0;
        currentSetup.sector = 0;
        trackOrderSectionPos = 0;
        currentLevel = GameManager.current.currentLevel;

        // The tutorial section is removed before InitStartLadder, so the sizes are read after the
        // removal.
        if (needTutorialDelete)
        {
            needTutorialDelete = false;
            SpawnList.current.RemoveSection(0, 1);
        }

        InitStartLadder();

        for (int i = 0; i < maxTiles; i++)
        {
            Spawn();
        }
    }

	/// <summary>
	/// Places a section at the current position, then advances: the next sector, then the next
	/// section in ladder order, then the next level, else a reshuffled lap of the same level.
	/// </summary>
	public void Spawn() {
        ObjectPool.current.GetPooledSpawnObject(0, 0, spawnPosition, Vector3.zero);

        if (currentSetup.sector < sectorsSize - 1)
        {
            currentSetup.sector++;
        }
        else if (trackOrderSectionPos < sectionsSize - 1)
        {
            trackOrderSectionPos++;
            currentSetup.section = ladderSections[trackOrderSectionPos];
            currentSetup.sector = 0;
            // Sizes are read again for the section just entered.
            sectionsSize = SpawnList.current.GetSectionsSize(currentSetup.level);
            sectorsSize = SpawnList.current.GetSectorsSize(currentSetup);
        } 
        else if (currentLevel <= maxlevels)
        {
            currentLevel++;
            currentSetup.level++;
            currentSetup.sector = 0;
            currentSetup.section = 0;
            trackOrderSectionPos = 0;

			// Runs after level++ so the ladder and sizes match the new level; the order is
			// shuffled only when rndEndless is set.
			InitStartLadder();
            if (rndEndless)
            {
                ShuffleArray<int>(ladderSections);
            }

        } else {
            currentSetup.sector = 0;
            currentSetup.section = 0;
            trackOrderSectionPos = 0;
            ShuffleArray<int>(ladderSections);
            // The lap starts at the shuffled ladder's head, with that section's size.
            currentSetup.section = ladderSections[trackOrderSectionPos];
            sectorsSize = SpawnList.current.GetSectorsSize(currentSetup);
        }

        spawnPosition += spawnRange;
	}

    /// <summary>
    /// Removes the unused levels.
    /// </summary>
    public void RemoveUnusedLevels()
    {
        needTutorialDelete = false;
        if(currentLevel <= maxlevels)
        {
            SpawnList.current.RemoveUnusedLevel(currentSetup.level);
            currentSetup.level = 0;
        }
        else
        {
            SpawnList.current.RemoveUnusedLevel(currentSetup.level - 1);
            currentSetup.level = 1;
        }
    }

    /// <summary>
    /// Inits the start ladder.
    /// </summary>
	private void InitStartLadder ()
	{
        sectorsSize = SpawnList.current.GetSectorsSize(currentSetup);
        ladderSections = null;

        sectionsSize = SpawnList.current.GetSectionsSize(currentSetup.level);
        ladderSections = new int[sectionsSize];

        for (int i = 0; i < ladderSections.GetLength(0); i++)
        {
            ladderSections[i] = i;
        }
	}

    /// <summary>
    /// Shuffle the specified array.
    /// shift the array
    /// </summary>
    /// <param name="arr">Arr.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
	public static void ShuffleArray<T>(T[] arr)
    {
        for (int i = arr.Length - 1; i > 0; i--)
        {
            // The integer Random.Range excludes its upper bound, so v runs 0 to i and an item may
            // stay where it is.
            int v = UnityEngine.Random.Range(0, i + 1);
            T q = arr[i];
            arr[i] = arr[v];
            arr[v] = q;
        }
    }

    private void ShuffleList(List<int> list)
    {
        for (var i = 0; i < list.Count; ++i)
        {
            var temp = list[i];
            // Here the range includes i, so an item may stay where it is.
            var randomIndex = UnityEngine.Random.Range(i, list.Count);
            list[i] = list[randomIndex];
            list[randomIndex] = temp;
        }
    }

	/// <summary>
	/// Returns the ladder size.
	/// </summary>
	/// <returns>The ladder size.</returns>
    public int GetLadderSize()
    {
        return SpawnList.current.GetSectionsSize(currentSetup.level);
    }

    /// <summary>
    /// Saves tutorial = 1 and marks the tutorial section for removal at the next Reset.
    /// </summary>
    public void TutorialDone()
    {
        GameManager.current.tutorial = 1;
        PlayerPrefs.SetInt("tutorial", GameManager.current.tutorial);
        PlayerPrefs.Save();
        needTutorialDelete = true;
    }

    public void SetNeedTutorialDelete(bool flag)
    {
        needTutorialDelete = flag;
    }

    public void TutorialStart()
    {
    }

}
