/*
 * Spins a preview of one item: ShowModel replaces the children of Rotate with the item's prefab at
 * the origin, and Update turns Rotate each frame.
 */
using Sirenix.OdinInspector;
using Tables;
using UnityEngine;

public class UIShopShowModel : MonoBehaviour
{
    public static UIShopShowModel _instance;
    
    private Transform modelParent;
    private GameObject showGo;

    private void Awake()
    {
        _instance = this;
        modelParent = transform.Find("Rotate");
    }

    private void Update()
    {
        // Turns 60 degrees per second about Y, whatever the frame rate.
        modelParent.Rotate(new Vector3(0, 1f*Time.deltaTime * 60, 0));
    }

    public void ShowModel(ItemModel item)
    {
        while (modelParent.childCount>0)
        {
            // DestroyImmediate detaches the child at once, so childCount drops and the loop ends.
            DestroyImmediate(modelParent.GetChild(0).gameObject);
        }
        showGo = Instantiate(GS2Runner.LoadRes<GameObject>($"AssetLib/Art/Prefab/{item.modelPath}.prefab"),modelParent);
        showGo.transform.localPosition = Vector3.zero;
        showGo.transform.localRotation = Quaternion.identity;
        showGo.layer = 23;
        // Setting the root's layer does not reach its children, so every transform is set.
        foreach( var child in showGo.GetComponentsInChildren<Transform>())
        {
            child.gameObject.layer = 23;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
