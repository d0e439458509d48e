using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class GameCloudCoroutine : MonoBehaviour 
{
	#region Data Structure
	//Request State Machine
	public enum Status
	{
		Default,		//Ready for sending
		Waiting,		//Sended, wait for web response
		HasResult,		//Response data existed
		HasError,		//Response error
		Received,		//Data Received, no need to work
		NoData,			//Data Received, But there is no data
	};
	private GameCloud.GameCloudClientBase m_gameCloudClient;
	private Status m_requestStatus;				//Request Status
	private string m_errorText = string.Empty;	//Error message, if request failed

	public string m_strQueryURL = "http://api.example/gamecloud/app_host.php?appid=";
	#endregion

	#region Public Property
	public string ServerPort
    {
        get { return m_gameCloudClient.ServerPort; }
        set { m_gameCloudClient.ServerPort = value; }
    }

    public string ServerName
    {
        get { return m_gameCloudClient.ServerName; }
        set { m_gameCloudClient.ServerName = value; }
    }

	public string ServerHost
	{
		get { return m_gameCloudClient.ServerHost; }
		set { m_gameCloudClient.ServerHost = value; }
	}

    public int AppID
    {
        get { return m_gameCloudClient.AppID; }
        set { m_gameCloudClient.AppID = value; }
    }
	public int AppKey
	{
		get { return m_gameCloudClient.AppKey; }
		set { m_gameCloudClient.AppKey = value; }
	}

    public string FacebookAppID
    {
        get { return m_gameCloudClient.FacebookAppID; }
        set { m_gameCloudClient.FacebookAppID = value; }
    }

	public string ErrorText
	{
		get { return m_errorText; }
	}
	#endregion

	#region Public Method
	public GameCloud.GameCloudClientBase ClientInstance(){ return m_gameCloudClient; }
	#endregion

	#region Unity Event
	void Awake ()
	{
	}

	void OnEnable ()
	{
	}
	#endregion

	#region Initialization
	public void Init ()
	{
		m_requestStatus = Status.Default;
		// Every property below reads through this client, so Init must run first; FindObjectOfType
		// returns null when the scene has no GameCloudClientBase.
		m_gameCloudClient = (GameCloud.GameCloudClientBase)FindObjectOfType(typeof (GameCloud.GameCloudClientBase));
	}

	// Use this for initialization
	void Start () 
	{
	}
	#endregion


	#region Received
	// Update is called once per frame
	void Update () 
	{
	}
	#endregion


	#region Logic
	public Status RequestStatus
	{
		get { return m_requestStatus; }
		set { m_requestStatus = value; }
	}

	/// <summary>
	/// Query the server host and port
	/// </summary>
	public void QueryServerHostAndPort()
	{
		WWW www = new WWW(m_strQueryURL + AppID.ToString());

		StartCoroutine(WaitForRequest(www));
		// The coroutine suspends at its first yield, so a result status is only written after this
		// Waiting assignment.
		m_requestStatus = Status.Waiting;
	}

	/// <summary>
	/// On working
	/// </summary>
	/// <returns>The for request.</returns>
	/// <param name="www">Www.</param>
	IEnumerator WaitForRequest(WWW www)
	{
		yield return www;

		// check for errors
		if (www.error != null) 
		{
			m_errorText = www.error;
			m_requestStatus = Status.HasError;
		} 
		else 
		{
			string[] data = www.text.Split ('\n');
			int result = System.Convert.ToInt16(data[0]);
			if (result == 0)
			{
				ServerHost = data[1];
				ServerPort = data[2];
				m_requestStatus = Status.HasResult;
			}
			else
			{
				OutputMsg(data[1]);
				m_requestStatus = Status.NoData;
			}
		}
	}
	#endregion

	#region Other Functions
	/// <summary>
	/// Outputs the message.
	/// </summary>
	/// <param name="msg">Message.</param>
	private void OutputMsg(string msg)
	{
		OutputMsg (msg, 0);
	}

	private void OutputMsg(string msg, int type)
	{
		// Type 0 logs, 1 logs an error, 2 a warning; any other type prints nothing.
		switch (type) 
		{
		case 0: Debug.Log (msg); break;
		case 1: Debug.LogError (msg); break;
		case 2: Debug.LogWarning (msg); break;
		}
	}
	#endregion
}
