// NGUI widget replacement (state only, no drawing): UITexture, a widget showing one texture.
public class UITexture : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture mainTexture;
}
