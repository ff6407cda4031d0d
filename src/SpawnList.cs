/*
 * Reads level layouts from XML text assets under Resources into a nested model: each LevelGlobal
 * comes from an index file in levels/data/ listing section file names, each LevelSections from one
 * such file under levels/, and each SetupSection holds the items and enemies of one Element_N
 * node. Start chooses the first level, and SetLoadSectionMarker loads a window of up to three
 * consecutive entries of directoryFilesName into levelGlobal. AddNextLevel appends the file after
 * the window, while SkipLevel and RemoveUnusedLevel drop entries from the front, which shifts
 * every later level index down. The getters index this model through a CurrentSetup's level,
 * section and sector.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One placed item of a sector, read from an Item_ node: type and sprite as integers, offset from
/// x, y, z and Euler rotation from wx, wy, wz.
/// </summary>
[System.Serializable]
public class Elements
{
    public int type;
    public int sprite;
    public Vector3 offset;
    public Vector3 rotation;
}

/// <summary>
/// One enemy of a sector, read from an Enemy_ node; same fields as Elements plus time and speed
/// taken from attributes of those names.
/// </summary>
[System.Serializable]
public class Enemy
{
    public int type;
    public int sprite;
    public Vector3 offset;
    public Vector3 rotation;
    public float time;
    public float speed;
}

/// <summary>
/// Contents of one sector, that is one Element_N node of a section file.
/// </summary>
[System.Serializable]
public class SetupSection
{
    public List<Elements> elements = new List<Elements>();
    public List<Enemy> enemy = new List<Enemy>();
}

/// <summary>
/// One section file; type holds the file name and size is set to the sector count read from it.
/// </summary>
[System.Serializable]
public class LevelSections
{
    public string type;
    public int sector;
    public int size;
    public List<SetupSection> sectors = new List<SetupSection>();
}

/// <summary>
/// One index file; type holds its name and size tracks sections.Count, kept in step by LoadLevel,
/// InsertSection and RemoveSection.
/// </summary>
[System.Serializable]
public class LevelGlobal
{
    public string type;
    public int section;
    public int size;
    public List<LevelSections> sections = new List<LevelSections>();
}

public class SpawnList : MonoBehaviour
{

    public static SpawnList current;

    /// <summary>
    /// Loaded window of levels; position 0 is the oldest level still held, not necessarily the
    /// first entry of directoryFilesName.
    /// </summary>
    public List<LevelGlobal> levelGlobal;

    /// <summary>
    /// A nonzero value overrides the GameManager start level in Start; zero means no override.
    /// </summary>
    public int ForceStartLevel;

    /// <summary>
    /// Window bounds into directoryFilesName: start inclusive, end exclusive and clamped to the
    /// list count.
    /// </summary>
    int loadSectionStartMarker;
    int loadSectionEndMarker;
    int maxSecMain;

    //** switch level
    int sectionPointerSize = 3;

    /// <summary>
    /// Names of the index files under levels/data/; a level number is an index into this list.
    /// </summary>
    public List<string> directoryFilesName;
    string pathLvFolder;
    string pathFolder;

    //** variables for insert level
    int levelToAdd;

    void Awake()
    {
        current = this;
    }

    public void Start()
    {
        // The folder paths are set before SetLoadSectionMarker because every loader builds its
        // Resources path from them.
        pathFolder = "levels/";
        pathLvFolder = "levels/data/";
        loadSectionStartMarker = GameManager.current.currentStartLevel;

        if (ForceStartLevel != 0)
        {
            GameManager.current.SetForceLevel(ForceStartLevel);
            SetLoadSectionMarker(ForceStartLevel);
        }
        else
        {
            SetLoadSectionMarker(loadSectionStartMarker);
        }
    }


    /// <summary>
    /// Sums the Game_ count of every index file in the window, the number of section files listed
    /// across those levels. Example: counts 5, 4 and 6 give 15.
    /// </summary>
    int SetMaxSecMain()
    {
        int max = 0;
        for (int i = loadSectionStartMarker; i < loadSectionEndMarker; i++)
        {
            max += GetMaxSizeSection(pathLvFolder + directoryFilesName[i]);
        }
        return max;
    }

    /// <summary>
    /// Replaces the whole window starting at level lv. Example: lv 5 gives end 8 and levelToAdd 8;
    /// with only 7 files the end is clamped to 7 and files 5 and 6 load, while levelToAdd, taken
    /// before the clamp, stays 8 so AddNextLevel adds nothing.
    /// </summary>
    public void SetLoadSectionMarker(int lv)
    {
        loadSectionStartMarker = lv;
        loadSectionEndMarker = sectionPointerSize + loadSectionStartMarker;
        levelToAdd = loadSectionEndMarker;

        if (loadSectionEndMarker > directoryFilesName.Count)
        {
            loadSectionEndMarker = directoryFilesName.Count;
        }

        levelGlobal = null;
        // Computed before any level is parsed; it reads only the index files.
        maxSecMain = SetMaxSecMain();

        levelGlobal = new List<LevelGlobal>();
        for (int x = loadSectionStartMarker; x < loadSectionEndMarker; x++)
        {
            LoadLevel(directoryFilesName[x]);
        }
        // Section 0 of the Lv0000 index goes in at position 1 of the first loaded level, right
        // after its first section; that level must exist and hold at least one section.
        if (GameManager.current.tutorial == 0)
        {
            InsertSection("Lv0000", 0, 0, 1);
        }
    }

    /// <summary>
    /// Appends the file after the window and advances levelToAdd; past the end of
    /// directoryFilesName it does nothing, and loadSectionEndMarker is left unchanged.
    /// </summary>
    public void AddNextLevel()
    {
        if (levelToAdd < directoryFilesName.Count)
        {
            LoadLevel(directoryFilesName[levelToAdd]);
            levelToAdd++;
        }
    }

    /// <summary>
    /// Loads one more level, then drops the first count levels; a count above levelGlobal.Count
    /// throws ArgumentException, and every remaining level index falls by count.
    /// </summary>
    public void SkipLevel(int count)
    {
        AddNextLevel();
        levelGlobal.RemoveRange(0, count);
    }

    /// <summary>
    /// Drops the first count levels without loading a replacement, with the same index shift.
    /// </summary>
    public void RemoveUnusedLevel(int count)
    {
        levelGlobal.RemoveRange(0, count);
    }

    /// <summary>
    /// Inserts section value of index file type at position insertSection of level insertLevel, and
    /// increments size to keep it equal to sections.Count; insertSection may equal the current
    /// count to append.
    /// </summary>
    public void InsertSection(string type, int value, int insertLevel, int insertSection)
    {
        levelGlobal[insertLevel].sections.Insert(insertSection, LoadSection(type, value));
        levelGlobal[insertLevel].size++;
    }

    /// <summary>
    /// Inverse of InsertSection: removes one section and decrements size to keep them equal.
    /// </summary>
    public void RemoveSection(int insertLevel, int insertSection)
    {
        levelGlobal[insertLevel].sections.RemoveAt(insertSection);
        levelGlobal[insertLevel].size--;
    }

    /// <summary>
    /// name is already a full Resources path, unlike LoadLevelData which prepends pathLvFolder; a
    /// missing asset, node or attribute ends in an exception.
    /// </summary>
    int GetMaxSizeSection(string name)
    {
        TextAsset objData = (TextAsset)Resources.Load(name, typeof(TextAsset));
        XmlDocument xmlDoc = new XmlDocument();
        // A null resolver stops XmlDocument from fetching external entities or DTDs named in the
        // file.
        xmlDoc.XmlResolver = null;

        xmlDoc.LoadXml(objData.text);

        XmlNodeList root = xmlDoc.GetElementsByTagName("Data");
        XmlNode sec = root[0].SelectSingleNode("Game_");
        return Convert.ToInt32(sec.Attributes["count"].Value);
    }

    /// <summary>
    /// Each index must be in range for its list, or ArgumentOutOfRangeException is thrown.
    /// </summary>
    public SetupSection GetElement(CurrentSetup curentSetup)
    {
        return levelGlobal[curentSetup.level].sections[curentSetup.section].sectors[curentSetup.sector];
    }

    public string GetNameSection(CurrentSetup curentSetup)
    {
        return levelGlobal[curentSetup.level].sections[curentSetup.section].type;
    }

    public int GetArrayAmount(int curentSetup)
    {
        return 0;
    }

    public int GetMaxSecMain()
    {
        return maxSecMain;
    }

    public int GetSectionsSize(int level)
    {
        return levelGlobal[level].size;
    }

    public int GetSectorsSize(CurrentSetup curentSetup)
    {
        int lv = curentSetup.level;
        return levelGlobal[lv].sections[curentSetup.section].size;
    }

    public int GetMaxLevels()
    {
        return directoryFilesName.Count - 2;
    }

    /// <summary>
    /// Returns the name attributes of Game_/Game_0 up to Game_/Game_(count-1) in order; a gap in
    /// that numbering makes SelectSingleNode return null and the read throws.
    /// </summary>
    List<string> LoadLevelData(string type)
    {
        TextAsset objData = (TextAsset)Resources.Load(pathLvFolder + type, typeof(TextAsset));
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(objData.text);
        XmlNodeList root = xmlDoc.GetElementsByTagName("Data");
        XmlNode level = root[0].SelectSingleNode("Game_");
        int lvCount = Convert.ToInt32(level.Attributes["count"].Value);

        List<string> lvList = new List<string>();

        for (int xLevel = 0; xLevel < lvCount; xLevel++)
        {
            level = root[0].SelectSingleNode("Game_/Game_" + xLevel);
            string lab = level.Attributes["name"].Value;
            lvList.Add(lab);
        }

        Resources.UnloadAsset(objData);
        return lvList;
    }

    /// <summary>
    /// Parses the same index file as LoadLevelData and returns the name at position value; a value
    /// outside 0..count-1 throws.
    /// </summary>
    string LoadSectionName(string type, int value)
    {
        TextAsset objData = (TextAsset)Resources.Load(pathLvFolder + type, typeof(TextAsset));
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(objData.text);
        XmlNodeList root = xmlDoc.GetElementsByTagName("Data");
        XmlNode level = root[0].SelectSingleNode("Game_");
        int lvCount = Convert.ToInt32(level.Attributes["count"].Value);

        List<string> lvList = new List<string>();

        for (int xLevel = 0; xLevel < lvCount; xLevel++)
        {
            level = root[0].SelectSingleNode("Game_/Game_" + xLevel);
            string lab = level.Attributes["name"].Value;
            lvList.Add(lab);
        }

        Resources.UnloadAsset(objData);
        return lvList[value];
    }

    /// <summary>
    /// Appends one LevelGlobal to levelGlobal, so the order of LoadLevel calls fixes level numbers.
    /// For each listed name it loads levels/&lt;name&gt;, reads the Section_1/Element_ count and
    /// parses each Element_N into a SetupSection.
    /// </summary>
    void LoadLevel(string type)
    {
        float x;
        float y;
        float z;

        LevelGlobal currentLevelGlobal = new LevelGlobal();
        currentLevelGlobal.type = type;

        List<string> lvList = LoadLevelData(type);
        int lvCount = lvList.Count;

        currentLevelGlobal.size = lvCount;

        for (int xLevel = 0; xLevel < lvCount; xLevel++)
        {
            TextAsset objData = (TextAsset)Resources.Load(pathFolder + lvList[xLevel], typeof(TextAsset));
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(objData.text);

            XmlNodeList root = xmlDoc.GetElementsByTagName("Section_1");
            XmlNode sec;
            sec = root[0].SelectSingleNode("Element_");
            int secCount = Convert.ToInt32(sec.Attributes["count"].Value);

            // Always equals xSection; it builds the Element_N path of the current sector.
            int children = 0;

            LevelSections currentLevelSections = new LevelSections();
            currentLevelSections.type = lvList[xLevel];
            currentLevelSections.size = secCount;

            for (int xSection = 0; xSection < secCount; xSection++)
            {
                // Later paths are resolved from the first Element_ node in document order.
                root = xmlDoc.GetElementsByTagName("Element_");
                sec = root[0].SelectSingleNode("Element_" + children + "/Item_");
                int seLenght = Convert.ToInt32(sec.Attributes["count"].Value);

                SetupSection setupSection = new SetupSection();

                for (int xSectionLenght = 0; xSectionLenght < seLenght; xSectionLenght++)
                {
                    // Item i of sector N lives at Element_N/Item_/Item_i, for example
                    // Element_2/Item_/Item_0.
                    sec = root[0].SelectSingleNode("Element_" + children + "/Item_" + "/Item_" + xSectionLenght);
                    Elements el = new Elements();
                    el.type = Convert.ToInt32(sec.Attributes["type"].Value);
                    el.sprite = Convert.ToInt32(sec.Attributes["sprite"].Value);
                    string xx = (sec.Attributes["x"].Value);
                    string yy = (sec.Attributes["y"].Value);
                    string zz = (sec.Attributes["z"].Value);

                    string xxr = (sec.Attributes["wx"].Value);
                    string yyr = (sec.Attributes["wy"].Value);
                    string zzr = (sec.Attributes["wz"].Value);

                    // The files write a dot as the decimal separator on every device.
                    x = float.Parse(xx, CultureInfo.InvariantCulture);
                    y = float.Parse(yy, CultureInfo.InvariantCulture);
                    z = float.Parse(zz, CultureInfo.InvariantCulture);

                    float rotx = float.Parse(xxr, CultureInfo.InvariantCulture);
                    float roty = float.Parse(yyr, CultureInfo.InvariantCulture);
                    float rotz = float.Parse(zzr, CultureInfo.InvariantCulture);

                    // Writing single components works because rotation is a field of the Elements
                    // object, not a returned copy.
                    el.rotation.x = rotx;
                    el.rotation.y = roty;
                    el.rotation.z = rotz;

                    el.offset = GetVector3(x, y, z);

                    setupSection.elements.Add(el);
                }

                // The Enemy_ node with its count attribute must exist even when a sector has no
                // enemies.
                sec = root[0].SelectSingleNode("Element_" + children + "/Enemy_");

                int eLenght = Convert.ToInt32(sec.Attributes["count"].Value);

                for (int xSectionLenght = 0; xSectionLenght < eLenght; xSectionLenght++)
                {
                    sec = root[0].SelectSingleNode("Element_" + children + "/Enemy_" + "/Enemy_" + xSectionLenght);
                    Enemy el = new Enemy();
                    el.type = Convert.ToInt32(sec.Attributes["type"].Value);
                    el.sprite = Convert.ToInt32(sec.Attributes["sprite"].Value);
                    string xx = (sec.Attributes["x"].Value);
                    string yy = (sec.Attributes["y"].Value);
                    string zz = (sec.Attributes["z"].Value);
                    string xxr = (sec.Attributes["wx"].Value);
                    string yyr = (sec.Attributes["wy"].Value);
                    string zzr = (sec.Attributes["wz"].Value);
                    x = float.Parse(xx, CultureInfo.InvariantCulture);
                    y = float.Parse(yy, CultureInfo.InvariantCulture);
                    z = float.Parse(zz, CultureInfo.InvariantCulture);
                    float rotx = float.Parse(xxr, CultureInfo.InvariantCulture);
                    float roty = float.Parse(yyr, CultureInfo.InvariantCulture);
                    float rotz = float.Parse(zzr, CultureInfo.InvariantCulture);
                    el.offset = GetVector3(x, y, z);
                    el.rotation.x = rotx;
                    el.rotation.y = roty;
                    el.rotation.z = rotz;
                    // time and speed are required; a missing attribute throws before the enemy is
                    // added.
                    el.time = float.Parse(sec.Attributes["time"].Value, CultureInfo.InvariantCulture);
                    el.speed = float.Parse(sec.Attributes["speed"].Value, CultureInfo.InvariantCulture);
                    setupSection.enemy.Add(el);
                }

                children++;
                currentLevelSections.sectors.Add(setupSection);
            }
            currentLevelGlobal.sections.Add(currentLevelSections);
            // Each section asset is unloaded right after its sectors are parsed.
            Resources.UnloadAsset(objData);
        }
        levelGlobal.Add(currentLevelGlobal);
    }

    /// <summary>
    /// Parses one section file, chosen by index from an index file, with the same layout as
    /// LoadLevel, and returns it without touching levelGlobal; InsertSection places it.
    /// </summary>
    LevelSections LoadSection(string type, int value)
    {
        float x;
        float y;
        float z;

        LevelSections currentLevelSections = new LevelSections();

        string lvFile = LoadSectionName(type, value);

        TextAsset objData = (TextAsset)Resources.Load(pathFolder + lvFile, typeof(TextAsset));
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(objData.text);

        XmlNodeList root = xmlDoc.GetElementsByTagName("Section_1");
        XmlNode sec;
        sec = root[0].SelectSingleNode("Element_");
        int secCount = Convert.ToInt32(sec.Attributes["count"].Value);

        int children = 0;

        currentLevelSections.type = lvFile;
        currentLevelSections.size = secCount;

        for (int xSection = 0; xSection < secCount; xSection++)
        {
            root = xmlDoc.GetElementsByTagName("Element_");
            sec = root[0].SelectSingleNode("Element_" + children + "/Item_");
            int seLenght = Convert.ToInt32(sec.Attributes["count"].Value);

            SetupSection setupSection = new SetupSection();

            for (int xSectionLenght = 0; xSectionLenght < seLenght; xSectionLenght++)
            {
                sec = root[0].SelectSingleNode("Element_" + children + "/Item_" + "/Item_" + xSectionLenght);
                Elements el = new Elements();
                el.type = Convert.ToInt32(sec.Attributes["type"].Value);
                el.sprite = Convert.ToInt32(sec.Attributes["sprite"].Value);
                string xx = (sec.Attributes["x"].Value);
                string yy = (sec.Attributes["y"].Value);
                string zz = (sec.Attributes["z"].Value);

                string xxr = (sec.Attributes["wx"].Value);
                string yyr = (sec.Attributes["wy"].Value);
                string zzr = (sec.Attributes["wz"].Value);

                x = float.Parse(xx, CultureInfo.InvariantCulture);
                y = float.Parse(yy, CultureInfo.InvariantCulture);
                z = float.Parse(zz, CultureInfo.InvariantCulture);

                float rotx = float.Parse(xxr, CultureInfo.InvariantCulture);
                float roty = float.Parse(yyr, CultureInfo.InvariantCulture);
                float rotz = float.Parse(zzr, CultureInfo.InvariantCulture);

                el.rotation.x = rotx;
                el.rotation.y = roty;
                el.rotation.z = rotz;


                el.offset = GetVector3(x, y, z);
                setupSection.elements.Add(el);
            }

            sec = root[0].SelectSingleNode("Element_" + children + "/Enemy_");

            int eLenght = Convert.ToInt32(sec.Attributes["count"].Value);

            for (int xSectionLenght = 0; xSectionLenght < eLenght; xSectionLenght++)
            {
                sec = root[0].SelectSingleNode("Element_" + children + "/Enemy_" + "/Enemy_" + xSectionLenght);
                Enemy el = new Enemy();
                el.type = Convert.ToInt32(sec.Attributes["type"].Value);
                el.sprite = Convert.ToInt32(sec.Attributes["sprite"].Value);
                string xx = (sec.Attributes["x"].Value);
                string yy = (sec.Attributes["y"].Value);
                string zz = (sec.Attributes["z"].Value);
                string xxr = (sec.Attributes["wx"].Value);
                string yyr = (sec.Attributes["wy"].Value);
                string zzr = (sec.Attributes["wz"].Value);
                x = float.Parse(xx, CultureInfo.InvariantCulture);
                y = float.Parse(yy, CultureInfo.InvariantCulture);
                z = float.Parse(zz, CultureInfo.InvariantCulture);
                float rotx = float.Parse(xxr, CultureInfo.InvariantCulture);
                float roty = float.Parse(yyr, CultureInfo.InvariantCulture);
                float rotz = float.Parse(zzr, CultureInfo.InvariantCulture);
                el.offset = GetVector3(x, y, z);
                el.rotation.x = rotx;
                el.rotation.y = roty;
                el.rotation.z = rotz;
                el.time = float.Parse(sec.Attributes["time"].Value, CultureInfo.InvariantCulture);
                el.speed = float.Parse(sec.Attributes["speed"].Value, CultureInfo.InvariantCulture);
                setupSection.enemy.Add(el);
            }

            children++;
            currentLevelSections.sectors.Add(setupSection);
        }
        Resources.UnloadAsset(objData);
        return currentLevelSections;
    }

    Vector3 GetVector3(float x, float y, float z)
    {
        return new Vector3(x, y, z);
    }
}
