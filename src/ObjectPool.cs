/*
 * Builds EZObjectPools pools from inspector-set template arrays at startup and hands out pooled
 * objects by a numeric category and index. It also gathers on-screen enemies and removes them one
 * by one with delays. Awake publishes the instance in current, and Start calls Create, which fills
 * each pool list in step with its template array so that list index equals array index.
 * CheckVisibleEnemy must run before DestroyVisibleEnemy, since the coroutine walks only the list
 * that CheckVisibleEnemy filled and sorted.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using EZObjectPools;

public class ObjectPool : MonoBehaviour
{

    /// <summary>
    /// Single shared instance, assigned in Awake; other scripts reach the pools through it.
    /// </summary>
    public static ObjectPool current;

    public Transform objectPool;
    /// <summary>
    /// Each template array fixes pool order: after Create, element i of an array and element i of
    /// its pool list describe the same pool, so the array index is the sprite argument callers
    /// pass.
    /// </summary>
    public TemplateClass[] spawnObject;
    public TemplateClass[] tile;
    public TemplateClass[] obj_xp;
    public TemplateClass[] obj_np;
    public TemplateClass[] obj_lp;
    public TemplateClass[] obj_part;

    [HideInInspector]
    public List<EZObjectPool> poolSpawnObject;
    [HideInInspector]
    public List<EZObjectPool> poolTile;
    [HideInInspector]
    public List<EZObjectPool> poolObj_xp;
    [HideInInspector]
    public List<EZObjectPool> poolObj_np;
    [HideInInspector]
    public List<EZObjectPool> poolObj_lp;
    [HideInInspector]
    public List<EZObjectPool> poolObj_part;

    /// <summary>
    /// Enemies chosen by CheckVisibleEnemy, sorted by z, each carrying the delay DisableEnemy waits
    /// before handling it; cleared and rebuilt on every check.
    /// </summary>
    public List<DeatroyVisibleObject> visibleEnemy = new List<DeatroyVisibleObject>();

    void Awake()
    {
        current = this;
    }

    void Start()
    {
        //Calls the function that is used to create a pool
        Create();
    }

    /// <summary>
    /// Runs once from Start; the six loops follow one pattern on different array and list pairs,
    /// appending exactly one entry per slot so indices line up.
    /// </summary>
    void Create()
    {
        for (int iSpawnObject = 0; iSpawnObject < spawnObject.Length; iSpawnObject++)
        {
            //Checks and runs if the class isn't empty
            if (spawnObject[iSpawnObject].Template != null)
            {
                //Sets the PoolName, I personally use the game objects name as the PoolName, you may use something else
                spawnObject[iSpawnObject].PoolName = spawnObject[iSpawnObject].Template.name;
                //creates the actual pool
                poolSpawnObject.Add(EZObjectPool.CreateObjectPool(spawnObject[iSpawnObject].Template, spawnObject[iSpawnObject].PoolName, spawnObject[iSpawnObject].PoolSize, spawnObject[iSpawnObject].AutoResize, spawnObject[iSpawnObject].InstantiateOnAwake, spawnObject[iSpawnObject].Shared));
            }
            else
            {
                //Simply adds an null value to poolSpawnObject this is needed for having size on default setting when not in use at all
                poolSpawnObject.Add(null);
            }
        }

        // A sprite index whose slot had no template maps to a null entry, and the getters below
        // throw NullReferenceException on it.
        for (int iTile = 0; iTile < tile.Length; iTile++)
        {
            if (tile[iTile].Template != null)
            {
                tile[iTile].PoolName = tile[iTile].Template.name;
                poolTile.Add(EZObjectPool.CreateObjectPool(tile[iTile].Template, tile[iTile].PoolName, tile[iTile].PoolSize, tile[iTile].AutoResize, tile[iTile].InstantiateOnAwake, tile[iTile].Shared));
            }
            else
            {
                poolTile.Add(null);
            }
        }

        for (int iObj_xp = 0; iObj_xp < obj_xp.Length; iObj_xp++)
        {
            if (obj_xp[iObj_xp].Template != null)
            {
                obj_xp[iObj_xp].PoolName = obj_xp[iObj_xp].Template.name;
                poolObj_xp.Add(EZObjectPool.CreateObjectPool(obj_xp[iObj_xp].Template, obj_xp[iObj_xp].PoolName, obj_xp[iObj_xp].PoolSize, obj_xp[iObj_xp].AutoResize, obj_xp[iObj_xp].InstantiateOnAwake, obj_xp[iObj_xp].Shared));
            }
            else
            {
                poolObj_xp.Add(null);
            }
        }

        for (int iObj_np = 0; iObj_np < obj_np.Length; iObj_np++)
        {
            if (obj_np[iObj_np].Template != null)
            {
                obj_np[iObj_np].PoolName = obj_np[iObj_np].Template.name;
                poolObj_np.Add(EZObjectPool.CreateObjectPool(obj_np[iObj_np].Template, obj_np[iObj_np].PoolName, obj_np[iObj_np].PoolSize, obj_np[iObj_np].AutoResize, obj_np[iObj_np].InstantiateOnAwake, obj_np[iObj_np].Shared));
            }
            else
            {
                poolObj_np.Add(null);
            }
        }

        for (int iObj_lp = 0; iObj_lp < obj_lp.Length; iObj_lp++)
        {
            if (obj_lp[iObj_lp].Template != null)
            {
                obj_lp[iObj_lp].PoolName = obj_lp[iObj_lp].Template.name;
                poolObj_lp.Add(EZObjectPool.CreateObjectPool(obj_lp[iObj_lp].Template, obj_lp[iObj_lp].PoolName, obj_lp[iObj_lp].PoolSize, obj_lp[iObj_lp].AutoResize, obj_lp[iObj_lp].InstantiateOnAwake, obj_lp[iObj_lp].Shared));
            }
            else
            {
                poolObj_lp.Add(null);
            }
        }

        for (int iObj_part = 0; iObj_part < obj_part.Length; iObj_part++)
        {
            if (obj_part[iObj_part].Template != null)
            {
                obj_part[iObj_part].PoolName = obj_part[iObj_part].Template.name;
                poolObj_part.Add(EZObjectPool.CreateObjectPool(obj_part[iObj_part].Template, obj_part[iObj_part].PoolName, obj_part[iObj_part].PoolSize, obj_part[iObj_part].AutoResize, obj_part[iObj_part].InstantiateOnAwake, obj_part[iObj_part].Shared));
            }
            else
            {
                poolObj_part.Add(null);
            }
        }
    }

    /// <summary>
    /// Draws the next object from the first spawn-object pool, placed at position with Euler angles
    /// rotation.
    /// </summary>
    public void GetPooledSpawnObject(int type, int sprite, Vector3 position, Vector3 rotation)
    {
        poolSpawnObject[0].TryGetNextObject(position, rotation);
    }
    /// <summary>
    /// Type 0 picks a tile pool and types 1 to 4 pick the obj_xp, obj_np, obj_lp and obj_part
    /// pools, with sprite indexing into that list. Any other type does nothing, and the result of
    /// TryGetNextObject is not reported.
    /// </summary>
    public void GetPooledObject(int type, int sprite, Vector3 position, Vector3 rotation)
    {
        switch (type)
        {
            case 0:
                poolTile[sprite].TryGetNextObject(position, rotation);
                break;
            case 1:
                poolObj_xp[sprite].TryGetNextObject(position, rotation);
                break;
            case 2:
                poolObj_np[sprite].TryGetNextObject(position, rotation);
                break;
            case 3:
                poolObj_lp[sprite].TryGetNextObject(position, rotation);
                break;
            case 4:
                poolObj_part[sprite].TryGetNextObject(position, rotation);
                break;
        }
    }

    /// <summary>
    /// Same mapping as GetPooledObject, but hands back the spawned object; null means either an
    /// unknown type or that TryGetNextObject returned false. Example: type 3, sprite 2 takes
    /// poolObj_lp[2].
    /// </summary>
    public GameObject GetPooledObjectReturn(int type, int sprite, Vector3 position, Vector3 rotation)
    {
        GameObject insObj;
        switch (type)
        {
            case 0:
                if (poolTile[sprite].TryGetNextObject(position, rotation, out insObj))
                {
                    return insObj;
                }
                break;
            case 1:
                if (poolObj_xp[sprite].TryGetNextObject(position, rotation, out insObj))
                {
                    return insObj;
                }
                break;
            case 2:
                if (poolObj_np[sprite].TryGetNextObject(position, rotation, out insObj))
                {
                    return insObj;
                }
                break;
            case 3:
                if (poolObj_lp[sprite].TryGetNextObject(position, rotation, out insObj))
                {
                    return insObj;
                }
                break;
            case 4:
                if (poolObj_part[sprite].TryGetNextObject(position, rotation, out insObj))
                {
                    return insObj;
                }
                break;
        }
        return null;
    }

    /// <summary>
    /// Calls Reset on the first spawn-object pool without a null check, and on every non-null pool
    /// of the other five lists; loop bounds use the template arrays, which match the list lengths
    /// after Create.
    /// </summary>
    public void Reset()
    {
        poolSpawnObject[0].Reset();
        for (int i = 0; i < tile.Length; i++)
        {
            if (poolTile[i] != null)
                poolTile[i].Reset();
        }
        for (int i = 0; i < obj_xp.Length; i++)
        {
            if (poolObj_xp[i] != null)
                poolObj_xp[i].Reset();
        }
        for (int i = 0; i < obj_np.Length; i++)
        {
            if (poolObj_np[i] != null)
                poolObj_np[i].Reset();
        }
        for (int i = 0; i < obj_lp.Length; i++)
        {
            if (poolObj_lp[i] != null)
                poolObj_lp[i].Reset();
        }
        for (int i = 0; i < obj_part.Length; i++)
        {
            if (poolObj_part[i] != null)
                poolObj_part[i].Reset();
        }
    }

    /// <summary>
    /// Rebuilds visibleEnemy from active objects tagged Enemy or EnemyLive whose Renderer reports
    /// visible; each such object needs a Renderer and a BoxCollider, or the component access
    /// throws.
    /// </summary>
    public void CheckVisibleEnemy()
    {
        GameObject[] enemy = GameObject.FindGameObjectsWithTag("Enemy");
        GameObject[] enemy_ = GameObject.FindGameObjectsWithTag("EnemyLive");
        float pos = PlayerController.current.GetPlayerZPosition();
        visibleEnemy.Clear();
        // Delay given to each enemy. It starts at 0.2 seconds and, once any enemy's near face is
        // under 2 units ahead of the player, drops to 0 for that enemy and every one added after
        // it in this call, including those in the second loop.
        float addTime = 0.2f;
        foreach (GameObject obj in enemy)
        {
            if (obj.activeInHierarchy && obj.GetComponent<Renderer>().isVisible)
            {
                DeatroyVisibleObject d = new DeatroyVisibleObject();
                d.obj = obj;
                float offset = obj.GetComponent<BoxCollider>().size.z / 2;
                // Distance from the player to the collider's near z face. Example: centre z 10 and
                // collider depth 4 give offset 2, and a player at z 7 yields 10 - 2 - 7 = 1, which
                // is below 2 and zeroes addTime.
                float dist = (obj.transform.position.z - offset) - pos;
                if (dist < 2)
                    addTime = 0;
                visibleEnemy.Add(d);
                d.tm = addTime;
            }
        }
        foreach (GameObject obj in enemy_)
        {
            if (obj.activeInHierarchy && obj.GetComponent<Renderer>().isVisible)
            {
                DeatroyVisibleObject d = new DeatroyVisibleObject();
                d.obj = obj;
                float offset = obj.GetComponent<BoxCollider>().size.z / 2;
                float dist = (obj.transform.position.z - offset) - pos;
                if (dist < 2)
                    addTime = 0;
                visibleEnemy.Add(d);
                d.tm = addTime;
            }
        }

        if (visibleEnemy.Count > 1)
        {
            // Lowest z comes first, so DisableEnemy handles enemies in z order; the ordering
            // ignores the assigned delays.
            visibleEnemy = visibleEnemy.OrderBy(w => w.obj.transform.position.z).ToList();
        }
    }

    /// <summary>
    /// Acts only when the last CheckVisibleEnemy found something; the coroutine is started by name,
    /// so renaming DisableEnemy breaks this call without a compile error.
    /// </summary>
    public void DestroyVisibleEnemy()
    {
        if (visibleEnemy.Count > 0)
        {
            AudioManager.current.PlayContinueDestroyEnemySound();
            StartCoroutine("DisableEnemy");
        }
    }

    /// <summary>
    /// Waits each entry's tm seconds before acting on it, so the total time is the sum of delays,
    /// for example three entries at 0.2 s take 0.6 s. The field is read on every step, so a
    /// CheckVisibleEnemy call meanwhile changes what later steps see.
    /// </summary>
    IEnumerator DisableEnemy()
    {
        for (int i = 0; i < visibleEnemy.Count; i++)
        {
            yield return new WaitForSeconds(visibleEnemy[i].tm);
            try
            {
                // EnemyLive objects are killed through their EnemyHealth; plain Enemy objects get
                // an object from obj_part slot 1 spawned at their place and are then moved to the
                // world origin.
                if (visibleEnemy[i].obj.tag == "EnemyLive")
                {
                    visibleEnemy[i].obj.GetComponent<EnemyHealth>().Kill(false);
                }
                else if (visibleEnemy[i].obj.tag == "Enemy")
                {
                    current.GetPooledObject(4, 1, visibleEnemy[i].obj.transform.position, visibleEnemy[i].obj.transform.eulerAngles);
                    visibleEnemy[i].obj.transform.position = new Vector3(0, 0, 0);
                }
            }
            catch
            {
                // An exception for one entry is caught and printed, and the loop goes on with the
                // next entry.
                print("DisableEnemy: out of range DisableEnemy: out of rangeDisableEnemy: out of rangeDisableEnemy: out of rangeDisableEnemy: out of rangeDisableEnemy: out of rangeDisableEnemy: out of range");
            }
        }
    }
}
