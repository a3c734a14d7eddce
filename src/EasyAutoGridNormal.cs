/*
 * Init lays out the children of grid in rows of column cells, so with 3 columns child 4 goes to
 * (200, -200); MoveToTop resets the grid.
 */
using UnityEngine;

public class EasyAutoGridNormal : MonoBehaviour
{
    public Transform grid;
    public Vector2 cellSize = new Vector2(200, 200);
    public int column = 1;

    public void Init()
    {
        for (int i = 0; i < grid.childCount; i++)
        {
            grid.GetChild(i).localPosition = new Vector3(i % column * cellSize.x, -(i / column) * cellSize.y, 0);
        }
    }

    public void MoveToTop()
    {
        grid.localPosition = Vector3.zero;
    }
}
