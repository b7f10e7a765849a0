/*
 * Shop window that registers itself as the static instance on Awake. It then sorts every
 * BuyPlantCard from Garden.garden into one of three groups: garden plants, man-made items or
 * halloween items.
 */
using UnityEngine;

public class interfaceGardenPlants : MonoBehaviour
{
    public static interfaceGardenPlants instance;

    public GameObject ContentGardenPlants;
    public GameObject ContentManMade;
    public GameObject ContentHaloween;

    public BuyCardGroups GardenPlantsGroup;
    public BuyCardGroups ManMadeGroup;
    public BuyCardGroups HalloweenGroup;

    public tk2dUIScrollableArea ScrollAreaGardenPlants;
    public tk2dUIScrollableArea ScrollAreaManMade;
    public tk2dUIScrollableArea ScrollAreaHaloween;

    public tk2dUIItem btClose;
	
    void Awake()
    {
        instance = this;
        // Requires Garden.garden and its card list to exist before this Awake runs.
        StartCards();
    }

    public void StartCards()
    {
        // Pavings, delete and misc go to man-made, halloween goes to its own group, and every
        // other category goes to garden plants. Each card is also reparented under its group and
        // renamed after its prefab.
        foreach (BuyPlantCard _b in Garden.garden.GardenPlants.BuyPlantCards)
        {
            if (_b.prefabObject.Data.Category == "pavings" || _b.prefabObject.Data.Category == "delete" || _b.prefabObject.Data.Category == "misc")
            {
                ManMadeGroup.BuyCards.Add(_b);
                _b.transform.parent = ManMadeGroup.transform;
            }
            else if (_b.prefabObject.Data.Category == "halloween")
            {
                HalloweenGroup.BuyCards.Add(_b);
                _b.transform.parent = HalloweenGroup.transform;
            }
            else
            {
                GardenPlantsGroup.BuyCards.Add(_b);
                _b.transform.parent = GardenPlantsGroup.transform;
            }

            _b.name = _b.prefabObject.MyName;
        }

        // Only the garden plants group is refreshed here.
        GardenPlantsGroup.UpdateCards();
    }

    void Update()
    {

    }

    public void Close(tk2dUIItem item)
    {
        Utils.HideAllDialogs();
    }

    void Back(tk2dUIItem obj)
    {
        Utils.CloseDialog(gameObject, 0);
    }
}
