/*
 * Captures the tagged objects of the current scene into level sections and writes them as an XML
 * file named after the scene under Application.dataPath/Resources/Levels. Start finds the start
 * object and collects every tagged element, with its offset from that object, into
 * editsetupSection[0]. It sorts them by z and splits the start-to-end distance into spawn sectors
 * two units apart. It then assigns enemies by position, fills background elements up to a
 * per-sector quota and finally calls SaveData. GetSizeSection reads the sector count back from an
 * existing file when load is set. Offsets in the file are relative to the sector each element
 * landed in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.IO;
using System.Linq;
using System.Globalization;
using UnityEngine.SceneManagement;

public class SectipnSetup : MonoBehaviour
{
    /// <summary>
    /// Working sections; with load set Start replaces this list, otherwise it keeps the inspector
    /// contents, and index 0 receives every collected element.
    /// </summary>
    public List<EditSetupSection> editsetupSection;
    /// <summary>
    /// Spawn sectors built by Start and written out by SaveData, one Element_i node each.
    /// </summary>
    public List<StartSections> startSecObjList;

    /// <summary>
    /// Sized from the count in the existing file when load is set; Start only fills it with empty
    /// entries.
    /// </summary>
    public EditSetupSection[] LoadList;

    /// <summary>
    /// Distance along z between neighbouring sector centres, and the divisor that turns the level
    /// length into a sector count.
    /// </summary>
    int sizeOfSpawnSection = 2;
    private string filepath;
    private string pathFolder;

    public bool load;

    public float startObjPos;
    public float endObjPos;

    public WalkEnemy _script;

    void Start()
    {
        pathFolder = Application.dataPath + "/Resources/Levels/";
        // The file name follows the active scene, so each scene reads and writes its own level
        // file.
        filepath = SceneManager.GetActiveScene().name;
        filepath = pathFolder + filepath + ".xml";

        // GetSizeSection reads the file first, so load only works for a scene that has been saved
        // before.
        if (load)
        {
            int size = GetSizeSection(filepath);
            editsetupSection = new List<EditSetupSection>();
            LoadList = new EditSetupSection[size];
            for (int i = 0; i < LoadList.Length; i++)
            {
                LoadList[i] = new EditSetupSection();
            }
        }

        EditSetupSection editStart = new EditSetupSection();
        // One EditSetupSection instance is reused: each StartSection object overwrites obj and
        // zOffset and the same instance is appended, so the offsets below are measured from the
        // last start object found.
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("StartSection"))
        {
            editStart.obj = go;
            editStart.zOffset = go.transform.position.z;
            editsetupSection.Add(editStart);
        }

        foreach (GameObject wall in GameObject.FindGameObjectsWithTag("Tile"))
        {
            EditBgElements elem_wall = new EditBgElements();
            elem_wall.type = wall.GetComponent<Data>().type;
            elem_wall.sprite = wall.GetComponent<Data>().sprite;
            elem_wall.offset = GetOffset(editStart.obj, wall);
            elem_wall.rotation = GetRotation(editStart.obj, wall);
            editsetupSection[0].bgElements.Add(elem_wall);
        }
        foreach (GameObject decor in GameObject.FindGameObjectsWithTag("Decor"))
        {
            EditBgElements elem_decor = new EditBgElements();
            elem_decor.type = decor.GetComponent<Data>().type;
            elem_decor.sprite = decor.GetComponent<Data>().sprite;
            elem_decor.offset = GetOffset(editStart.obj, decor);
            elem_decor.rotation = GetRotation(editStart.obj, decor);
            editsetupSection[0].bgElements.Add(elem_decor);
        }

        // Enemies from the Enemy, EnemyLive and Cat tags are stored alike, with time and speed
        // read from their Data component.
        foreach (GameObject enemyLive in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            EditEnemy elem_enemy = new EditEnemy();
            elem_enemy.type = enemyLive.GetComponent<Data>().type;
            elem_enemy.sprite = enemyLive.GetComponent<Data>().sprite;
            elem_enemy.offset = GetOffset(editStart.obj, enemyLive);
            elem_enemy.rotation = GetRotation(editStart.obj, enemyLive);
            elem_enemy.time = enemyLive.GetComponent<Data>().time;
            elem_enemy.speed = enemyLive.GetComponent<Data>().speed;
            editsetupSection[0].editEnemy.Add(elem_enemy);
        }
        foreach (GameObject enemyLive in GameObject.FindGameObjectsWithTag("EnemyLive"))
        {
            EditEnemy elem_enemy = new EditEnemy();
            elem_enemy.type = enemyLive.GetComponent<Data>().type;
            elem_enemy.sprite = enemyLive.GetComponent<Data>().sprite;
            elem_enemy.offset = GetOffset(editStart.obj, enemyLive);
            elem_enemy.rotation = GetRotation(editStart.obj, enemyLive);
            elem_enemy.time = enemyLive.GetComponent<Data>().time;
            elem_enemy.speed = enemyLive.GetComponent<Data>().speed;
            editsetupSection[0].editEnemy.Add(elem_enemy);
        }
        foreach (GameObject cat in GameObject.FindGameObjectsWithTag("Cat"))
        {
            EditEnemy elem_enemy = new EditEnemy();
            elem_enemy.type = cat.GetComponent<Data>().type;
            elem_enemy.sprite = cat.GetComponent<Data>().sprite;
            elem_enemy.offset = GetOffset(editStart.obj, cat);
            elem_enemy.rotation = GetRotation(editStart.obj, cat);
            elem_enemy.time = cat.GetComponent<Data>().time;
            elem_enemy.speed = cat.GetComponent<Data>().speed;
            editsetupSection[0].editEnemy.Add(elem_enemy);
        }
        // ScoreCheck, tutorial, coin, gun and sound elements store no rotation, so they are
        // written with default zero angles; tiles, decor and the stop and finish triggers keep
        // theirs.
        foreach (GameObject scoreCheck in GameObject.FindGameObjectsWithTag("ScoreCheck"))
        {
            EditBgElements elem_score = new EditBgElements();
            elem_score.type = scoreCheck.GetComponent<Data>().type;
            elem_score.sprite = scoreCheck.GetComponent<Data>().sprite;
            elem_score.offset = GetOffset(editStart.obj, scoreCheck);
            editsetupSection[0].bgElements.Add(elem_score);
        }

        foreach (GameObject tutorial in GameObject.FindGameObjectsWithTag("TutorialTrigger"))
        {
            EditBgElements elem_tutorial = new EditBgElements();
            elem_tutorial.type = tutorial.GetComponent<Data>().type;
            elem_tutorial.sprite = tutorial.GetComponent<Data>().sprite;
            elem_tutorial.offset = GetOffset(editStart.obj, tutorial);
            editsetupSection[0].bgElements.Add(elem_tutorial);
        }
        foreach (GameObject stopTrigger in GameObject.FindGameObjectsWithTag("StopTrigger"))
        {
            EditBgElements elem_stopTrigger = new EditBgElements();
            elem_stopTrigger.type = stopTrigger.GetComponent<Data>().type;
            elem_stopTrigger.sprite = stopTrigger.GetComponent<Data>().sprite;
            elem_stopTrigger.offset = GetOffset(editStart.obj, stopTrigger);
            elem_stopTrigger.rotation = GetRotation(editStart.obj, stopTrigger);
            editsetupSection[0].bgElements.Add(elem_stopTrigger);
        }
        foreach (GameObject finishTrigger in GameObject.FindGameObjectsWithTag("FinishTrigger"))
        {
            EditBgElements elem_finishTrigger = new EditBgElements();
            elem_finishTrigger.type = finishTrigger.GetComponent<Data>().type;
            elem_finishTrigger.sprite = finishTrigger.GetComponent<Data>().sprite;
            elem_finishTrigger.offset = GetOffset(editStart.obj, finishTrigger);
            elem_finishTrigger.rotation = GetRotation(editStart.obj, finishTrigger);
            editsetupSection[0].bgElements.Add(elem_finishTrigger);
        }
        foreach (GameObject coin in GameObject.FindGameObjectsWithTag("Coin"))
        {
            EditBgElements elem_coin = new EditBgElements();
            elem_coin.type = coin.GetComponent<Data>().type;
            elem_coin.sprite = coin.GetComponent<Data>().sprite;
            elem_coin.offset = GetOffset(editStart.obj, coin);
            editsetupSection[0].bgElements.Add(elem_coin);
        }
        foreach (GameObject guns in GameObject.FindGameObjectsWithTag("Guns"))
        {
            EditBgElements elem_gun = new EditBgElements();
            elem_gun.type = guns.GetComponent<Data>().type;
            elem_gun.sprite = guns.GetComponent<Data>().sprite;
            elem_gun.offset = GetOffset(editStart.obj, guns);
            editsetupSection[0].bgElements.Add(elem_gun);
        }
        foreach (GameObject audio in GameObject.FindGameObjectsWithTag("SoundObject"))
        {
            EditBgElements elem_audio = new EditBgElements();
            elem_audio.type = audio.GetComponent<Data>().type;
            elem_audio.sprite = audio.GetComponent<Data>().sprite;
            elem_audio.offset = GetOffset(editStart.obj, audio);
            editsetupSection[0].bgElements.Add(elem_audio);
        }

        foreach (GameObject go in GameObject.FindGameObjectsWithTag("EndSection"))
        {
            EditSetupSection editEnd = new EditSetupSection();
            editEnd.obj = go;
            // zOffset changes from the start position into the section length plus 2; for example,
            // start z 10 and end z 60 give 60 - 10 + 2 = 52. With several end objects the formula
            // is applied again to the previous result.
            editsetupSection[0].zOffset = editEnd.obj.transform.position.z - editsetupSection[0].zOffset + 2;
        }

        // Sorting by z means the enemy pass and the fill pass below visit elements from the start
        // of the level forward.
        editsetupSection[0].bgElements = editsetupSection[0].bgElements.OrderBy(w => w.offset.z).ToList();
        editsetupSection[0].editEnemy = editsetupSection[0].editEnemy.OrderBy(w => w.offset.z).ToList();

        float zStart = GameObject.FindGameObjectWithTag("StartSection").transform.position.z;
        float zEnd = GameObject.FindGameObjectWithTag("EndSection").transform.position.z;

        // Sector count: whole units between start and end divided by sizeOfSpawnSection, at least
        // 12. For example, a length of 50.7 floors to 50 and gives 25 sectors; a length of 10
        // gives 5, which is raised to 12.
        int sizeSec = Mathf.FloorToInt(zEnd - zStart);
        sizeSec = sizeSec / sizeOfSpawnSection;
        sizeSec = Mathf.Max(sizeSec, 12);
        Debug.Log("sizeSec " + sizeSec);
        int sizeElements = editsetupSection[0].bgElements.Count + editsetupSection[0].editEnemy.Count;
        Debug.Log("sizeElements " + sizeElements);
        // Quota of elements per sector, rounded up; for example, 60 elements over 25 sectors gives
        // ceil(2.4) = 3. The float division keeps the fraction so that the rounding up can happen.
        int sizeInOneSector = Mathf.CeilToInt((float)sizeElements / (float)sizeSec);
        Debug.Log("sizeInOneSector " + sizeInOneSector);


        for (int i = 0; i < sizeSec; i++)
        {
            StartSections sSection = new StartSections();
            sSection.pos.x = 0;
            sSection.pos.y = 0;
            // Sector i is centred at z = 2i and covers z from 2i - 1 up to but not including 2i +
            // 1, so neighbours touch without overlap; sector 0 spans -1 to 1.
            sSection.pos.z = i * sizeOfSpawnSection;
            sSection.range.x = sSection.pos.z - 1;
            sSection.range.y = sSection.pos.z + 1;
            startSecObjList.Add(sSection);
        }

        // Each enemy goes to the sector whose range holds its z, and its offset is rewritten
        // relative to that sector's centre; for example, z 4.3 falls in sector 2 (3 to 5) and is
        // stored as 0.3. An enemy outside every range is placed in no sector and is not saved.
        for (int i = 0; i < editsetupSection[0].editEnemy.Count; i++)
        {
            float val = editsetupSection[0].editEnemy[i].offset.z;
            for (int j = 0; j < sizeSec; j++)
            {
                if (startSecObjList[j].range.x <= val && val < startSecObjList[j].range.y)
                {
                    Vector3 po = editsetupSection[0].editEnemy[i].offset - startSecObjList[j].pos;

                    editsetupSection[0].editEnemy[i].offset = po;
                    startSecObjList[j].editEnemy.Add(editsetupSection[0].editEnemy[i]);
                    break;
                }
            }
        }

        // Background elements are placed by count, not by position: each goes to the first sector
        // whose background count is below the quota minus that sector's enemies. With a quota of
        // 3, a sector holding one enemy accepts two background elements. The offset is made
        // relative to the chosen sector, so an element at z 9 placed in sector 0 keeps z 9.
        // Elements that find room in no sector are not saved.
        for (int ii = 0; ii < editsetupSection[0].bgElements.Count; ii++)
        {
            bool skip = false;
            for (int jj = 0; jj < sizeSec; jj++)
            {
                if (skip == true)
                {
                    Vector3 po1 = editsetupSection[0].bgElements[ii].offset - startSecObjList[jj].pos;
                    editsetupSection[0].bgElements[ii].offset = po1;
                    startSecObjList[jj].bgElements.Add(editsetupSection[0].bgElements[ii]);
                    skip = false;
                    break;
                }
                if (startSecObjList[jj].bgElements.Count < sizeInOneSector - startSecObjList[jj].editEnemy.Count)
                {
                    Vector3 po2 = editsetupSection[0].bgElements[ii].offset - startSecObjList[jj].pos;
                    editsetupSection[0].bgElements[ii].offset = po2;
                    startSecObjList[jj].bgElements.Add(editsetupSection[0].bgElements[ii]);
                    skip = false;
                    break;
                }
            }
        }
        // Writing runs last, after both passes have filled startSecObjList.
        SaveData(filepath);
    }
    private int GetSizeSection(string filepath)
    {
        int val = 0;
        XmlDocument doc = new XmlDocument();
        // With no resolver, external resources referenced by the file are not fetched while it
        // loads.
        doc.XmlResolver = null;

        // A malformed file is only logged, after which the lookups below find no Section_1 node
        // and throw; a missing file throws from Load itself, since only XmlException is caught.
        try
        {
            doc.Load(filepath);
        }
        catch (XmlException e)
        {
            Debug.Log(e);
        }

        XmlNodeList sectionsNode = doc.GetElementsByTagName("Section_1");
        XmlNode elementNodes = sectionsNode[0].SelectSingleNode("Element_");

        // Reads the count attribute that SaveData writes on the Element_ node, which is the number
        // of sectors last saved.
        val = Convert.ToInt32(elementNodes.Attributes["count"].Value);
        return val;
    }
    private Vector3 GetOffset(GameObject parent, GameObject child)
    {
        // A plain world-space difference, so the parent's rotation and scale play no part in the
        // offset.
        return child.transform.position - parent.transform.position;
    }
    private Vector3 GetRotation(GameObject parent, GameObject child)
    {
        // The child's own world rotation as Euler angles in degrees; the parent does not affect
        // the result.
        return child.transform.rotation.eulerAngles;
    }
    private void SaveData(string filepath)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        XmlNode sectionsNode = null;

        // A new document gets a Section_1 root; an existing file is loaded and its root element
        // reused.
        if (!File.Exists(filepath))
        {
            sectionsNode = doc.CreateElement("Section_1");
            doc.AppendChild(sectionsNode);
        }
        else
        {
            doc.Load(filepath);
            sectionsNode = doc.DocumentElement;
        }
        // RemoveAll drops the root's children and attributes, so the file ends up holding only
        // this run's sectors.
        sectionsNode.RemoveAll();

        XmlElement elementNodes;
        XmlAttribute elementAtt;

        elementNodes = doc.CreateElement("Element_");
        // The count attribute lets GetSizeSection learn the sector total without walking the child
        // nodes.
        elementAtt = doc.CreateAttribute("count"); elementAtt.Value = startSecObjList.Count.ToString();
        elementNodes.SetAttributeNode(elementAtt);
        sectionsNode.AppendChild(elementNodes);

        for (int i = 0; i < startSecObjList.Count; i++)
        {
            // Child names carry their index (Element_0, Item_0, Enemy_0 and so on), and each group
            // is preceded by a node holding its count.
            XmlElement itemNodes = doc.CreateElement("Element_" + i);
            elementNodes.AppendChild(itemNodes);

            XmlElement spriteNodes = doc.CreateElement("Item_");
            elementAtt = doc.CreateAttribute("count"); elementAtt.Value = startSecObjList[i].bgElements.Count.ToString();
            spriteNodes.SetAttributeNode(elementAtt);
            itemNodes.AppendChild(spriteNodes);

            for (int j = 0; j < startSecObjList[i].bgElements.Count; j++)
            {
                XmlElement spriteField = doc.CreateElement("Item_" + j);
                spriteNodes.AppendChild(spriteField);

                elementAtt = doc.CreateAttribute("type"); elementAtt.Value = startSecObjList[i].bgElements[j].type.ToString();
                spriteField.SetAttributeNode(elementAtt);
                elementAtt = doc.CreateAttribute("sprite"); elementAtt.Value = startSecObjList[i].bgElements[j].sprite.ToString();
                spriteField.SetAttributeNode(elementAtt);
                // Numbers use the invariant culture so the decimal separator is a point whatever
                // the machine's locale.
                elementAtt = doc.CreateAttribute("x"); elementAtt.Value = startSecObjList[i].bgElements[j].offset.x.ToString(CultureInfo.InvariantCulture);
                spriteField.SetAttributeNode(elementAtt);
                elementAtt = doc.CreateAttribute("y"); elementAtt.Value = startSecObjList[i].bgElements[j].offset.y.ToString(CultureInfo.InvariantCulture);
                spriteField.SetAttributeNode(elementAtt);
                elementAtt = doc.CreateAttribute("z"); elementAtt.Value = startSecObjList[i].bgElements[j].offset.z.ToString(CultureInfo.InvariantCulture);
                spriteField.SetAttributeNode(elementAtt);
                elementAtt = doc.CreateAttribute("wx"); elementAtt.Value = startSecObjList[i].bgElements[j].rotation.x.ToString(CultureInfo.InvariantCulture);
                spriteField.SetAttributeNode(elementAtt);
                elementAtt = doc.CreateAttribute("wy"); elementAtt.Value = startSecObjList[i].bgElements[j].rotation.y.ToString(CultureInfo.InvariantCulture);
                spriteField.SetAttributeNode(elementAtt);
                elementAtt = doc.CreateAttribute("wz"); elementAtt.Value = startSecObjList[i].bgElements[j].rotation.z.ToString(CultureInfo.InvariantCulture);
                spriteField.SetAttributeNode(elementAtt);
            }

            XmlElement enemyNodes = doc.CreateElement("Enemy_");
            elementAtt = doc.CreateAttribute("count"); elementAtt.Value = startSecObjList[i].editEnemy.Count.ToString();
            enemyNodes.SetAttributeNode(elementAtt);
            itemNodes.AppendChild(enemyNodes);

            for (int j = 0; j < startSecObjList[i].editEnemy.Count; j++)
            {
                XmlElement enemyField = doc.CreateElement("Enemy_" + j);
                enemyNodes.AppendChild(enemyField);

                elementAtt = doc.CreateAttribute("type"); elementAtt.Value = startSecObjList[i].editEnemy[j].type.ToString();
                enemyField.SetAttributeNode(elementAtt);
                elementAtt = doc.CreateAttribute("sprite"); elementAtt.Value = startSecObjList[i].editEnemy[j].sprite.ToString();
                enemyField.SetAttributeNode(elementAtt);
                elementAtt = doc.CreateAttribute("x"); elementAtt.Value = startSecObjList[i].editEnemy[j].offset.x.ToString(CultureInfo.InvariantCulture);
                enemyField.SetAttributeNode(elementAtt);
                elementAtt = doc.CreateAttribute("y"); elementAtt.Value = startSecObjList[i].editEnemy[j].offset.y.ToString(CultureInfo.InvariantCulture);
                enemyField.SetAttributeNode(elementAtt);
                elementAtt = doc.CreateAttribute("z"); elementAtt.Value = startSecObjList[i].editEnemy[j].offset.z.ToString(CultureInfo.InvariantCulture);
                enemyField.SetAttributeNode(elementAtt);
                elementAtt = doc.CreateAttribute("wx"); elementAtt.Value = startSecObjList[i].editEnemy[j].rotation.x.ToString(CultureInfo.InvariantCulture);
                enemyField.SetAttributeNode(elementAtt);
                elementAtt = doc.CreateAttribute("wy"); elementAtt.Value = startSecObjList[i].editEnemy[j].rotation.y.ToString(CultureInfo.InvariantCulture);
                enemyField.SetAttributeNode(elementAtt);
                elementAtt = doc.CreateAttribute("wz"); elementAtt.Value = startSecObjList[i].editEnemy[j].rotation.z.ToString(CultureInfo.InvariantCulture);
                enemyField.SetAttributeNode(elementAtt);
                // Enemy entries add time and speed to the eight attributes that background items
                // carry.
                elementAtt = doc.CreateAttribute("time"); elementAtt.Value = startSecObjList[i].editEnemy[j].time.ToString(CultureInfo.InvariantCulture);
                enemyField.SetAttributeNode(elementAtt);
                elementAtt = doc.CreateAttribute("speed"); elementAtt.Value = startSecObjList[i].editEnemy[j].speed.ToString(CultureInfo.InvariantCulture);
                enemyField.SetAttributeNode(elementAtt);
            }         
        }

        // Save overwrites the whole file at filepath.
        doc.Save(filepath);
        Debug.Log("Saved");
    }

    int CalculateSectorsCount(int val)
    {
        // Dividing by a float keeps the fraction so the ceiling rounds up; for example, 23 gives
        // 2.09 and returns 3, while 22 returns 2.
        float oneSector = val / (float)11;
        Debug.Log(oneSector);
        int test = Mathf.CeilToInt(oneSector);
        Debug.Log(test);
        return test;
    }

    Vector3 GetVector3(float x, float y, float z)
    {
        return new Vector3(x, y, z);
    }
}
