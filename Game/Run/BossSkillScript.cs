/*
 * Places, moves and times a boss skill object according to its SkillLocus. Initial runs as a
 * coroutine: Line and Fall skills are positioned relative to a source transform and given a
 * five-second lifetime, while Mask shows the screen mask and destroys the object; audio then plays
 * at the saved volume. Update counts the lifetime down, moves Line skills each frame and destroys
 * the object when time runs out.
 */
using System.Collections;
using UnityEngine;
using System;

[System.Serializable]
public class BossSkillScript : MonoBehaviour
{
    public SkillLocus _SkillLocus;
    private Vector3 _vecDirector;
    /// <summary>
    /// Remaining life in seconds; 0 means not started, which keeps Update idle while a Fall skill
    /// is still being thrown.
    /// </summary>
    private float _fTime = 0;
    /*****************************************/
    public IEnumerator Initial(Transform srcTrans, Vector3 DstVector3)
    {
        switch (_SkillLocus)
        {
            case SkillLocus.Line:
                gameObject.transform.position = srcTrans.position + srcTrans.TransformDirection(Vector3.up) * 20;
                // Unit direction from the launch point toward the target, reused every frame by
                // OnProcess.
                _vecDirector = DstVector3 - gameObject.transform.position;_vecDirector.Normalize();
                gameObject.transform.rotation = srcTrans.rotation;
                _fTime = 5;
                break;
            case SkillLocus.Fall:
                gameObject.transform.parent = srcTrans.parent;
                gameObject.transform.position = srcTrans.position;
                gameObject.transform.rotation = srcTrans.rotation;
                ItemPositionScript itemFlyPosScript = (ItemPositionScript)gameObject.GetComponent("ItemPositionScript");
                if (itemFlyPosScript)
                    yield return StartCoroutine(itemFlyPosScript.ThrowItem());
                runGUI GuiScript = (runGUI)Camera.mainCamera.GetComponent("runGUI");
                if (GuiScript) GuiScript.OpenShake();
                _fTime = 5;
                break;
            case SkillLocus.Mask:
                RunPGMainScript mainScript = (RunPGMainScript)Camera.mainCamera.GetComponent("RunPGMainScript");
                if (mainScript)
                {
                    FadeOutScript maskScript = mainScript.GetFadeOutScript();
                    if (maskScript) maskScript.ShowMask();
                }
                Destroy(gameObject);
                break;
        }
        AudioSource audio = (AudioSource)gameObject.GetComponent("AudioSource");
        if (audio)
        {
            // Volume comes from the saved SoundVolume preference, 0.5 if none is saved.
            audio.volume = PlayerPrefs.GetFloat("SoundVolume",0.5f);
            audio.Play();
        }
    }

    /******************************************/
    public void Update ()
    {
        if (_fTime == 0) return;
        _fTime -= Time.deltaTime;
        if (_fTime <= 0) Destroy(gameObject);
        else OnProcess();
    }

    /******************************************/
    private void OnProcess()
    {
        switch (_SkillLocus)
        {
            case SkillLocus.Line:
                // Fixed step of 5 units per frame, not scaled by frame time.
                gameObject.transform.Translate(_vecDirector * 5, Space.World);
                break;
            case SkillLocus.Fall:
                break;
            case SkillLocus.Mask:
                break;
        }
    }
}
