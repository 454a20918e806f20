/*
 * One grid entry in the backdrop picker. Create instantiates the UI_BackdropItem prefab under the
 * given parent with zero local position and unit scale, then shows the texture. textureName is the
 * texture asset's name, which the picker compares with the saved setting.
 */
using UnityEngine;

public class UIBackdropItem : MonoBehaviour
{
    public UITexture uiTexture;
    public string textureName;

    public static UIBackdropItem Create(Transform parent, Texture texture)
    {
        GameObject go = Instantiate(Resources.Load("Prefabs/UI_BackdropItem")) as GameObject;
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        UIBackdropItem item = go.GetComponent<UIBackdropItem>();
        item.SetTexture(texture);
        return item;
    }

    public void SetTexture(Texture texture)
    {
        uiTexture.mainTexture = texture;
        textureName = texture.name;
    }

}
