// NGUI widget replacement (state only, no drawing): UISprite and its sliced and filled kinds.
public class UISprite : UnityEngine.MonoBehaviour
{
    public string spriteName = "";
}

public class UISlicedSprite : UISprite
{
}

public class UIFilledSprite : UISprite
{
    private float mFillAmount = 1f;

    /// <summary>The shown part of the sprite, kept within 0..1.</summary>
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = UnityEngine.Mathf.Clamp01(value); }
    }
}
