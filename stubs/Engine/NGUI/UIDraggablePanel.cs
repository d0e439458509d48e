// NGUI widget replacement (state only, no drawing): UIDraggablePanel, a scrollable list panel,
// and UIDragPanelContents, which ties a list row to the panel it scrolls.
public class UIDraggablePanel : UnityEngine.MonoBehaviour
{
    public bool repositionClipping;

    // Nothing is scrolled headless (no touch drags the panel), so there is no offset to undo.
    public void ResetPosition()
    {
    }
}

public class UIDragPanelContents : UnityEngine.MonoBehaviour
{
    public UIDraggablePanel draggablePanel;
}
