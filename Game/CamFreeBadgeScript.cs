/*
 * Shows a status message when the panel is enabled and, on confirmation, hides the panel and asks
 * MetapsMain to open its offer wall. Each OnEnable re-runs Initial, which caches the MetapsMain
 * component from metapsObj, rechecks reachability and rewrites LabMsg with one of two messages.
 */
using UnityEngine;

public class CamFreeBadgeScript : MonoBehaviour {

    public GameObject metapsObj;
    private MetapsMain metapsScript;

    public GameObject LabMsg;

    private bool isNotifiedNetwork;

	void Awake () {
    }
	
	// Use this for initialization
	void Start () {
    }

    void OnEnable()
    {
        Initial();
    }

    public void Initial()
    {
        if (!metapsScript)
        {
            metapsScript = metapsObj.GetComponent<MetapsMain>();
        }

        CheckConnect();
        InitialMsg();
    }

    /// <summary>
    /// Only a local-area connection counts as connected. Carrier data reachability leaves the flag
    /// false, so the offline message is shown.
    /// </summary>
    void CheckConnect()
    {
        isNotifiedNetwork = false;
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            isNotifiedNetwork = true;
        }
    }

    void SetUILabel(GameObject srcObj, string text)
    {
        if (!srcObj) return;

        UILabel uiLabel = srcObj.GetComponent<UILabel>();
        if (!uiLabel) return;

        uiLabel.text = text;
    }

    void InitialMsg()
    {
        if (isNotifiedNetwork)
        {
            SetUILabel(LabMsg, "完成任務拿勳章幣！");
        }
        else
        {
            SetUILabel(LabMsg, "需網路才能使用此區功能，\n請檢查網路是否已連線。");
        }
    }
	
	/// <summary>
	/// Has the same effect as the BtnOK case below. The offer wall is skipped if the component was
	/// never cached.
	/// </summary>
	public void OnButtonEvent() 
    {
        this.gameObject.SetActive(false);
        if (metapsScript)
        {
            metapsScript.CallLaunchOfferWall();
        }
    }
	
	public void OnButtonSelect(string btnName) 
	{
		switch (btnName) 
		{			
            case "BtnOK":
                this.gameObject.SetActive(false);
                if (metapsScript)
                {
                    metapsScript.CallLaunchOfferWall();
                }
				break;
		}
	}
}
