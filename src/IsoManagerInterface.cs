/*
 * Mirrors IsoManager's selected building into the building interface panels each frame. When the
 * selection changes, it shows the remove panel if the building allows it and opens the create
 * panel for a building in build mode. It also hides the remove panel when nothing is selected or
 * the greenhouse is selected.
 */
using UnityEngine;
public class IsoManagerInterface : MonoBehaviour
{
    public BaseSprite SelectedBuilding;
    public GameObject interfaceBaseObject;
    public GameObject interfaceCreateObject;
	
	void Start()
	{
		
	}
	
	void Update()
	{
        if (IsoManager.instance.SelectedBuilding == null)
        {
            SelectedBuilding = null;
        }

        // The panels are updated only when the selection changes, so Show on the create interface
        // runs once per new selection and not every frame.
        if (IsoManager.instance.SelectedBuilding != SelectedBuilding)
        {
            SelectedBuilding = IsoManager.instance.SelectedBuilding;
            interfaceBaseObject.SetActive(SelectedBuilding != null && SelectedBuilding.PodeMostrarInterfaceRemover());

            if (SelectedBuilding != null && SelectedBuilding.Status == SpriteStatus.BuildMode)
            {
                interfaceCreateObject.GetComponent<GardenInterface>().Show(0.2f);
            }
        }

        if (interfaceBaseObject.activeSelf)
        {
            // Checked every frame, so the panel also closes when the selection is cleared or is
            // the greenhouse outside a change.
            if (SelectedBuilding == null || SelectedBuilding.name == "greenhouse")
            {
                interfaceBaseObject.SetActive(false);
            }
        }
	}
}
