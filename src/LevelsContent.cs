/*
 * Sets the level grid's width and splits the leftover, after a 150 margin and the columns' cells,
 * into four equal gaps.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsContent : MonoBehaviour
{
    public GridLayoutGroup grid;
    public LayoutElement layout;

    public void ResetSpacing(float width)
    {
        layout.minWidth = width;

        grid.spacing = new Vector2((width - 150 - grid.cellSize.x * grid.constraintCount) / 4, grid.spacing.y);
    }
}
