/*
 * Shares baked lightmap settings between copies of platform prefabs. LightMapData holds one
 * renderer's lightmap index and scale-offset. On Start, LightmapAssigner maps its enum to a row of
 * StaticVariables.lightMapJaggedArray and creates that row, sized to its transform count, if it is
 * missing. For each renderer, it stores the data when the renderer has a lightmap, or copies
 * stored data in when it has none. Entries are matched by position in GetComponentsInChildren
 * order, so every copy of one type needs the same hierarchy.
 */
using UnityEngine;

public class LightMapData {
    int _lightMapIndex;
    Vector4 _lightMapOffset;

    public LightMapData(int index, Vector4 offset) {
        lightMapIndex = index;
        lightMapOffset = offset;
    }

    public int lightMapIndex {
        get {
            return _lightMapIndex;
        }
        set {
            _lightMapIndex = value;
        }
    }

    public Vector4 lightMapOffset {
        get {
            return _lightMapOffset;
        }
        set {
            _lightMapOffset = value;
        }
    }
}

public class LightmapAssigner : MonoBehaviour {
    
    // Inspector assigned
    public LightMapEnum lightMapEnum;

    // Private
    int typeID;

    // Functions
    void Start() {
        // The result includes this object's own transform at index 0, along with all its
        // descendants.
        Transform[] children = gameObject.GetComponentsInChildren<Transform>();
        //JaggedArray
        GetTypeNumber();
        // Only the first instance of a type creates the row; later instances reuse it and keep its
        // length.
        if (StaticVariables.lightMapJaggedArray[typeID] == null) {
            StaticVariables.lightMapJaggedArray[typeID] = new LightMapData[children.Length];
        }

        for(int i=0;i < children.Length; i++) {
            Transform child = children[i];

            if (child.GetComponent<Renderer>() != null) {
                Renderer renderer = child.GetComponent<Renderer>();

                // A lightmapIndex of −1 means this renderer has no baked lightmap of its own, so
                // it takes the stored data for the same index if there is any.
                if (renderer.lightmapIndex != -1) {
                    //Store lightmap data
                    StaticVariables.lightMapJaggedArray[typeID][i] = new LightMapData(renderer.lightmapIndex, renderer.lightmapScaleOffset);
                }
                //Not the first prefab
                else if (StaticVariables.lightMapJaggedArray[typeID][i] != null) {
                    //Assign from static variable
                    LightMapData lmD = StaticVariables.lightMapJaggedArray[typeID][i];
                    renderer.lightmapIndex = lmD.lightMapIndex;
                    renderer.lightmapScaleOffset = lmD.lightMapOffset;
                }
            }
        }
    }
    /// <summary>
    /// Maps the five platform enum values to rows 0 to 4. Any other value leaves typeID unchanged.
    /// </summary>
    void GetTypeNumber() {
        switch (lightMapEnum) {
            case (LightMapEnum.Platform1):
                typeID = 0;
                break;
            case (LightMapEnum.Platform2):
                typeID = 1;
                break;
            case (LightMapEnum.Platform3):
                typeID = 2;
                break;
            case (LightMapEnum.Platform4):
                typeID = 3;
                break;
            case (LightMapEnum.Platform5):
                typeID = 4;
                break;
        }
    }
}
