/*
 * Publishes the latest instance statically for FlyBat, which hides the still bat and starts its
 * animation; repeat calls do nothing while the bat stays hidden.
 */
using UnityEngine;

public class MainMenuBackground : MonoBehaviour
{
    public GameObject Bat;
    public GameObject BatAnim;
    public static MainMenuBackground instance;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void FlyBat()
    {
        if (Bat.gameObject.activeSelf)
        {
            Bat.gameObject.SetActive(false);
            BatAnim.gameObject.SetActive(true);
        }
    }
}
