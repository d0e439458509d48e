/*
 * Turns entering and leaving a trigger volume into scripted player input. When the player-tagged
 * collider enters, the chosen action goes to the main run script as a horizontal push or a jump,
 * along with a vertical value; leaving clears only the horizontal push. The main script is fetched
 * from the main camera in Start, so triggers before then do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class DemoScript : MonoBehaviour
{
    public DemoAction _Action = DemoAction.Move_Right;
    public float _Energy = 0.5f;

    private RunPGMainScript _MainScript;

    // Methods
    public virtual void Start()
    {
        _MainScript = (RunPGMainScript) Camera.mainCamera.GetComponent("RunPGMainScript");
    }

    public virtual void OnTriggerEnter(Collider collider)
    {
        if (collider.tag != "Player")
            return;
        if (!_MainScript)
            return;
        switch (_Action)
        {
            case DemoAction.Move_Right:
                _MainScript.SetPresentHorizontal(1f);
                break;

            case DemoAction.Move_Left:
                _MainScript.SetPresentHorizontal(-1f);
                break;

            case DemoAction.Jump:
                _MainScript.SetPresentJump();
                break;
        }
        // Runs for every action, Nothing included, and is never undone on exit.
        _MainScript.SetPresentVertical(_Energy);
    }

    public virtual void OnTriggerExit(Collider collider)
    {
        if (!_MainScript)
            return;
        switch (_Action)
        {
            case DemoAction.Move_Right:
                _MainScript.SetPresentHorizontal(0f);
                break;

            case DemoAction.Move_Left:
                _MainScript.SetPresentHorizontal(0f);
                break;
        }
    }

    public virtual void Main()
    {
    }
}
