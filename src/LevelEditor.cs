/*
 * Holds the editor settings for placing blocks on a grid and draws the editor guides. The
 * inspector attributes only shape how the fields appear and clamp what can be typed there.
 * OnDrawGizmos draws one wire square per cell over levelSize, plus a white outline at the cursor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelEditor : MonoBehaviour
{

    /// <summary>
    /// Background is 0, Regular 1 and Foreground 2.
    /// </summary>
    public enum SortingLayers
    {
        Background=0,
        Regular=1,
        Foreground=2
    }

    /// <summary>
    /// The Range limit of -10 to 10 applies only to values set in the inspector.
    /// </summary>
    [Range(-10,10)]
    [Tooltip("Defines which gets drawn in Front, the higher the Number the more in Front.")]
    public int renderOrder = 0;

    [Space(20)]
    [Header("Current selected Block")]
    [Tooltip("The Block you are currently Placing. This needs to be a Prefab!")]
    public GameObject place;
    public bool updateTextGizmoLive = false;

    [Tooltip("Defines where the Block resides. Background is behind the Player, Foreground is in front of the Player and Regular has Colliders enabled thus don't allow the Player to pass through!")]
    [Header("Drawing Depth")][Space(20)]
    public SortingLayers sortingLayer = SortingLayers.Regular;

    /// <summary>
    /// The tooltip says this value sets colorFactor when useDegradation is checked.
    /// </summary>
    [Header("Shadow Color")][Space(20)]
    [Tooltip("In case you dont want fine controll. This just sets the Color Factor below!")]
    [Range(0,10)]
    public int colorDegradation = 1;
    [Tooltip("Check this if you want the Factor to be Controlled by the Degradation!")]
    public bool useDegradation = true;
    [Tooltip("Allow to darken the color of the block you are placing.")]
    public float colorFactor = 0.75f;

    /// <summary>
    /// This is hidden from the inspector, so only code sets it.
    /// </summary>
    [HideInInspector]
    public Vector2 palettePosition = new Vector2(-5, -5);

    [Header("Block Picker Settings")]
    [Tooltip("Define which Blocks you want to Display in the BlockPicker!")]
    [Space(20)]
    public List<GameObject> palette = new List<GameObject>();

    /// <summary>
    /// The size counts unit cells from the origin. The default of 100 by 100 draws 10,000 wire
    /// squares.
    /// </summary>
    [Tooltip("This defines the size of the level!")]
    [Header("Settings")]
    [Space(20)]
    public Vector2 levelSize = new Vector2 (100, 100);
    [Tooltip("Allows you to turn the Grid off or on")]
    public bool showGrid = true;
    [Tooltip("Defines if the Cursor should be Tracked, this should be on")]
    public bool trackCursor = true;
    [Tooltip("Defines if the Cursor is highlighted with a white outline!")]
    public bool showCursor = true;
    [Header("Gizmo Settings")]
    public Color gridColor = new Color(0, 0, 0);

    [Space(20)]
    public bool showBackgroundOrders = true;
    [Space(20)]
    public Color backgroundOrderColor = new Color(0, 0, 0);
    [Range(10, 24)]
    public int backgroundOrderSize = 12;

    [Space(20)]
    public bool showRegularOrders = true;
    [Space(20)]
    public Color regularOrderColor = new Color(0, 0, 0);
    [Range(10, 24)]
    public int regularOrderSize = 12;

    [Space(20)]
    public bool showForegroundOrders = true;
    [Space(20)]
    public Color foregroundOrderColor = new Color(0, 0, 0);
    [Range(10, 24)]
    public int foregroundOrderSize = 12;

    /// <summary>
    /// This holds the cell drawn with the white outline. Its value is used as it is, without
    /// rounding.
    /// </summary>
    [HideInInspector]
    public Vector2 cursor = new Vector2(0, 0);

    public void OnDrawGizmos()
    {
        if (showGrid)
        {
            Gizmos.color = gridColor;
            // The loop uses strict less-than on a float, so a size of 2.5 draws columns 0, 1 and
            // 2.
            for (var x = 0; x < levelSize.x; ++x)
            {
               
                for (var y = 0; y < levelSize.y; ++y)
                {
                    // Each square is centred on an integer point, so cell x covers x - 0.5 to x +
                    // 0.5.
                    Gizmos.DrawWireCube(new Vector3(x, y, 0), new Vector3(1, 1, 0));
                }
            }
        }
        // The cursor is drawn even when the grid is hidden.
        if (showCursor)
        {
            Gizmos.color = Color.white;
            Gizmos.DrawWireCube(new Vector3(cursor.x, cursor.y, 0), new Vector3(1, 1, 0));
        }
    }
}
