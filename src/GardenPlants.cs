/*
 * Holds the list of buyable plant cards and, at Start, fills them in from the plants XML resource,
 * keyed by plant name. getPlantCard finds cards by prefab name, by "prefab_" plus MyName, or by
 * object name. SaveLoadGarden uses it to map saved plant names back to prefabs.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class GardenPlants : MonoBehaviour
{
    public static GardenPlants instance;
    public GameObject BuyPlantCardPrefab;

    //Lista com todas as plantas
    public List<BuyPlantCard> BuyPlantCards;
    public interfaceGardenPlants interfaceGardenPlants;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        LoadPlantsFromXML();
        UIScript.garden.dialogStore.gameObject.SetActive(true);
        UIScript.garden.dialogStore.gameObject.SetActive(false);
    }

    private void Update()
    {
    }


    //RETURN THE PLANT INFO ANYWHERE
    public BuyPlantCard getPlantCard(string _MyPrefabName)
    {
        for (var i = 0; i < BuyPlantCards.Count; i++)
        {
            var bpc = BuyPlantCards[i];
            // The card's own object name is also matched, even when it has no prefab object.
            if ((bpc.prefabObject && (bpc.prefabObject.MyPrefabName == _MyPrefabName
                                      || "prefab_" + bpc.prefabObject.MyName == _MyPrefabName)) ||
                bpc.name == _MyPrefabName)
                return bpc;
        }

        // Returns null when no card matches, and callers must handle that.
        return null;
    }

    private void LoadPlantsFromXML()
    {
        var file = (TextAsset) Resources.Load("Buildings/plants");

        var xmlDoc = new XmlDocument();
        // With no resolver set, the document does not load external resources while parsing.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(file.text);
        var nodeList = xmlDoc.GetElementsByTagName("plant");

        foreach (XmlNode node in nodeList)
        {
            // Every attribute is read without a check, so each plant element needs all of them,
            // and the numeric ones must parse as Int32.
            var plantName = node.Attributes["name"].Value;
            var plantCurrency = node.Attributes["currency"].Value;
            var plantPrice = XmlConvert.ToInt32(node.Attributes["price"].Value);
            var plantCategory = node.Attributes["category"].Value;
            var plantXp = 0;
            plantXp = XmlConvert.ToInt32(node.Attributes["xptounlock"].Value);

            var plantMaxQtde = XmlConvert.ToInt32(node.Attributes["maxqtde"].Value);
            var plantTimeToBuy = XmlConvert.ToInt32(node.Attributes["timetobuy"].Value);
            var plantTimeToDestroy = XmlConvert.ToInt32(node.Attributes["timetodestroy"].Value);
            var plantId = node.Attributes["id"].Value;
            var plantCard = getPlantCard(plantName);
            // Plants in the XML with no matching card are logged and skipped.
            if (plantCard == null) //new garden trigger this
            {
                Debug.Log("Plant " + plantName + " not found!");
                continue;
            }

            plantCard.Configure(plantName, plantId, plantCurrency, plantPrice, plantCategory, plantXp, plantMaxQtde,
                plantTimeToBuy, plantTimeToDestroy);
            // Configured cards are reparented under the plants interface. Cards the XML never
            // names stay where they are.
            plantCard.transform.parent = interfaceGardenPlants.transform;
        }
    }
}
