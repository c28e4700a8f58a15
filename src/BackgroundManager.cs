using UnityEngine;

public class BackgroundManager : MonoBehaviour {

    public GameObject[] backgrounds;

    public void ActivateBackground (int suratOrder)
    {
        float orderAmount = 114 / backgrounds.Length;
        int v = (int)Mathf.Ceil(suratOrder/orderAmount);
        v--;
        v = Mathf.Clamp(v, 0, backgrounds.Length - 1);
        print(v);
        Instantiate(backgrounds[v], Vector3.zero, Quaternion.identity, transform);
    }
}
