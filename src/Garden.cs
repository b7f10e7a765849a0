/*
 * Runs a garden scene: the static Garden instance holds the path and pool tile lists, the
 * gardeners and a GardenRuntime, which recounts tiles once per second through SlowUpdate and also
 * every frame while there are plants but no walkers. Each recount derives visitor numbers from the
 * path length and a day or night split, then GardenVisitors spawns walkers when none exist.
 * SaveLoadGarden copies placed bought items, scenario items and path tiles into serializable
 * lists, and later rebuilds the scene from them. Awake must set Garden.garden before any of these
 * run, since the other classes reach the scene only through that static field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;

[Serializable]
public class GardenVisitors
{
    public List<Walker> HalloweenList;
    public int Halloween;
    public List<Walker> PeopleList;
    public int People;
    public int TotalVisitors;

    /// <summary>
    /// Builds a new list each call, with Halloween walkers first and people after them, so changing
    /// the result leaves the stored lists as they are.
    /// </summary>
    public List<Walker> VisitorsList()
    {
        var newList = new List<Walker>();
        newList.AddRange(HalloweenList);
        newList.AddRange(PeopleList);
        return newList;
    }

    public void Add(Walker walker)
    {
        // Walkers of any other VisitorType are ignored here and in Remove.
        switch (walker.Config.VisitorType)
        {
            case VisitorType.People:
                PeopleList.Add(walker);
                break;
            case VisitorType.Halloween:
                HalloweenList.Add(walker);
                break;
        }
    }

    public void Remove(Walker walker)
    {
        switch (walker.Config.VisitorType)
        {
            case VisitorType.People:
                PeopleList.Remove(walker);
                break;
            case VisitorType.Halloween:
                HalloweenList.Remove(walker);
                break;
        }
    }
    
    public void CheckSpawnVisitors()
    {
        // Spawns only when no walker is counted and at least one plant exists, so repeated calls
        // do not add walkers on top of a live crowd. The loops run from 1 to the count, so a count
        // of zero or less spawns nothing.
        if (Garden.garden.GardenRuntime.TotalWalker <= 0 && Garden.garden.GardenRuntime.Plants > 0)
        {
            for (var i = 1; i <= People; i++)
            {
                Walker.InstantiateWalker(VisitorType.People);
            }

            for (var i = 1; i <= Halloween; i++)
            {
                Walker.InstantiateWalker(VisitorType.Halloween);
            }
        }
    }

    public int Count()
    {
        return PeopleList.Count + HalloweenList.Count;
    }
}

[Serializable]
public class GardenRuntime
{
    public int FreeSpace;
    public int FreeSpacePathway;
    public int FreeSpacePond;
    public bool FirstSpawnVisitors = true;
    public int Plants;
    public float PorcentagemComPlantas;
    public float PorcentagemVisitantes;
    public int UnlockedSpace;
    public GardenVisitors Visitors;

    [SerializeField] public int TotalWalker;

    public void Start()
    {
    }

    public void Update()
    {
        ControlGardenSpawn();
    }

    /// <summary>
    /// Recounts everything from scratch on each call. It runs once in Garden.Start, once per second
    /// from SlowUpdate, and from Garden.Update on every frame while there are plants but no
    /// walkers.
    /// </summary>
    public void ControlGardenSpawn()
    {
        FreeSpace = 0;
        UnlockedSpace = 0;

        // Locked and empty are checked on their own, so one tile can add to both counters.
        foreach (CTile _ctile in IsoManager.instance.gridTileScripts)
        {
            if (_ctile != null && _ctile.Locked == false)
                UnlockedSpace++;
            if (_ctile != null && _ctile.isEmpty())
                FreeSpace++;
        }

        // UnlockedSpace / 2 is integer division and already drops the remainder before FloorToInt
        // sees it, e.g. 9 unlocked tiles give 4 pathway and 2 pond.
        FreeSpacePathway = Mathf.FloorToInt(UnlockedSpace / 2);
        FreeSpacePond = Mathf.FloorToInt(UnlockedSpace / 4);

        Plants = CSprite.CSpriteList.CountNotBuildMode();
        // The percentage is taken against free tiles, not all tiles: 5 plants over 20 free tiles
        // gives 25. The guard gives 0 and avoids dividing by zero.
        PorcentagemComPlantas = Plants > 0 && FreeSpace > 0 ? (Plants * 100f) / FreeSpace : 0;
        PorcentagemVisitantes = 0f;

        PorcentagemVisitantes = 0.15f;

        // The first four path tiles are not counted. With 24 path tiles, (24 - 4) * 0.15 = 3.0,
        // which rounds up to 3 visitors. Fewer than four tiles give a negative total, which the
        // check further down sets to zero.
        Visitors.TotalVisitors = Mathf.CeilToInt((Garden.garden.GardenPathWay.Count - 4) * PorcentagemVisitantes);
                
        if (IsoManager.instance.Night)
        {
            // At night 30 % of visitors are people and 70 % are Halloween walkers; by day the
            // split is reversed. Each cast truncates.
            Visitors.People = (int) (Visitors.TotalVisitors * 0.3f); 
            Visitors.Halloween = (int) (Visitors.TotalVisitors * 0.7f);
        }
        else
        {
            Visitors.People = (int) (Visitors.TotalVisitors * 0.7f); 
            Visitors.Halloween = (int) (Visitors.TotalVisitors * 0.3f); 
        }

        // Walkers lost to truncation go to People. Day with 3 visitors: People (int)2.1 = 2,
        // Halloween (int)0.9 = 0, so the missing 1 brings People to 3.
        var totalOK = Visitors.People + Visitors.Halloween;
        if (totalOK < Visitors.TotalVisitors)
            Visitors.People = Visitors.People + (Visitors.TotalVisitors - totalOK);

        // Fewer than 11 path tiles beyond the first four bring no visitors at all.
        if (Garden.garden.GardenPathWay.Count - 4 < 11)
            Visitors.TotalVisitors = Visitors.People = Visitors.Halloween = 0;

        Visitors.CheckSpawnVisitors();

        // Set after the first pass and never set back to true in this code.
        FirstSpawnVisitors = false;
    }
}

public class Garden : MonoBehaviour
{
    public static Garden garden;

    public List<CTile> GardenPathWay;
    public List<CTile> GardenPool;

    public GardenPlants GardenPlants;
    public GardenRuntime GardenRuntime;
    public List<Gardener> GardenerList;
    public TextMeshPro LabelCoin;

    public float RunningTime;
    public GameObject Rain;
    public BaseSprite TotalChar1;
    public BaseSprite TotalChar2;

    public TextMeshPro GardenLabel;

    /// <summary>
    /// Sets the static garden before any Start runs, because GardenRuntime, GardenVisitors and
    /// SaveLoadGarden all go through Garden.garden.
    /// </summary>
    private void Awake()
    {
        garden = this;

        GardenPlants = gameObject.GetComponent<GardenPlants>();
        GardenerList = new List<Gardener>();

        GardenPathWay = new List<CTile>();
        GardenPool = new List<CTile>();
    }

    private void Start()
    {
        // The garden is loaded before the first spawn pass, so plant and path counts reflect the
        // saved layout.
        Main.main.player.LoadGarden();

        GardenRuntime.ControlGardenSpawn();

        StartCoroutine(SlowUpdate());

        // Counts down once per garden entry. When it reaches zero or below and the player is above
        // level 10, it goes back to 3.
        Main.main.player.Messages.NextMessage--;
        if (Main.main.player.Messages.NextMessage <= 0 && Main.main.player.Level > 10)
            Main.main.player.Messages.NextMessage = 3;

        GardenLabel.text = Main.main.player.ActiveGardenIndex.ToString();

        ControlaAmbiente();
    }

    public void ControlaAmbiente()
    {
        // All three ambience loops are stopped first, so calling this again does not stack sounds.
        MasterAudio.StopAllOfSound("Ambience_Rain");
        MasterAudio.StopAllOfSound("Ambience_Day");
        MasterAudio.StopAllOfSound("Ambience_Night");

        MasterAudio.PlaySound(IsoManager.instance.Night ? "Ambience_Night" : "Ambience_Day");

        // Range(0, 100) with integers returns 0 to 99, so rain starts with a 30 % chance.
        if (UnityEngine.Random.Range(0, 100) < 30)
        {
            MasterAudio.PlaySound("Ambience_Rain");
            Rain.gameObject.SetActive(true);
        }
        else
        {
            Rain.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        RunningTime += Time.deltaTime;

        if (Main.main.MainConfig.CheatMode)
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow))
                Main.main.player.Level--;
            if (Input.GetKeyDown(KeyCode.RightArrow))
                Main.main.player.Level++;
        }


        // Pending XP is held back until at least 2 seconds have passed in the scene and no modal
        // dialog is open, then added in one step.
        if (Utils.ModalDialogs.Count <= 0 && RunningTime > 2f &&
            Main.main.player.XPToReceive > 0)
        {
            Main.main.player.XP += Main.main.player.XPToReceive;
            Main.main.player.XPToReceive = 0;
        }

        if (GardenRuntime.Plants > 0 && GardenRuntime.TotalWalker <= 0) GardenRuntime.ControlGardenSpawn();

        GardenInterface.UpdateInterfaces();
    }

    /// <summary>
    /// Runs for as long as this component's coroutines run, and ticks the runtime once a second.
    /// </summary>
    private IEnumerator SlowUpdate()
    {
        while (true)
        {
            GardenRuntime.Update();
            yield return new WaitForSeconds(1f);
        }
    }

    public int GardenersAvailableCount()
    {
        var res = 0;
        for (var i = 0; i < GardenerList.Count; i++)
        {
            var gardener = GardenerList[i];
            if (gardener.LivrePraTrabalhar())
                ++res;
        }
        return res;
    }

    /// <summary>
    /// Only the first free gardener gets the job. If none is free, the fallback delegate is
    /// called, when there is one.
    /// </summary>
    public void GardenerDisponivel(Gardener.OperacaoGardenerVaiFazer proximoTrabalho, Gardener.OperacaoGardenerVaiFazerNaoTiver seNaoTiverFazOQue)
    {
        for (var i = 0; i < GardenerList.Count; i++)
        {
            var gardener = GardenerList[i];
            if (gardener.LivrePraTrabalhar())
            {
                proximoTrabalho(gardener);
                return;
            }
        }
        if (seNaoTiverFazOQue != null)
            seNaoTiverFazOQue();
    }

    public void Save(bool _baseLevel = false)
    {
        if (_baseLevel)
        {
            var saveLoad = new SaveLoadGarden(true); //responsavel pelo save
            var jsonString = JsonConvert.SerializeObject(saveLoad);
        }
        else
        {
            Main.main.player.UpdateSaveGarden();
        }
    }
}

[Serializable]
public class SaveLoadGarden
{
    public float CompletedPercentage;
    public List<BoughtItem> ListBoughtItems = new List<BoughtItem>();
    public List<CTileSaveData> ListCTile = new List<CTileSaveData>();
    public List<ScenarioItem> ListScenarioItem = new List<ScenarioItem>();

    public SaveLoadGarden()
    {
    }

    public SaveLoadGarden(bool saving)
    {
        if (saving) SaveData();
    }

    public void SaveData()
    {
        // Does nothing outside the "garden" scene, so the lists keep whatever they held before.
        if (Application.loadedLevelName != "garden") return;


        // Cleared first so that calling this more than once does not duplicate entries.
        ListBoughtItems.Clear();
        ListScenarioItem.Clear();
        ListCTile.Clear();

        for (var i = 0; i < CSpriteSave.BoughtItems.Count; i++)
        {
            var objectToSave = CSpriteSave.BoughtItems[i];
            if (objectToSave.gameObject.GetComponent<CSprite>().placed) //only allow saving placed items
            {
                ListBoughtItems.Add(new BoughtItem(objectToSave.gameObject));
            }
        }

        for (var i = 0; i < CSpriteSave.ScenarioItems.Count; i++)
        {
            var objectToSave = CSpriteSave.ScenarioItems[i];
            ListScenarioItem.Add(new ScenarioItem(objectToSave.gameObject));
        }

        for (var i = 0; i < IsoManager.instance.gridTileScripts.GetLength(0); i++)
        for (var j = 0; j < IsoManager.instance.gridTileScripts.GetLength(1); j++)
        {
            var Tile = IsoManager.instance.gridTileScripts[i, j];
            // Only tiles with a pathway are stored; other tile data is not saved here.
            if (Tile != null && Tile.PathWay != null)
                ListCTile.Add(new CTileSaveData(Tile));
        }
        UpdateGardenCompleted();
    }

    public void UpdateGardenCompleted()
    {
        var total = 0;
        var empty = 0;
        for (var i = 0; i < IsoManager.instance.gridTileScripts.GetLength(0); i++)
        {
            for (var j = 0; j < IsoManager.instance.gridTileScripts.GetLength(1); j++)
            {
                var Tile = IsoManager.instance.gridTileScripts[i, j];
                if (Tile != null)
                {
                    if (Tile.GameObjectBuilt != null || Tile.PathWay != null)
                        total++;
                    else
                        empty++;
                }
            }
        }
        // Tiles with a building or a path count as filled. The ratio is taken over a fixed 509 and
        // not over the tiles found, e.g. 100 filled tiles give about 0.196.
        CompletedPercentage = total / 509f;
    }

    public void LoadGarden()
    {
        //FIRST WE CLEAN ALL THE GARDEN - GARDENER
        foreach (var gardener in Garden.garden.GardenerList)
            UnityEngine.Object.Destroy(gardener.gameObject);

        Garden.garden.GardenerList.Clear();

        for (var i = 1; i <= 5; i++)
        {
            var go = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Garden/Gardener")) as GameObject;
            Garden.garden.GardenerList.Add(go.GetComponent<Gardener>());
        }

        //BEGIN TO LOAD ALL THE GARDEN
        foreach (var BoughtItem in ListBoughtItems)
        {
            GameObject go;
            // Names containing "Items" load as they are. Any other name is split on '/', and its
            // second part selects a plant card whose prefab is loaded in its place.
            if (BoughtItem.prefab_name.Contains("Items"))
                go = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/" + BoughtItem.prefab_name)) as GameObject;
            else
            {
                var prefab_name = BoughtItem.prefab_name.Split('/');
                var plantCard = GardenPlants.instance.getPlantCard(prefab_name[1]);
                go = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/" + plantCard.prefabObject.MyPrefabName)) as GameObject;
            }

            // Tile placement is restored before the sprite data, and each Loaded call runs after
            // its data is assigned.
            var CTileSnap = go.GetComponent<CTileSnap>();
            CTileSnap.Data = BoughtItem._CTileSnap;
            CTileSnap.Loaded();

            var cSprite = go.GetComponent<CSprite>();
            cSprite.SaveData = BoughtItem._baseData;
            cSprite.Loaded();
        }

        // An empty object is copied, the template is destroyed, and the copy becomes the
        // "Scenario" parent under the objects wrapper.
        var ScenarioTemplate = new GameObject();
        var Scenario = UnityEngine.Object.Instantiate(ScenarioTemplate);
        UnityEngine.Object.Destroy(ScenarioTemplate);
        Scenario.transform.parent = IsoManager.instance.objectsWrapper.transform;
        Scenario.name = "Scenario";

        foreach (var ScenarioI in ListScenarioItem)
        {
            // A scenario item that fails to load is logged and skipped, and loading goes on with
            // the rest.
            try
            {
                var go = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/" + ScenarioI.prefab_name)) as GameObject;
                go.transform.parent = Scenario.transform;

                var CTileSnap = go.GetComponent<CTileSnap>();
                CTileSnap.Data = ScenarioI._CTileSnap;
                CTileSnap.Loaded();
            }
            catch
            {
                Debug.LogError("Prefab does not exists : Prefabs/" + ScenarioI.prefab_name);
            }
        }

        foreach (var tileData in ListCTile)
        {
            // Saved data is applied to the tile found at the stored position.
            tileData.UpdateLoadedDate(IsoManager.instance.GetCTile(tileData.Position));
        }

        // The lists are emptied only in the "garden" scene, after their contents have been
        // applied.
        if (Application.loadedLevelName != "garden") return;
        ListBoughtItems.Clear();
        ListScenarioItem.Clear();
        ListCTile.Clear();
    }
}

[Serializable]
public class BoughtItem
{
    public CTileSnapData _CTileSnap;
    public BaseSpriteSave _baseData;
    public string prefab_name;

    /// <summary>
    /// This parameterless constructor lets JsonConvert create the object when reading saved data.
    /// </summary>
    public BoughtItem()
    {
    }

    /// <summary>
    /// Reads the prefab name, tile snap data and sprite save data from components that must be on
    /// the object.
    /// </summary>
    public BoughtItem(GameObject _objecttosave)
    {
        prefab_name = _objecttosave.GetComponent<BaseSprite>().MyPrefabName;
        _CTileSnap = _objecttosave.GetComponent<CTileSnap>().Data;
        _baseData = _objecttosave.GetComponent<CSprite>().SaveData;
    }
}

[Serializable]
public class ScenarioItem
{
    public CTileSnapData _CTileSnap;
    public string prefab_name;

    /// <summary>
    /// This parameterless constructor is used when deserializing. Scenario items keep only the
    /// prefab name and tile snap data.
    /// </summary>
    public ScenarioItem()
    {
    }

    public ScenarioItem(GameObject _objecttosave)
    {
        prefab_name = _objecttosave.GetComponent<BaseSprite>().MyPrefabName;
        _CTileSnap = _objecttosave.GetComponent<CTileSnap>().Data;
    }
}
