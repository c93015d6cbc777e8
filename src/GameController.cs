using UnityEngine;

public class GameController : MonoBehaviour {

    /// <summary>
    /// Rows are the level indices 0 to 3 and columns x, y, z. Only level 1 has a start position
    /// (6, 12, 0), so other rows give the origin.
    /// </summary>
    float[,] startPos = new float[4, 3];

    /// <summary>
    /// Fills the array in the constructor, before Start reads it.
    /// </summary>
    public GameController()
    {
        startPos[1, 0] = 6;
        startPos[1, 1] = 12;
    }

    // Use this for initialization
    void Start()
    {
        setStartPosition(Application.loadedLevel);
    }

    void Awake() { }

    // Update is called once per frame
    public void Update() {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SkeletonController.bones = 0;
            LoadLevel(0);
        }

        if (Input.GetKeyDown(KeyCode.R)) {
            reload();
        }
    }

    void FixedUpdate()
    {

    }

    public void LoadLevel(int levelId)
    {
        // Removes any existing Hero before loading level 1.
        if (levelId == 1)
        {
            Destroy(GameObject.Find("Hero"));
        }
        Application.LoadLevel(levelId);
    }

    public void setStartPosition(int levelId)
    {
        GameObject player = GameObject.Find("Hero");

        if (player != null)
        {
            player.GetComponent<Transform>().position = new Vector3 (startPos[levelId,0], startPos[levelId,1], startPos[levelId,2]);
        }
    }

    public void QuitApplikation()
    {
        Application.Quit();
    }

    /// <summary>
    /// Resets the static bone count, because statics survive a scene reload.
    /// </summary>
    public void reload() {
        SkeletonController.bones = 0;
        LoadLevel(Application.loadedLevel);
    }
}
