/*
 * Spawns one background prefab, chosen by surat order, as a child of this object at the world
 * origin.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour {

    public GameObject[] backgrounds;

    public void ActivateBackground (int suratOrder)
    {
        float orderAmount = 114 / backgrounds.Length;
        // 114 / Length is integer division, so with 4 backgrounds each covers 28 orders: order 30
        // gives ceil(1.07) = 2, then index 1, while order 114 gives 5, then 4, clamped to 3.
        int index = (int)Mathf.Ceil(suratOrder/orderAmount);
        index--;
        index = Mathf.Clamp(index, 0, backgrounds.Length - 1);
        print(index);
        Instantiate(backgrounds[index], Vector3.zero, Quaternion.identity, transform);
    }
}
