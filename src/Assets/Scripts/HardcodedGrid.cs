/*
 * Gathers the eight scene tile rows into grid and, at start, paints the tile in the third row and
 * third column with the wall sprite; Update does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
public class HardcodedGrid : MonoBehaviour
{


    public GameObject[] row1;
    public GameObject[] row2;
    public GameObject[] row3;
    public GameObject[] row4;
    public GameObject[] row5;
    public GameObject[] row6;
    public GameObject[] row7;
    public GameObject[] row8;

    public List<GameObject[]> grid;
    public Sprite spikes;
    public Sprite normal;
    public Sprite broken;
    public Sprite exit;
    public Sprite exitClosed;

    public Sprite wall;
    // Start is called before the first frame update
    void Start()
    {
        grid = new List<GameObject[]>();
        grid.Add(row1);
        grid.Add(row2);
        grid.Add(row3);
        grid.Add(row4);
        grid.Add(row5);
        grid.Add(row6);
        grid.Add(row7);
        grid.Add(row8);
        // grid is zero-based here, so [2][2] is the third tile of row3.
        grid[2][2].gameObject.GetComponent<SpriteRenderer>().sprite = wall;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
