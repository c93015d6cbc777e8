/*
 * Shows one icon for each health point.
 */
using System.Collections.Generic;
using UnityEngine;

public class HealtBarScript : MonoBehaviour
{
    public GameObject Icon;
    List<GameObject> objects = new List<GameObject>();

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The icon list only grows and never shrinks. Icons sit 0.25 units apart. With hp 3 and five
    /// icons, icons 0 to 2 show and icons 3 and 4 are hidden.
    /// </summary>
    public void AdjustUi(int hp)
    {
        while (hp > objects.Count)
        {
            var NewObj = Instantiate(Icon) as GameObject;
            NewObj.transform.parent = transform;
            NewObj.transform.localPosition = new Vector3(objects.Count*0.25f, 0, 0);
            NewObj.renderer.sortingLayerName = "Ui";
            objects.Add(NewObj);
        }
        for (int i = 0; i < objects.Count; ++i)
        {
            if (i < hp)
            {
                objects[i].renderer.enabled = true;
            }
            else
            {
                objects[i].renderer.enabled = false;
            }
        }
    }
}
