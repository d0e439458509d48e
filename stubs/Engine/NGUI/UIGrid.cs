// NGUI widget replacement (state only, no drawing): UIGrid, which lays its children out in rows.
public class UIGrid : UnityEngine.MonoBehaviour
{
    // Layout settings (set in the inspector): cell size and children per row (0 = one row).
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine = 0;
    public bool repositionNow;

    private void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>Places the active children left to right, cellWidth apart, starting a new row
    /// cellHeight lower after maxPerLine of them; each keeps its own z.</summary>
    public void Reposition()
    {
        UnityEngine.Transform t = transform;
        int x = 0;
        int y = 0;
        for (int i = 0; i < t.childCount; i++)
        {
            UnityEngine.Transform child = t.GetChild(i);
            if (!child.gameObject.activeSelf)
                continue;
            child.localPosition = new UnityEngine.Vector3(cellWidth * x, cellHeight * -y, child.localPosition.z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
