/*
 * One grid entry in the card back picker. Create instantiates the UI_CardBackItem prefab under the
 * parent with zero local position and unit scale. SetTexture then shows the named atlas sprite and
 * records its name for matching against the saved setting.
 */
using UnityEngine;

public class UICardBackItem : MonoBehaviour
{
    public UISprite uiTexture;
    public string textureName;

    public static UICardBackItem Create(Transform parent)
    {
        GameObject go = Instantiate(Resources.Load("Prefabs/UI_CardBackItem")) as GameObject;
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        return go.GetComponent<UICardBackItem>();
    }

    public void SetTexture(string name)
    {
        textureName = name;
        uiTexture.spriteName = name;
    }
}
