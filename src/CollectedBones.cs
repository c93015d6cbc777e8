using UnityEngine;
using UnityEngine.UI;

public class CollectedBones : MonoBehaviour {
    // Use this for initialization
    void Start () {
        // The count is read once at start, so pickups made later do not change this text.
        GetComponent<Text>().text = "Bones collected: " + SkeletonController.bones;
    }
	
    // Update is called once per frame
	void Update () {
	}
}
