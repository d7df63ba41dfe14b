/*
 * Once, in Start, fits this effect to a target object. If MemIsScale is set, SetScale sizes the
 * effect and its particle systems from the largest extents of the target's skinned meshes.
 * SetDummyPosition then moves one child effect onto a named transform found anywhere under the
 * target. Nothing happens if MemTargetObj is still null when Start runs.
 */
using UnityEngine;

[System.Serializable]
public class CEffectOptionData
{
    public string MemDummyName;
    public GameObject MemEffectObject;
}

public class CEffectOption : MonoBehaviour {

    /// <summary>
    /// The factor in SetScale divides by this value, so with (1,1,1) the factor equals the largest
    /// extents found.
    /// </summary>
    static Vector3 BaseExtents = new Vector3(1, 1, 1);
    public GameObject MemTargetObj;
    public CEffectOptionData[] MemChiledEffect;
    public bool MemIsScale;
	// Use this for initialization

    void Start()
    {
        if (MemTargetObj == null)
            return;

        SetScale(MemTargetObj);
        SetDummyPosition(MemTargetObj);
    }

    void Initialize(GameObject targatObj_)
    {
        // Start reads MemTargetObj only once, so a target set after Start has no effect.
        MemTargetObj = targatObj_;        
    }

    void SetScale(GameObject targetObj_)
    {
        if (!MemIsScale)
            return;

        Vector3 Max;
        Max = new Vector3();

        foreach (SkinnedMeshRenderer Renderer in targetObj_.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            Max.x = Max.x < Renderer.bounds.extents.x ? Renderer.bounds.extents.x : Max.x;
            Max.y = Max.y < Renderer.bounds.extents.y ? Renderer.bounds.extents.y : Max.y;
            Max.z = Max.z < Renderer.bounds.extents.z ? Renderer.bounds.extents.z : Max.z;
        }
        
        // Example: largest extents of (0.5, 1.2, 0.4) give a localScale of (0.5, 1.2, 0.9),
        // multiply particle size by 0.5 and multiply particle speed by 1.2. With no skinned
        // renderers every extent stays 0.
        Vector3 factor = new Vector3((Max.x / BaseExtents.x), (Max.y / BaseExtents.y), (Max.z / BaseExtents.z));
        gameObject.transform.localScale = new Vector3(factor.x, factor.y, factor.z + 0.5f);
          
        foreach (ParticleSystem ps in gameObject.GetComponentsInChildren<ParticleSystem>())
        {
            ps.startSize = ps.startSize * factor.x;
            ps.startSpeed = ps.startSpeed * factor.y;
        }
    }

    //위치잡아주러 여러개가가능함
    //필요 : dummyName
    //필요 : dummyTransform
    void SetDummyPosition(GameObject targetObj_)
    {
        // Entries are tried in order. The loop stops at the first entry whose dummy name is found,
        // so only that entry's effect is moved; entries whose name is not found are skipped.
        foreach (var data in MemChiledEffect)
        {
            Transform tran = FindChildALL(targetObj_.transform, data.MemDummyName);

            if (tran == null)
                continue;

            data.MemEffectObject.transform.position = tran.position;

            return;
        }

        return;
    }

    /// <summary>
    /// Searches depth-first. It checks the direct children by name first, then recurses into each
    /// child in index order, and returns the first match or null.
    /// </summary>
    Transform FindChildALL(Transform tran, string name_)
    {
        Transform t;

        t = tran.FindChild(name_);
        if (null != t)
        {
            return t;
        }
        for (int i = 0; i < tran.childCount; ++i)
        {
            t = FindChildALL(tran.GetChild(i), name_);
            if (null != t)
            {
                return t;
            }
        }
        return null;
    }
	// Update is called once per frame
	void Update () {
        
	}
}
