// NGUI widget replacement (state only, no drawing): UILabel, the text widget.
public class UILabel : UnityEngine.MonoBehaviour
{
    public string text = "";
}
