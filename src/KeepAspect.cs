/*
 * Each frame picks the tk2d camera's auto-scale mode from its target aspect ratio, and in windowed
 * mode resizes a window that is narrower than MinRatio. Nothing runs until Main.main exists; the
 * first run after Start computes the fallback window size once.
 */
using UnityEngine;

public class KeepAspect : MonoBehaviour {
	
    private float lastWidth;    //攝影機的最後解析度寬
    private float lastHeight;	//攝影機的最後解析度高

    public float MaxRatio = 1.8619791f;
    public float MinRatio = 1.3333334f;
    public float CurrentRatio;

    public bool NeedStart;

    public tk2dCamera Camera;

    public Vector2 MinResolutionRatio;

    void Start(){

        NeedStart = true;
        Camera = gameObject.GetComponent<tk2dCamera>();

        if (Main.main != null) {
           
            Update();
        }
    }

    void Update()
    {
        if (Main.main != null)
        {
            if (NeedStart)
            {
                NeedStart = false;
                MinResolutionRatio = new Vector2(Main.main.RunningResolution.x * 0.8f,Main.main.RunningResolution.y*0.8f);

                // Starts at 80% of the running resolution and trims the height by 50 until the
                // ratio reaches MinRatio: 1280x1024 gives 1024x819.2 (1.25), then 1024x769.2
                // (1.33), then 1024x719.2, which is kept and cast to 1024x719.
                while (MinResolutionRatio.x / MinResolutionRatio.y < MinRatio) {
                    MinResolutionRatio = new Vector2(MinResolutionRatio.x , MinResolutionRatio.y - 50);
                }

            }


            CurrentRatio = Camera.TargetResolution.x / Camera.TargetResolution.y;

            tk2dCameraResolutionOverride resolutionOverride = Camera.CurrentResolutionOverride;


            // A target wider than MaxRatio stretches to fill; anything else fits the height.
            if (CurrentRatio > MaxRatio)
            {
                resolutionOverride.autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.StretchToFit;
            }
            else
            {
                resolutionOverride.autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitHeight;
            }



            if (!Main.main.SaveData.FullScreen && CurrentRatio < MinRatio)
            {
                Screen.SetResolution((int) MinResolutionRatio.x, (int) MinResolutionRatio.y, false);
            }

        }

    }
}
