/*
 * Scrolls a credits object from MinY to MaxY over CreditsTime seconds and shows the localized
 * version text. It returns to the last loaded level on a mouse click, or about two seconds after
 * the scroll ends.
 */
using TMPro;
using UnityEngine;

public class Credits : MonoBehaviour
{
    public int MinY;
    public int MaxY;
    public int CreditsTime;
    float TickCount;
    public GameObject Scroll;
    public float Pause;
    public TextMeshPro LabelVersion;

    // Use this for initialization
    void Start()
    {
        LabelVersion.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("version"), Main.Version);
    }

    // Update is called once per frame
    void Update()
    {
        TickCount += Time.deltaTime;

        // Vector3.Lerp clamps the ratio at 1, so the scroll stops at MaxY. With CreditsTime 30, at
        // 15 s the object sits halfway.
        Scroll.transform.position = Vector3.Lerp(new Vector3(0, MinY, 0), new Vector3(0, MaxY, 0), TickCount / CreditsTime);

        if (Input.GetMouseButtonUp(0))
        {
            if (!Loading.instance.LoadingNow)
                Loading.instance.LoadLevel(Loading.LasttLevelLoaded, LoadingStyle.ScreenLoading);
        }

        if (TickCount > CreditsTime && !Loading.instance.LoadingNow)
        {
            // Pause is public and keeps adding to its starting value, so the wait after the scroll
            // is 2 s minus that value.
            Pause += Time.deltaTime;

            if (Pause > 2.0f)
                Loading.instance.LoadLevel(Loading.LasttLevelLoaded, LoadingStyle.ScreenLoading);
        }
    }
}
