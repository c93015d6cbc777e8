using UnityEngine;

public class EditorLogic : MonoBehaviour
{

    public float CellWidth = 1;
    public float CellHeight = 1;
    public float Width = 20f;
    public float Height = 15f;
    public Color color = Color.white;

    // Use this for initialization
    void Start()
    {

    }
	
    // Update is called once per frame
    void Update()
    {
	    
    }

    void OnDrawGizmos()
    {
        Gizmos.color = color;

        var i = 0.0f;
        // A zero cell size would never advance the loops below.
        if (CellHeight == 0 || CellWidth == 0) return;
        // One row at each cell boundary from the origin up to Height times CellHeight.
        while (i <= Height * CellHeight)
        {
            Gizmos.DrawLine(new Vector3(0, Mathf.Floor(i / CellHeight) * CellHeight, 0), new Vector3(Width * CellWidth, Mathf.Floor(i / CellHeight) * CellHeight, 0));
            i += CellHeight;
        }
        i = 0;
        // Columns follow the same stepping rule as the rows above.
        while (i <= Width * CellWidth)
        {
            Gizmos.DrawLine(new Vector3(Mathf.Floor(i / CellWidth) * CellWidth, 0, 0), new Vector3(Mathf.Floor(i / CellWidth) * CellWidth, Height * CellHeight, 0));
            i += CellWidth;
        }
    }
}
