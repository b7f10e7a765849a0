/*
 * Hides the cursor object on touch platforms and otherwise keeps a mesh following the mouse each
 * frame. The mesh is shown only after the mouse moves and is hidden again whenever the loaded
 * scene changes.
 */
using UnityEngine;


public class GameCursor : MonoBehaviour
{
    public MeshRenderer Renderer;
    public int LastScene = -1;

    void Start()
    {
        // Deactivating the object on these platforms stops Update from running, but the rest of
        // Start still runs.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WP8Player)
        {
            this.gameObject.SetActive(false);
        }

        Renderer = GetComponent<MeshRenderer>();
        Renderer.enabled = false;
    }

    void Update()
    {

        // LastScene starts at -1, so the first frame also hides the mesh until the mouse moves.
        if (Application.loadedLevel != LastScene)
        {
            Renderer.enabled = false;
            LastScene = Application.loadedLevel;
        }

        if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
            Renderer.enabled = true;

        if (Camera.main)
        {
            Vector3 Pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Only x and y follow the mouse; z is pinned to -100.
            transform.position = new Vector3(Pos.x, Pos.y, -100);
        }
    }
}
