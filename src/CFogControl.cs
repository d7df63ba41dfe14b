using UnityEngine;


public class CFogControl : MonoBehaviour
{

    bool tes;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnPreRender()
    {
        // Saves the global fog setting so only this camera renders without fog.
        tes = RenderSettings.fog;
        RenderSettings.fog = false;
    }

    void OnPostRender()
    {
        // Restores fog for the cameras that render after this one.
        RenderSettings.fog = tes;
    }
}
