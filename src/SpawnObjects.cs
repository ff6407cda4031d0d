/*
 * Fills one track section with pooled objects and clears it again. On every enable after the
 * first, Create reads the layout for SpawnScript's currentSetup from SpawnList, and Spawn takes
 * each element, then each enemy, from ObjectPool at this position plus its offset, recording them
 * in spawnList. A trigger with a Destroyer-tagged collider deactivates those objects, drops the
 * list, calls SpawnScript.Spawn and hides spawnObject. The coroutines run the same steps with 0.1
 * second pauses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Spawn objects.
/// </summary>
public class SpawnObjects : MonoBehaviour {
	/// <summary>
	/// my transformation
	/// </summary>
	public Transform spawnObject;
    public string sectionName;
	/// <summary>
	/// the section settings
	/// </summary>
	private SetupSection setupSection;
	/// <summary>
	/// The spawn object.
	/// </summary>
	private GameObject obj;
	/// <summary>
	/// The list with all elements
	/// </summary>
    public List<GameObject> spawnList;

    public UnityEngine.UI.Text text;
    /// <summary>
    /// The first OnEnable only clears this flag; each later one rebuilds the section through
    /// Create.
    /// </summary>
    private bool firstStart = true;

    private void OnEnable()
    {
        if (!firstStart)
        {
            Create();
        }
        else
        {
            firstStart = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Destroyer"))
        {
            DeactivateSection();
        }
    }

    void DeactivateSection()
    {
        for (int i = 0; i < spawnList.Count; i++)
        {
            if (spawnList[i] != null)
            {
                spawnList[i].SetActive(false);
                
            }
        }

        if (spawnList != null)
        {
            spawnList = null;
        }

        // One call per cleared section; it advances SpawnScript's sector, section or level
        // counters and moves its spawn position by spawnRange.
        SpawnScript.current.Spawn();
        spawnObject.gameObject.SetActive(false);
    }

    IEnumerator DisableSection()
    {
        // Unlike DeactivateSection, the next section is requested first and objects go one per 0.1
        // seconds, so 10 objects take about 1 second.
        SpawnScript.current.Spawn();

        for (int i = 0; i < spawnList.Count; i++)
        {
            yield return new WaitForSeconds(0.1f);
            if (spawnList[i] != null)
            {
                spawnList[i].SetActive(false);
            }
        }

        yield return new WaitForEndOfFrame();
        
        if (spawnList != null)
        {
            spawnList = null;
        }
        
        spawnObject.gameObject.SetActive(false);
    }

    public void Create()
    {
        spawnList = new List<GameObject>();
        // Both lookups use currentSetup as it stands when Create runs.
        setupSection = SpawnList.current.GetElement(SpawnScript.current.currentSetup);
        sectionName = SpawnList.current.GetNameSection(SpawnScript.current.currentSetup);
        Spawn();

    }

    void Spawn()
    {
        // Offsets are relative to this position: a section at (0,0,10) with offset (1,0,2) places
        // the item at (1,0,12).
        Vector3 spawnPos = transform.position;

        GameObject obj;

        for (int i = 0; i < setupSection.elements.Count; i++)
        {
            obj = ObjectPool.current.GetPooledObjectReturn(setupSection.elements[i].type, setupSection.elements[i].sprite, spawnPos + setupSection.elements[i].offset, setupSection.elements[i].rotation);
            // A null from the pool ends the whole fill: the item is logged and the remaining
            // items, and all enemies if an element failed, are not spawned.
            if (obj == null)
            {
                Debug.Log("object elements type: " + setupSection.elements[i].type + " sprite: " + setupSection.elements[i].sprite);
                return;
            }
            spawnList.Add(obj);
        }
        for (int i = 0; i < setupSection.enemy.Count; i++)
        {
            obj = ObjectPool.current.GetPooledObjectReturn(setupSection.enemy[i].type, setupSection.enemy[i].sprite, spawnPos + setupSection.enemy[i].offset, setupSection.enemy[i].rotation);
            if (obj == null)
            {
                Debug.Log("object elements type: " + setupSection.enemy[i].type + " sprite: " + setupSection.enemy[i].sprite);
                return;
            }
            // Only non-zero speeds configure movement, and such an enemy must carry a WalkEnemy
            // component.
            if (setupSection.enemy[i].speed != 0)
            {
                obj.GetComponent<WalkEnemy>().SetVariables(setupSection.enemy[i].speed, setupSection.enemy[i].time);
            }
            spawnList.Add(obj);
        }
    }

    IEnumerator SpawnElements()
    {
        Vector3 spawnPos = transform.position;

        for (int i = 0; i < setupSection.elements.Count; i++)
        {
            yield return new WaitForSeconds(0.1f);

            GameObject obj = ObjectPool.current.GetPooledObjectReturn(setupSection.elements[i].type, setupSection.elements[i].sprite, spawnPos + setupSection.elements[i].offset, setupSection.elements[i].rotation);

            // Here a null is logged and skipped, and the loop continues with the next item.
            if (obj == null)
            {
                Debug.Log("object elements type: " + setupSection.elements[i].type + " sprite: " + setupSection.elements[i].sprite);
            }
            else
            {
                spawnList.Add(obj);
            }

        }
        StartCoroutine("SpawnEnemy");
    }

    IEnumerator SpawnEnemy()
    {
        Vector3 spawnPos = transform.position;

        for (int i = 0; i < setupSection.enemy.Count; i++)
        {
            // With these waits, 5 elements and 3 enemies finish about 0.8 seconds after
            // SpawnElements starts.
            yield return new WaitForSeconds(0.1f);

            GameObject obj = ObjectPool.current.GetPooledObjectReturn(setupSection.enemy[i].type, setupSection.enemy[i].sprite, spawnPos + setupSection.enemy[i].offset, setupSection.enemy[i].rotation);

            if (obj == null)
            {
                Debug.Log("object elements type: " + setupSection.enemy[i].type + " sprite: " + setupSection.enemy[i].sprite);
            }
            else
            {
                if (setupSection.enemy[i].speed != 0)
                {
                    obj.GetComponent<WalkEnemy>().SetVariables(setupSection.enemy[i].speed, setupSection.enemy[i].time);
                }
                spawnList.Add(obj);
            }

        }
    }
}
