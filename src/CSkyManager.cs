using UnityEngine;

/// <summary>
/// Holds shared references to a TOD_Sky and its TOD_Animation in one lazily created instance
/// reached through GetInstance.
/// </summary>
public class CSkyManager {
    private static CSkyManager Instance;

    public TOD_Sky MemSyk;
    public TOD_Animation MemSykAni;

    public static CSkyManager GetInstance {
        get {
            if (null == Instance) {
                Instance = new CSkyManager();
            }

            return Instance;
        }
    }
};
