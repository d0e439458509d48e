// NGUI widget replacement (state only, no drawing): UISlider, a 0..1 progress/volume bar.
public class UISlider : UnityEngine.MonoBehaviour
{
    private float mValue = 1f;

    public float sliderValue
    {
        get { return mValue; }
        set { mValue = UnityEngine.Mathf.Clamp01(value); }
    }
}
