/*
 * A Unity component that runs a client session with a game server over NetworkConnection, with
 * Android billing and Facebook helpers attached. Public Send methods pack their arguments into a
 * MudDataMixedMapping and pass it to SRequest.SendData together with a callback name. Initialize
 * registers OnResponse and OnReceive handlers under those same names, so replies are routed back
 * through CResponse. Connect runs Initialize, and once connected OnConnecting starts a challenge
 * and opt handshake; the before-login variant of that handshake ends by sending the stored
 * credentials. Login state is kept in three flags and the session ID in SRequest, and most
 * handlers only log through the static output callback, so subclasses override the virtual
 * handlers to act on replies.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.IO;
using GameCloud;
using GameCloudNetwork;
using PasswordSharp;
using JsonFx.Json;

namespace GameCloud
{
	/// <summary>
	/// All protocol, billing and Facebook code lives on this one MonoBehaviour. Unity calls
	/// OnEnable, Update and OnDisable on it. The static Facebook helpers locate an instance with
	/// FindObjectOfType so they can run coroutines, which means an active instance must be in the
	/// scene before those helpers are used.
	/// </summary>
	public class GameCloudClientBase : MonoBehaviour {
		#region RESPONSE_CODE
		/// <summary>
		/// Result codes the server places in slot 0 of a reply. A value of 0 means success, and
		/// that is the only thing CheckError tests. This class compares against OK, NO_DATA,
		/// NO_SUCH_UUID, NOT_ONLINE and NO_SNS_ACCOUNT; the other values are left for callers and
		/// subclasses.
		/// </summary>
		public enum ResponseCode {
			OK=0,

			PLAYER_ITEM_ERROR = 803,
			PARAMETER_ERROR   = 806,

			NO_DATA = 842,
			NO_SUCH_UUID = 846,
			NOT_ONLINE  = 849,

			SNO_ERROR = 858,

			RECEIPE_IS_IVALID			= 859,
			RECEIPE_IS_USED				= 860,  

			BDIS_ERROR					= 861,
			BDIS_NO_RESPONSE            = 862,

			STORE_CLOSED                =  863,

			NO_SNS_ACCOUNT              =  872,
		};
		
		/// <summary>
		/// Cast from slot 1 of a capp_join_channel push, and its ToString name goes straight into
		/// the log text. A value outside 0 to 2 prints as a bare number.
		/// </summary>
		enum ChannelStatus {
			leave = 0,
			join = 1,
			disconnect = 2,
		};

		/// <summary>
		/// Cast from slot 0 of a capp_force_quit push. Each case only chooses a log message. Every
		/// value, listed or not, then leads to the same logout reset.
		/// </summary>
		enum eForceQuitType {
			multipleLogin = 0,
			idleTimeOut = 1,
			sessoinExpire = 2,
		};

		#endregion
		
		#region RESPONSE_CMD

		/// <summary>
		/// Each callback name is sent with a request and is also the key its handler is registered
		/// under, so a reply finds its handler only when both use the same string. Static
		/// initializers run in textual order, so each group prefix must stay declared above the
		/// fields built from it. If the prefix were moved below, it would still be null when they
		/// run, and strOnResponseToAppLogin would become "Login" instead of "ORTAppLogin".
		/// </summary>
		public static string strOnResponseToApp = "ORTApp";
		/// <summary>
		/// Used when a connection opens without a session ID and no login is pending. Its reply
		/// continues into SendAppOpt with the plain opt callback.
		/// </summary>
		public static string strOnResponseToAppChallenge 			 = strOnResponseToApp + "Challenge";
		/// <summary>
		/// The before-login pair sends the handshake through handlers that go on to send the stored
		/// credentials once the opt is set, as OnResponseToAppOptBeforeLogin does.
		/// </summary>
		public static string strOnResponseToAppChallengeBeforeLogin  = strOnResponseToApp + "ChallengeBeforeLogin";
		public static string strOnResponseToAppOptBeforeLogin 		 = strOnResponseToApp + "OptBeforeLogin";
		public static string strOnResponseToAppLogin 				 = strOnResponseToApp + "Login";
		public static string strOnResponseToAppOpt 					 = strOnResponseToApp + "Opt";
		public static string strOnResponseToAppPing 				 = strOnResponseToApp + "Ping";
		public static string strOnResponseToAppGetTime 				 = strOnResponseToApp + "GetTime";
		public static string strOnResponseToAppLogout  				 = strOnResponseToApp + "Logout";
		public static string strOnResponseToAppGetUUID 				 = strOnResponseToApp + "GetUUID";
		public static string strOnResponseToAppQueryStatus 			 = strOnResponseToApp + "QueryStatus";	
		
		public static string strOnResponseToChannel = "ORTChan";
		public static string strOnResponseToChannelJoin 			 	 = strOnResponseToChannel + "Join";
		public static string strOnResponseToChannelLeave 			 	 = strOnResponseToChannel + "Leave";
		public static string strOnResponseToChannelBroadcast 			 = strOnResponseToChannel + "Broadcast";
		public static string strOnResponseToChannelPrivateMessage		 = strOnResponseToChannel + "PrivateMessage";	
		public static string strOnResponseToChannelPoll					 = strOnResponseToChannel + "Poll";
		public static string strOnResponseToChannelListGet				 = strOnResponseToChannel + "ListGet";
		public static string strOnResponseToChannelPlayerListGet		 = strOnResponseToChannel + "PlayerListGet";
		
		public static string strOnResponseToFriend = "ORTFri";
		public static string strOnResponseToFriendListGet				 = strOnResponseToFriend + "ListGet";
		public static string strOnResponseToFriendAdd					 = strOnResponseToFriend + "Add";
		public static string strOnResponseToFriendDel					 = strOnResponseToFriend + "Del";
		
		public static string strOnResponseToGame = "ORTGam";
		public static string strOnResponseToGameListGet					 = strOnResponseToGame + "ListGet";
		public static string strOnResponseToGameCreate					 = strOnResponseToGame + "Create";
		public static string strOnResponseToGameJoin					 = strOnResponseToGame + "Join";
		public static string strOnResponseToGameInvite					 = strOnResponseToGame + "Invite";
		public static string strOnResponseToGameLeave					 = strOnResponseToGame + "Leave";
		public static string strOnResponseToGameForceLeave				 = strOnResponseToGame + "ForceLeave";
		public static string strOnResponseToGamePropertySet				 = strOnResponseToGame + "PropertySet";
		public static string strOnResponseToGamePropertyQuery			 = strOnResponseToGame + "PropertyQuery";
		public static string strOnResponseToGameSearchPlayers			 = strOnResponseToGame + "SearchPlayers";
		
		public static string strOnResponseToRanking = "ORTRnk";
		public static string strOnResponseToRankingGetList				 = strOnResponseToRanking + "GetList";
		
		public static string strOnResponseToAccount = "ORTAcc";
		public static string strOnResponseToAccountCreate				 = strOnResponseToAccount + "Create";
		public static string strOnResponseToAccountInstantCreate		 = strOnResponseToAccount + "InstantCreate";
		public static string strOnResponseToAccountFacebookCreate		 = strOnResponseToAccount + "FacebookCreate";
		public static string strOnResponseToAccountRegister				 = strOnResponseToAccount + "Register";
		public static string strOnResponseToAccountFacebookRegister		 = strOnResponseToAccount + "FacebookRegister";
		public static string strOnResponseToAccountProfileSet			 = strOnResponseToAccount + "ProfileSet";
		public static string strOnResponseToAccountProfileQuery			 = strOnResponseToAccount + "ProfileQuery";
		public static string strOnResponseToAccountTmpSet                = strOnResponseToAccount + "TmpSet";
		public static string strOnResponseToAccountTmpQuery              = strOnResponseToAccount + "TmpQuery";
		public static string strOnResponseToAccountTmpAdd                = strOnResponseToAccount + "TmpAdd";
		public static string strOnResponseToAccountTmpDel                = strOnResponseToAccount + "TmpDel";
		public static string strOnResponseToAccountFileWrite			 = strOnResponseToAccount + "FileWrite";
		public static string strOnResponseToAccountFileAppend			 = strOnResponseToAccount + "FileAppend";
		public static string strOnResponseToAccountFileRead				 = strOnResponseToAccount + "FileRead";	

		public static string strOnResponseToItem = "ORTItem";
		public static string strOnResponseToItemGetList					 = strOnResponseToItem + "GetList";
		public static string strOnResponseToItemGetShopList				 = strOnResponseToItem + "GetShopList";
		public static string strOnResponseToItemSet						 = strOnResponseToItem + "Set";
		public static string strOnResponseToItemAdd						 = strOnResponseToItem + "Add";
		public static string strOnResponseToItemRemove					 = strOnResponseToItem + "Remove";
		public static string strOnResponseToItemBuy						 = strOnResponseToItem + "Buy";
		
		public static string strOnResponseToDev = "ORTDev";
		public static string strOnResponseToDevProfileSet				 = strOnResponseToDev + "ProfileSet";
		public static string strOnResponseToDevProfileAppend			 = strOnResponseToDev + "ProfileAppend";
		public static string strOnResponseToDevProfileQuery			 = strOnResponseToDev + "ProfileQuery";
		public static string strOnResponseToDevProfileDel				 = strOnResponseToDev + "ProfileDel";		

		public static string strOnResponseToStore = "ORTStore";
		public static string strOnResponseToStoreCheckOpen				 = strOnResponseToStore + "CheckOpen";
		public static string strOnResponseToStoreGetProductList			 = strOnResponseToStore + "GetProductList";
		public static string strOnResponseToStoreCheckProductStatus		 = strOnResponseToStore + "CheckProductStatus";
		public static string strOnResponseToStorePurchaseProduct		 = strOnResponseToStore + "PurchaseProduct";
		/// <summary>
		/// Unlike the names above, this one is not sent with any request. It is the name of a
		/// server push carrying a purchase outcome, and it is registered in InitStoreResponse.
		/// </summary>
		public static string strOnReceiveAppPurchaseResult				 = "capp_purchase_result";

		#endregion //RESPONSE_CMD
		
		#region MEMBER_VAR

		/// <summary>
		/// Defaults for where Connect goes; LoadGameCloudSetting and QueryServerHostAndPort
		/// overwrite them. The port is kept as text and only converted with Convert.ToInt32 inside
		/// Connect, so a non-numeric port throws at that point rather than when it is set.
		/// </summary>
		protected string m_ServerName = "Server1";
		protected string m_serverHost = "192.168.1.218";
		protected string m_serverPort = "8231";

		public String ServerPort { get { return m_serverPort; } set { m_serverPort = value; } }
		public String ServerName { get { return m_ServerName; } set { m_ServerName = value; } }
		public String ServerHost { get { return m_serverHost; } set { m_serverHost = value; } }
		
		/// <summary>
		/// m_appID is sent in the challenge and opt requests and appended to the host query.
		/// m_appKey is never sent itself; it only seeds the salt that computeResponse builds.
		/// </summary>
		public int m_appID = 1234;
		public int m_appKey = 5678;
		public int AppID { get { return m_appID; } set { m_appID = value; } }
		public int AppKey { get { return m_appKey; } set { m_appKey = value; } }
		
		/// <summary>
		/// Credentials for regular login. Login overwrites them only with non-empty arguments, so
		/// passing an empty string keeps the value already stored.
		/// </summary>
		public String m_account = String.Empty;
		public String m_userName = String.Empty;
		public String m_email = String.Empty;
		public String m_password = String.Empty;
		
		/// <summary>
		/// m_bAttemptToLogin is true from Login's Connect call until OnConnecting either sends the
		/// before-login challenge or sees a disconnect. m_bAtLoginProcedure stays true until the
		/// login reply, the no-SNS reply or a disconnect. While either flag is set, Login returns
		/// without sending anything.
		/// </summary>
		protected bool m_bAttemptToLogin = false;
		protected bool m_bAtLoginProcedure = false;
		
		/// <summary>
		/// Picks which credential set the handshake and the register calls use. Login sets it
		/// together with m_bFacebookPlay, and after a Login call at most one of the two is true.
		/// </summary>
		protected bool m_bInstantPlay = false;
		public String m_instantAccount = String.Empty;
		public String m_instantPassword = String.Empty;
		
		/// <summary>
		/// Relative to the process working directory. GetDownloadFilePath keeps every downloaded
		/// file name inside this folder.
		/// </summary>
		public String m_downloadPath = "../download/";
		
		//////facebook
		public String m_facebookAppID = String.Empty;
		/// <summary>
		/// Static, so the token, the session flag and the query result are shared by every
		/// instance. The instance properties and ClearFacebookPlay read and write these same
		/// values.
		/// </summary>
		protected static String m_facebookAccessToken = String.Empty;
		private static bool m_bHasFacebookSession = false;
		protected bool m_bFacebookPlay = false;
		/// <summary>
		/// Filled by queryCB with key:value lines from the most recent Facebook query callback.
		/// FB_logout and ClearFacebookPlay reset it to empty.
		/// </summary>
		public static String m_strQueryFacebookResult = String.Empty;
		/// <summary>
		/// Tells WaitForFacebookRequest which property should receive a finished request.
		/// </summary>
		protected enum FacebookRequestType {
			GraphAPI,
			QueryProfilePicture,
			QueryProfile
		};
		
		/// <summary>
		/// QueryServerHostAndPort appends the app ID directly to the end of this string.
		/// </summary>
		protected string m_strQueryURL = "http://192.168.4.195/gamecloud/app_host.php?appid=";
		
		#endregion //MEMBER_VAR

		#region PROCESS_FROM_OUTSIDE
		/// <summary>
		/// Both objects come from the connection managers in Initialize and stay null until then.
		/// That is why every Send method returns silently when m_request is null.
		/// </summary>
		protected GameCloudNetwork.SRequest m_request = null;
		protected GameCloudNetwork.CResponse m_response = null;

		/// <summary>
		/// Replaced on every Initialize call and set to null by a successful logout reply. Update,
		/// Connect, Disconnect and IsSocketConnected all check it for null.
		/// </summary>
		public NetworkConnection m_networkConnection = null;
		/// <summary>
		/// A static output sink shared by all instances and by the static billing and Facebook
		/// helpers. When none is set, OutputMsg drops every message.
		/// </summary>
		protected static funcOutput s_onOutput = null;
		protected funcOnNotify m_onUpdateNotify = null;

		protected static bool m_bDebugLogOn = true;
		/// <summary>
		/// True only between a successful login reply and a logout, a force-quit, a failed login,
		/// or a disconnect that leaves no session ID behind.
		/// </summary>
		protected bool m_bHasLogin = false;
		/// <summary>
		/// Sent as the login platform. SendAppLogin always sends android, whatever device the code
		/// runs on.
		/// </summary>
		public enum platformID {
			unknown = 0,
			iphone  = 1,
			android = 2,
			windows = 3,
			osx     = 4,
		};
		
		#endregion // PROCESS_FROM_OUTSIDE

 		public String FacebookAppID { get { return m_facebookAppID; } set { m_facebookAppID = value; } }
		/// <summary>
		/// Instance accessors over a static token, so setting it through one component changes it
		/// for all of them.
		/// </summary>
		public String FacebookAccessToken { get { return m_facebookAccessToken; } set { m_facebookAccessToken = value; } }
		
		/// <summary>
		/// Reads the shared static flag that only OnSessionStatusChanged and InitializeFB change.
		/// </summary>
		public bool HasFacebookSession() { return m_bHasFacebookSession; }
		
		/// <summary>
		/// Resets the shared static Facebook state and this instance's mode flag. It does not log
		/// out of the Facebook SDK; FB_logout does that.
		/// </summary>
		public virtual void ClearFacebookPlay ()
		{
			m_facebookAccessToken = String.Empty;
			m_bHasFacebookSession = false;
			m_strQueryFacebookResult = String.Empty;
			
			m_bFacebookPlay = false;
		}
		
		public bool IsFacebookPlay {
			get { return m_bFacebookPlay; }
		}

		/// <summary>
		/// True from Login's connect or direct send until the login reply, the no-account reply or
		/// a disconnect.
		/// </summary>
		public bool AtLoginProcedure {
			get {
				return m_bAtLoginProcedure;
			}
		}

    	public static bool DebugLogOn { get { return m_bDebugLogOn; } set { m_bDebugLogOn = value; } }
		
		public String Account { get { return m_account; } set { m_account = value; } }
		public String Password { get { return m_password; } set { m_password = value; } }
		
		public String UserName { get { return m_userName; } set { m_userName = value; } }
		public String Email { get { return m_email; } set { m_email = value; } }
		
		public String InstantAccount { get { return m_instantAccount; } set { m_instantAccount = value; } }
		public String InstantPassword { get { return m_instantPassword; } set { m_instantPassword = value; } }

		/// <summary>
		/// Forgets the stored instant credentials. OnResponseToAccountRegister calls this once an
		/// instant account has been converted, so a later Login(true) with no arguments returns
		/// early for lack of credentials.
		/// </summary>
		public virtual void ClearInstantPlay ()
		{
			m_instantAccount = String.Empty;
			m_instantPassword = String.Empty;
			
			m_bInstantPlay = false;
		}
		
		public bool IsInstantPlay {
			get { return m_bInstantPlay; }
		}
		
        /// <summary>
        /// Every log line from this class and from its static helpers goes through the one callback
        /// set here.
        /// </summary>
        public static void SetOutput( funcOutput func ) { s_onOutput = func; }
		
        /// <summary>
        /// These overloads fill in type 0 and popup time 0. Error messages in this class pass type
        /// 1 through the middle overload.
        /// </summary>
        protected static void OutputMsg( string strMsg )
        {
			OutputMsg(strMsg, 0);
        }
		
        protected static void OutputMsg( string strMsg, int iType )
        {
			OutputMsg(strMsg, iType, 0);
        }
		
        /// <summary>
        /// Passes the text, type and popup time straight to the callback.
        /// </summary>
        protected static void OutputMsg( string strMsg, int iType, int iPopupTime )
        {	
            if (s_onOutput != null)
                s_onOutput( strMsg, iType, iPopupTime );
        }
		
		/// <summary>
		/// Logs the outgoing command with its mapping and callback name, then a timestamp. The
		/// login and account-credential senders pass an empty mapping here instead of the real one,
		/// so passwords and tokens never reach the output callback.
		/// </summary>
		protected void OutputMsgOfSend ( string funcName, MudDataMixedMapping mm, string strCallBack)
		{
			string strOutput = funcName+":"+mm.ToString();
			if(strCallBack != null) {
				strOutput += ", Wait for "+ strCallBack;
			}
			else {
				strOutput += ", No callback";
			}
			OutputMsg(strOutput);
			OutputCurrentTime();
		}

		// OnUpdate Notify function get & set
		public funcOnNotify OnUpdateNotify { get { return m_onUpdateNotify; } set { m_onUpdateNotify = value; } }
		
        /// <summary>
        /// Called once per frame from Update, after the network step, so a notify handler sees
        /// whatever state that frame's network update left.
        /// </summary>
        protected virtual void OnUpdate()
        {
			if(m_onUpdateNotify != null)
				m_onUpdateNotify(this);
        }

		public NetworkConnection GetNetworkConnection()
		{
			return m_networkConnection;
		}
		
		public bool HasLogin()
		{
			return m_bHasLogin;
		}
		
		/// <summary>
		/// Changes the timeout on the current request object only. Before Initialize has run it
		/// does nothing.
		/// </summary>
		public void SetResponseTimeOut(int iSecond)
		{
			if(m_request != null)
				m_request.ResponseTimeOut = iSecond;
		}
		
		/// <summary>
		/// Holds the moment of the last successful login reply, not a duration.
		/// </summary>
		protected DateTime m_loginTotalTime = new DateTime();
		public DateTime LoginTotalTime { get { return m_loginTotalTime; } }

        // Use this for initialization
		public virtual void Initialize()
		{
			// Runs on every Connect that has no session ID. Each run builds a new
			// NetworkConnection and registers every handler again on the response object it
			// yields. The connection callback is set before any connect, so OnConnecting sees the
			// first status change. Handlers are registered only when a response object exists, and
			// each Init method is virtual so subclasses can add or replace names.
			m_bHasLogin = false;
			
			m_networkConnection = new NetworkConnection();
			m_networkConnection.SetConnectionCallBack( this.OnConnecting );

			// Initialize mud system
			m_request = m_networkConnection.m_mudServerMgr.GetRequest();
			m_response = m_networkConnection.m_mudClientMgr.GetResponse();
			
			// Initialize response
			if(m_response != null) {
				InitAppResponse();
				InitChannelResponse();
				InitFriendResponse();
				InitGameResponse();
				InitRankingResponse();
				InitAccountResponse();
				InitDevResponse();
				InitItemResponse();
				InitStoreResponse();
			}
		}

        void Start()
        {
        }
        void OnEnable()
        {
			// Hooks the billing and Facebook events each time the component is enabled.
			InitializeIAB();
			InitializeFB();
		}
				
		void OnDisable()
		{
			// Removes only the billing handlers that OnEnable added.
			FinializeIAB();
		}

        void Update()
        {
			// Advances the connection by the frame's elapsed seconds, then raises the notify
			// callback; nothing happens on the network while the connection is null.
			if(m_networkConnection != null)
				m_networkConnection.Update(Time.deltaTime);
			
            OnUpdate();
        }
		
		/// <summary>
		/// Asks the host lookup page for this app's server. The reply is handled in WaitForRequest
		/// over later frames, so ServerHost and ServerPort change only after it finishes, and a
		/// Connect made sooner uses the old values.
		/// </summary>
		public void QueryServerHostAndPort()
		{
			WWW www = new WWW(m_strQueryURL + m_appID);
			StartCoroutine(WaitForRequest(www));
		}
		
		/// <summary>
		/// Runs as a Unity coroutine: the yield suspends until the WWW request completes, and
		/// parsing then happens on the main thread.
		/// </summary>
		IEnumerator WaitForRequest(WWW www)
		{
		    yield return www;
			
		    // check for errors
		    if (www.error != null)
		    {
		        // On a transport error the stored host and port are left unchanged.
		        OutputMsg ("Get Host And Port Error: \n" + www.error);
		    }
		    else 
			{
				string[] data = www.text.Split('\n');
				if(System.Convert.ToInt16(data[0]) == 0)
				{
					m_serverHost = data[1];
					m_serverPort = data[2];
					
					OutputMsg ("Get Host And Port Ok!: \n" + www.text);
				}
				else
				{
					OutputMsg (data[1]);
				}
			}
		}

		public void Connect()
		{
			// Without a session ID this is a fresh start: Initialize, point the new connection at
			// the stored host and port, and connect. With a session ID it reconnects the existing
			// connection, so OnConnecting resumes with a ping instead of a new handshake.
			if(!SRequest.HasSessionID()) {
				Initialize();
				
	            if (m_networkConnection != null) {
	                // Host and port are applied only on this fresh path. A reconnect that keeps
	                // its session does not reapply them.
	                m_networkConnection.SetHostAndPort(m_serverHost, System.Convert.ToInt32(m_serverPort));
	                m_networkConnection.DoConnect();
	            }
			}
			else if (m_networkConnection != null) {
	            // Session path: Initialize does not run again, so the registered handlers and
	            // m_request stay as they were.
	            m_networkConnection.DoConnect();
	        }
		}
		
		public void Disconnect()
		{
			// The parameterless form passes true for bResetSRequest.
			Disconnect(true);
		}
		
		public void Disconnect(bool bResetSRequest)
		{
            if (m_networkConnection != null)
                m_networkConnection.DoDisconnect(bResetSRequest);
		}
		
		/// <summary>
		/// Returns false both before Initialize and after a logout reply has dropped the
		/// connection.
		/// </summary>
		public bool IsSocketConnected()
		{
			if(m_networkConnection == null)
				return false;
			return m_networkConnection.IsConnected();
		}
		
        public void Login(bool bInstantPlay)
        {
			// Login(false) uses the stored regular account, and Login(true) uses the stored
			// instant account.
			Login(String.Empty, String.Empty, bInstantPlay, false);
		}
		
		public void Login( String strAccount, String strPassword )
		{
			Login(strAccount, strPassword, false, false);
		}
		
		public void Login( String strAccessToken)
		{
			// The single-string overload treats its argument as a Facebook access token.
			Login(strAccessToken, String.Empty, false, true);
		}
		
		/// <summary>
		/// Records the mode, merges non-empty arguments into the stored credentials, and returns if
		/// the chosen set is incomplete. It then refuses to start while a login is pending or
		/// already done. With a session ID the login is sent at once; otherwise it flags the
		/// attempt and connects, and the handshake started by OnConnecting sends the login later.
		/// For example, Login("a","") with m_password "p" logs in as a/p.
		/// </summary>
		public void Login( String strAccount, String strPassword, bool bInstantPlay, bool bFacebookPlay )
		{	
			m_bInstantPlay = bInstantPlay;
			m_bFacebookPlay = bFacebookPlay;
			if(bInstantPlay)
			{
				// Non-empty arguments replace the stored instant credentials. Empty ones keep
				// whatever was stored, for example by OnResponseToAccountInstantCreate.
				if(strAccount.Length > 0)
					m_instantAccount = strAccount;
				if(strPassword.Length > 0)
					m_instantPassword = strPassword;
				
				// Missing instant credentials end the call quietly, after the mode flags have
				// already been changed.
				if(m_instantAccount.Length == 0 || m_instantPassword.Length == 0)
					return;
			}
			else if(bFacebookPlay)
			{
				if(strAccount.Length > 0)
					m_facebookAccessToken = strAccount;
				// Facebook mode drops any stored password, since SendAppLogin leaves the pwd key
				// out in this mode.
				m_password = String.Empty;
				
				if(m_facebookAccessToken.Length == 0)
					return;
			}
			else
			{
				if(strAccount.Length > 0)
					m_account = strAccount;
				if(strPassword.Length > 0)
					m_password = strPassword;
				
				// Regular mode needs both an account and a password, either passed in now or
				// stored earlier.
				if(m_account.Length == 0 || m_password.Length == 0)
					return;
			}
			
			// Mode and credentials are already stored even when this returns, so the next Login or
			// a handshake already under way uses them.
			if(m_bAttemptToLogin || m_bAtLoginProcedure || m_bHasLogin) return;
			
			// A live session means the handshake has already finished, so the login can go out
			// directly. Type 0 covers both regular and instant accounts, and type 2 marks a
			// Facebook token.
			if(SRequest.HasSessionID()) {
				if(bInstantPlay)
					SendAppLogin(m_instantAccount, m_instantPassword, 0);
				else if(bFacebookPlay)
					SendAppLogin(m_facebookAccessToken, String.Empty, 2);
				else
					SendAppLogin(m_account, m_password, 0);
			}
			else {
				// Both flags must be set before Connect, because OnConnecting reads
				// m_bAttemptToLogin to choose the before-login challenge.
				m_bAttemptToLogin = true;
				m_bAtLoginProcedure = true;
				Connect();
			}
		}
		
		//computeResponse function is used for app challenge login method
		private String computeResponse(String strChallenge)
		{
			// Turns the server challenge into the reply for SendAppOpt. An 8-character salt is
			// built from m_appKey, wrapped in the $1$salt$ form, and handed to CryptUtils.Crypt
			// with the challenge. The salt depends only on the app key, so the same key always
			// yields the same salt. A null challenge gives an empty string.
			if(strChallenge == null)
				return String.Empty;
			
			Char[] salt = new Char[8];
			// Eight characters at 6 bits each cover 48 bits, but an int has only 32. For a
			// non-negative key the last two characters are therefore always '.'. A negative key
			// shifts in sign bits, which map to 'z'.
			ToCode(salt, m_appKey, 8);
			String tmpStr = new String(salt);
			
			String strSalt = string.Format("$1${0}$", tmpStr);
			
			String strReturn = CryptUtils.Crypt(strChallenge, strSalt);

			return strReturn;
		}
		
		/// <summary>
		/// Fills the first n slots of s with characters from the 64-symbol crypt alphabet, taking
		/// the low 6 bits of ikey for each one, then moving ikey right by those 6 bits. s must hold
		/// at least n characters.
		/// </summary>
		private void ToCode( Char[] s, int ikey, int n )
		{
			// 6 bits per character
			int i = 0;
			String itoa64 = "./0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
			Char[] tmpChar = itoa64.ToCharArray();
			
			while (--n >= 0)
			{
				// Worked example with a key of 70: 70 & 63 = 6 selects '4', then 70 >> 6 = 1
				// selects '/'. The key is now 0, so the remaining six characters are '.', giving
				// "4/......".
				s[i++] = tmpChar[ikey & 0x3f];
				ikey >>= 6;
			}
		}
		
        /// <summary>
        /// Builds the args array that travels with a request: the callback name, or an int 0 when
        /// none is given. The name must match one registered through AddToResponse for the reply to
        /// reach a handler.
        /// </summary>
        protected static MudDataMixedArray GetCallBackMixedArray(String strCallBackFuncName)
        {
			MudDataMixedArray mma = new MudDataMixedArray();
			if( strCallBackFuncName != null)
				mma.AddValueString(strCallBackFuncName);
			else
				mma.AddValueInt(0);
			return mma;
        }

        /// <summary>
        /// Returns true on failure, so handlers read it as "stop here". Only slot 0 is checked. A
        /// non-zero code is logged with type 1; for example, 806 logs "--&gt;Failed:806".
        /// </summary>
        protected bool CheckError(MudDataMixedArray result)
        {
            int ret = result.GetValueAsInt(0);
			if (ret!=0) {
				OutputMsg(String.Format("-->Failed:{0}", ret), 1);
					return true;
			}
            OutputMsg("-->Success\n***********************************");
            return false;
        }
		
		#region ResponseFunctions

        /// <summary>
        /// The connection status drives the handshake. On connect without a session, a pending
        /// Login gets the before-login challenge and its attempt flag is cleared so a reconnect
        /// will not repeat it; otherwise a plain challenge is sent. With a session ID only a ping
        /// is sent, resuming that session. The connecting status needs no action.
        /// </summary>
        protected virtual void OnConnecting(GameCloudNetwork.enumConnectStatus status)
        {
            switch (status){
				case GameCloudNetwork.enumConnectStatus.disconnected:
					OutputMsg("Connecting Status: Disconnected");
					// A drop while the attempt flag is still set means the connection closed
					// before the handshake began. SRequest is reset and the attempt abandoned, and
					// Login can then be called again because m_bAtLoginProcedure is also cleared
					// below.
					if(m_bAttemptToLogin) {
						m_bAttemptToLogin = false;
						
						SRequest.Reset();
					}
					// A disconnect that keeps the session ID leaves m_bHasLogin as it was, so a
					// later Connect resumes with a ping.
					if(!SRequest.HasSessionID())
						m_bHasLogin = false;
					m_bAtLoginProcedure = false;
					break;
				case GameCloudNetwork.enumConnectStatus.connecting:
					break;
				case GameCloudNetwork.enumConnectStatus.connected:
					if(!SRequest.HasSessionID()) {
						if(m_bAttemptToLogin) {
							SendAppChallenge(strOnResponseToAppChallengeBeforeLogin);
							m_bAttemptToLogin = false;
						}
						else
							SendAppChallenge();
					}
					else
						SendAppPing();
					break;
            }
        }
		
		protected void OutputCurrentTime()
		{
			// Logs local time and a millisecond count derived from DateTime.Now.Ticks, so timings
			// can be compared across log lines.
			OutputMsg(System.DateTime.Now.ToString() + "," + System.DateTime.Now.Ticks/TimeSpan.TicksPerMillisecond + " ms");
		}

        /// <summary>
        /// Reads the ServerInfo JSON stored under the ApplyServerInfo setting, falling back to a
        /// built-in default. It copies name, app ID, app key, Facebook app ID, host and port into
        /// the fields that Connect and the handshake use, so call it before Connect.
        /// </summary>
        public void LoadGameCloudSetting()
        {
			string strDefaultServerInfo = "{\"Name\":\"App1\",\"Host\":\"192.168.4.195\",\"Port\":8105,\"AppID\":\"1234\",\"AppKey\":\"5678\",\"FbAppID\":\"YOUR_FACEBOOK_APP_ID\",\"FbKeyHash\":\"\"}";
			
            string strServerInfo = GameCloudSetting.GetString("ApplyServerInfo",strDefaultServerInfo);

			// JsonReader maps the JSON fields onto ServerInfo. A null result leaves every field as
			// it was and logs a type-1 message.
			ServerInfo DecodedServerInfo = (ServerInfo)JsonReader.Deserialize(strServerInfo, typeof(ServerInfo));
			
			if(DecodedServerInfo != null)
			{
				m_ServerName = DecodedServerInfo.Name;
				m_appID = DecodedServerInfo.AppID; 	
				m_appKey = DecodedServerInfo.AppKey; 
				m_facebookAppID = DecodedServerInfo.FbAppID;
				m_serverHost = DecodedServerInfo.Host;
				m_serverPort = DecodedServerInfo.Port; 
				
				OutputMsg("App Name: "+ m_ServerName+
								"\nApp ID: "+m_appID+ 
								"\nServer Host: "+ m_serverHost+ 
								"\nServer Port: "+ m_serverPort+
	               				"\nFacebook App ID: "+m_facebookAppID);
			}
			else
			{
				OutputMsg("Load Server Info Failed.", 1);
			}
        }
		
		/// <summary>
		/// Both registration helpers ignore empty names and null handlers, and do nothing before
		/// Initialize has produced m_response. AddToResponse goes through AddResponseHandler and
		/// AppendToResponse through AppendResponseHandler, so CResponse decides what a repeated
		/// name does.
		/// </summary>
		public void AddToResponse(String strFunctionName,  funcResponseHandler responseHandler)
		{
			if(strFunctionName == null || strFunctionName.Length == 0)return;
			if(null == responseHandler)return;
			if(m_response != null)
				m_response.AddResponseHandler(strFunctionName, responseHandler);
		}
		
		public void AppendToResponse(String strFunctionName,  funcResponseHandler responseHandler)
		{
			if(strFunctionName == null || strFunctionName.Length == 0)return;
			if(null == responseHandler)return;
			if(m_response != null)
				m_response.AppendResponseHandler(strFunctionName, responseHandler);
		}
		
		#endregion
		
		#region AppFunctions

        public void SendAppPing()
        {
			SendAppPing(strOnResponseToAppPing);
        }
		
		/// <summary>
		/// Sends the local time as milliseconds since midnight. The server returns it in slot 1,
		/// and OnResponseToAppPing subtracts it from the arrival time. The value stays below
		/// 86,400,000, so the int cast cannot overflow.
		/// </summary>
		public void SendAppPing(String strCallBack)
		{
			if(m_request == null)return;
			// Ping
			MudDataMixedMapping mm = new MudDataMixedMapping();
			// For example, 10:00:00.250 gives 36,000,250 milliseconds.
			long now = ((DateTime.Now.Ticks - DateTime.Today.Ticks)/ TimeSpan.TicksPerMillisecond);
            mm.AddKeyValuePair("start_time", (int)now);
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("ping", mm, mma);
			OutputMsgOfSend("SendAppPing", mm, strCallBack);
		}
		
		public void SendAppGetTime()
		{
			SendAppGetTime(strOnResponseToAppGetTime);
		}
		
		/// <summary>
		/// Sends the same start_time as ping. OnResponseToAppGetTime rebuilds the send time from
		/// slot 3 of the reply.
		/// </summary>
		public void SendAppGetTime(String strCallBack)
		{
			if(m_request == null)return;
			MudDataMixedMapping mm = new MudDataMixedMapping();
			long now = ((DateTime.Now.Ticks - DateTime.Today.Ticks)/ TimeSpan.TicksPerMillisecond);
            mm.AddKeyValuePair("start_time", (int)now);
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("get_time", mm, mma);
			OutputMsgOfSend("SendAppGetTime", mm, strCallBack);
		}

        void SendAppChallenge()
        {
			SendAppChallenge(strOnResponseToAppChallenge);
        }
		
		/// <summary>
		/// The challenge is the get_app_opt command carrying only the app ID. SendAppOpt answers it
		/// with the same command plus a resp key.
		/// </summary>
		void SendAppChallenge(String strCallBack)
		{
			if(m_request == null)return;
			// Challenge
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("appid", m_appID);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("get_app_opt", mm, mma);
			OutputMsgOfSend("SendAppChallenge", mm, strCallBack);
        }
		
        void SendAppOpt(String strResponse)
        {
			SendAppOpt(strResponse, strOnResponseToAppOpt);
        }
		
		/// <summary>
		/// Second half of the handshake: the computed reply is sent on the same command, and a
		/// success reply carries the opt that OnResponseToAppOpt stores in SRequest.
		/// </summary>
		void SendAppOpt(String strResponse, String strCallBack)
		{
			if(m_request == null)return;
			// Server Opt
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("appid", m_appID);
            mm.AddKeyValuePair("resp", strResponse);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			
			m_request.SendData("get_app_opt", mm, mma);
			OutputMsgOfSend("SendAppOpt", mm, strCallBack);
        }

        void SendAppLogin(String strAccount, String strPassword, int iAccountType)
        {
			SendAppLogin(strAccount, strPassword, iAccountType, strOnResponseToAppLogin);
        }
		
        /// <summary>
        /// Clears m_bHasLogin first, so HasLogin stays false until OnResponseToAppLogin sees
        /// success. In Facebook mode the pwd key is left out and SendData gets an extra false
        /// argument, as the other Facebook account calls also pass.
        /// </summary>
        void SendAppLogin(String strAccount, String strPassword, int iAccountType, String strCallBack)
        {	
			if(m_request == null)return;
			m_bHasLogin = false;
			
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("acc", strAccount);
			mm.AddKeyValuePair("type", iAccountType);
			// The platform is fixed to android here and does not depend on the running device.
			mm.AddKeyValuePair("platform", (int)platformID.android);
			if(!m_bFacebookPlay) {
        		mm.AddKeyValuePair("pwd", strPassword);
			}
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			if(m_bFacebookPlay) {
				m_request.SendData("app_login", mm, mma, false);
			}
			else
				m_request.SendData("app_login", mm, mma);
			// An empty mapping is logged so the account and password never reach the output
			// callback.
			OutputMsgOfSend("SendAppLogin", new MudDataMixedMapping(), strCallBack);
        }
		
        public void SendAppLogout()
        {
			SendAppLogout(strOnResponseToAppLogout);
        }
		
        /// <summary>
        /// Local state is dropped at once without waiting for the reply: the login flag is cleared
        /// and SRequest is reset. The reply handler then closes the connection.
        /// </summary>
        public void SendAppLogout(String strCallBack)
        {
			if(m_request == null)return;
			MudDataMixedMapping mm = new MudDataMixedMapping();
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("app_quit", mm, mma);
			OutputMsgOfSend("SendAppLogout", mm, strCallBack);
			m_bHasLogin = false;
			
			SRequest.Reset();
        }
		
		/// <summary>
		/// ACCOUNT sends the name under the account key, and USER_NAME sends it under name.
		/// </summary>
		public enum eGetUUIDType {
			ACCOUNT = 0,
			USER_NAME = 1,
		};
		
		/// <summary>
		/// Sent as opt, so CHECK_EXIST goes out as 0 and CHECK_CREATE as 1.
		/// </summary>
		public enum eGetUUIDOption {
			CHECK_EXIST = 0,
			CHECK_CREATE = 1
		};
		
		public void SendAppGetUUID(eGetUUIDType type, String strName, eGetUUIDOption option)
		{
			SendAppGetUUID(type, strName, option, strOnResponseToAppGetUUID);
		}
		
		public void SendAppGetUUID(eGetUUIDType type, String strName, eGetUUIDOption option, String strCallBack)
		{
			if(m_request == null)return;
            MudDataMixedMapping mm = new MudDataMixedMapping();
            // Any other type value adds neither key, and only opt is sent.
            switch (type)
            {
                case eGetUUIDType.ACCOUNT:
					mm.AddKeyValuePair("account", strName);
					break;
                case eGetUUIDType.USER_NAME:
					mm.AddKeyValuePair("name", strName);
					break;
            }
			mm.AddKeyValuePair("opt", (int)option);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("get_uuid", mm, mma);
			OutputMsgOfSend("SendAppGetUUID", mm, strCallBack);
		}
		
		/// <summary>
		/// Flags can be combined. For example, games | message is 5 and sends attrs
		/// ["games","message"].
		/// </summary>
		public enum eQueryStatusType {
			none 	 = 0,
			games	 = 1<<0,
			channels = 1<<1,
			message  = 1<<2,
		}
		
		public void SendAppQueryStatus(String strUUID, eQueryStatusType qst)
		{
			SendAppQueryStatus(strUUID, qst, strOnResponseToAppQueryStatus);
		}
		
		public void SendAppQueryStatus(String strUUID, eQueryStatusType qst, String strCallBack)
		{
			if(m_request == null)return;
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("uuid", strUUID);
			
			// With none (0) the attrs key is left out entirely rather than sent empty.
			if((int)qst != 0)
			{
				MudDataMixedArray mma = new MudDataMixedArray();
				
				// Query game info if needed
				if((qst & eQueryStatusType.games) == eQueryStatusType.games)
					mma.AddValueString("games");
				
				// Query channel info if needed
				if((qst & eQueryStatusType.channels) == eQueryStatusType.channels)
					mma.AddValueString("channels");
				
				// Query message info if needed
				if((qst & eQueryStatusType.message) == eQueryStatusType.message)
					mma.AddValueString("message");
			
				mm.AddKeyValuePair("attrs", mma);
			}
			
			MudDataMixedArray mma2 = GetCallBackMixedArray(strCallBack);
			m_request.SendData("query_status", mm, mma2);
			OutputMsgOfSend("SendAppQueryStatus", mm, strCallBack);
		}
		
		protected virtual void InitAppResponse()
		{
			// The three capp_ names are server pushes with no request behind them; the rest are
			// the callback names the App Send methods pass.
			AddToResponse("capp_new_session", OnReceiveAppNewSession);
			AddToResponse("capp_force_quit", OnReceiveAppForceQuit);
			AddToResponse("capp_waiting_bdis", OnReceiveAppWaitingBDIS);

			AddToResponse(strOnResponseToAppPing, OnResponseToAppPing);
			AddToResponse(strOnResponseToAppGetTime, OnResponseToAppGetTime);
			AddToResponse(strOnResponseToAppChallenge, OnResponseToAppChallenge);
			AddToResponse(strOnResponseToAppOpt, OnResponseToAppOpt);
			AddToResponse(strOnResponseToAppLogin, OnResponseToAppLogin);
			AddToResponse(strOnResponseToAppLogout, OnResponseToAppLogout);
			AddToResponse(strOnResponseToAppGetUUID, OnResponseToAppGetUUID);
			AddToResponse(strOnResponseToAppQueryStatus, OnResponseToAppQueryStatus);
			
			// The before-login pair must be registered, or a Login over a fresh connection stalls
			// after the challenge reply.
			AddToResponse(strOnResponseToAppOptBeforeLogin, OnResponseToAppOptBeforeLogin);
			AddToResponse(strOnResponseToAppChallengeBeforeLogin, OnResponseToAppChallengeBeforeLogin);
		}

        protected virtual void OnResponseToAppPing(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			
			// Slot 1 echoes start_time in milliseconds since midnight. For example, a ping sent at
			// 36,000,000 ms (10:00:00) and answered at 10:00:00.120 gives dt = 120 ms, the round
			// trip.
			long times = result.GetValueAsInt(1)*TimeSpan.TicksPerMillisecond+DateTime.Today.Ticks;
			DateTime now = new DateTime(times);
            long dt = (System.DateTime.Now - now).Ticks / TimeSpan.TicksPerMillisecond;
            OutputMsg("Ping:Send Time " + now + ", " + dt + " ms");
        }

        protected virtual void OnResponseToAppGetTime(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();		
            if (CheckError(result))
                return;
			
			// Slots 1 and 2 are server values logged as received; slot 3 is the echoed start_time.
			int internalTime = result.GetValueAsInt(1);
			int internalUpTime = result.GetValueAsInt(2);
			long times = result.GetValueAsInt(3)*TimeSpan.TicksPerMillisecond+DateTime.Today.Ticks;
			DateTime now = new DateTime(times);
			OutputMsg("Server Time:"+ internalTime + ",up time:" + internalUpTime + ",Send Time " + now);
        }

        /// <summary>
        /// A push carrying a new session ID. Once stored, SRequest.HasSessionID becomes true, which
        /// switches Connect to reconnect-only and makes OnConnecting send a ping.
        /// </summary>
        void OnReceiveAppNewSession(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            OutputMsg("New session:" + result.GetValueAsString(0));
            SRequest.SetSessionID(result.GetValueAsString(0));
        }

        /// <summary>
        /// Every force-quit reason ends with the same reset: not logged in and SRequest cleared, so
        /// the next Connect starts a fresh handshake. This handler does not close the socket.
        /// </summary>
        protected virtual void OnReceiveAppForceQuit(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            switch ((eForceQuitType)result.GetValueAsInt(0))
            {
                case eForceQuitType.multipleLogin:
                    OutputMsg("user ip:" + result.GetValueAsString(1) + " just login,u r forced to quit");
                    break;
                case eForceQuitType.idleTimeOut:
                    OutputMsg("disconnect by idle " + result.GetValueAsString(1));
                    break;
                case eForceQuitType.sessoinExpire:
                    OutputMsg("session had expired");
                    break;
            }
			
			m_bHasLogin = false;
			SRequest.Reset();
        }

        protected virtual void OnReceiveAppWaitingBDIS(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            OutputMsg("Waiting for BDIS...");
        }

        /// <summary>
        /// A failed challenge closes the connection with a reset. Otherwise slot 1 holds the
        /// challenge string, which is answered through computeResponse.
        /// </summary>
        void OnResponseToAppChallenge(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
            {
				// true resets SRequest along with the socket, so a retry starts without a session.
				Disconnect(true);
                return;
            }

            String strChallenge = result.GetValueAsString(1);
			String strResponse = computeResponse(strChallenge);
			SendAppOpt(strResponse);
        }
		
        /// <summary>
        /// Stores the opt from slot 1 in SRequest. OnResponseToAppOptBeforeLogin calls this first,
        /// so a failed opt disconnects before any login is attempted.
        /// </summary>
        void OnResponseToAppOpt(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
            {
				Disconnect(true);
                return;
            }
			
			String strOpt = result.GetValueAsString(1);
			SRequest.SetOpt(strOpt);
        }
		
        /// <summary>
        /// Same as OnResponseToAppChallenge, except that the opt reply is routed to the
        /// before-login handler. On failure it also disconnects.
        /// </summary>
        void OnResponseToAppChallengeBeforeLogin(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
            {
				Disconnect(true);
                return;
            }

            String strChallenge = result.GetValueAsString(1);
			String strResponse = computeResponse(strChallenge);
			SendAppOpt(strResponse, strOnResponseToAppOptBeforeLogin);
        }
		
        void OnResponseToAppOptBeforeLogin(MudDataMixedArray result, MudDataMixedArray args)
        {
			// Reuses the plain handler, so the opt is stored or the connection dropped before the
			// check below decides whether to log in.
			OnResponseToAppOpt(result, args);
            // The login is sent only on code 0, using the credential set chosen by the mode flags
            // that Login stored.
            if (result.GetValueAsInt(0) == 0)
            {
				if(m_bInstantPlay)
					SendAppLogin(m_instantAccount, m_instantPassword, 0);
				else if(m_bFacebookPlay)
					SendAppLogin(m_facebookAccessToken, String.Empty, 2);
				else
					SendAppLogin(m_account, m_password, 0);
            }
        }
		
        /// <summary>
        /// NO_SNS_ACCOUNT is checked before CheckError. In that case the connection stays open and
        /// only the login procedure ends, so the caller can create the Facebook account and then
        /// call Login, which then sends directly over the live session. Other failures disconnect
        /// with a reset. Success marks the login and stamps LoginTotalTime.
        /// </summary>
        protected virtual void OnResponseToAppLogin(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
			
			ResponseCode ret = (ResponseCode)result.GetValueAsInt(0);
				switch (ret)
				{
				case ResponseCode.NO_SNS_ACCOUNT :
					String SnsName = String.Empty;
					if (m_bFacebookPlay) {
						SnsName = "Facebook";
					}
					OutputMsg( "No " + SnsName + " account. Please do SendAccount" + SnsName +"Create before login.");
					m_bAtLoginProcedure = false;
					return;
				default:
					break;
				}

            // Any code that reaches this point is not NO_SNS_ACCOUNT.
            if (CheckError(result))
            {
				Disconnect(true);
				m_bHasLogin = false;
                return;
            }
			
			// All three updates are needed: m_bHasLogin and m_bAtLoginProcedure together stop
			// Login from starting another attempt while one is active.
			m_bHasLogin = true;
			m_bAtLoginProcedure = false;
			m_loginTotalTime = System.DateTime.Now;
        }

        /// <summary>
        /// A successful logout reply closes the socket and drops the connection object. Update then
        /// stops driving the network, and only a new Connect brings it back through Initialize.
        /// </summary>
        protected virtual void OnResponseToAppLogout(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;

            OutputMsg("Quit already");
			Disconnect();
			m_networkConnection = null;
        }

        /// <summary>
        /// Only OK and NO_DATA are reported; any other code produces no output.
        /// </summary>
        protected virtual void OnResponseToAppGetUUID(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            switch ((ResponseCode)result.GetValueAsInt(0))
            {
                case ResponseCode.OK:
                    String uuid =  result.GetValueAsString(1);
                    OutputMsg("UUID exists:"+ uuid);
                    break;
                case ResponseCode.NO_DATA:
                    OutputMsg("UUID does not exist");
                    break;
            }
        }

        /// <summary>
        /// NOT_ONLINE and OK both carry their details as a mapping in slot 2, which may be missing.
        /// Other codes are ignored.
        /// </summary>
        protected virtual void OnResponseToAppQueryStatus(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (result.GetValueAsInt(0) == (int)ResponseCode.NO_SUCH_UUID)
            {
                OutputMsg("No such uuid");
            }
            else if (result.GetValueAsInt(0) == (int)ResponseCode.NOT_ONLINE)
            {
				String printString = "Not online,";
                // A null mapping still logs the prefix on its own.
                MudDataMixedMapping detailData = result.GetValueAsMixedMapping(2);
				
				if(detailData != null)
					printString += detailData.ToString();
				
                OutputMsg(printString);
            }
            else if (result.GetValueAsInt(0) == (int)ResponseCode.OK)
            {
				String printString = string.Empty;
                MudDataMixedMapping detailData = result.GetValueAsMixedMapping(2);
				
				if(detailData != null)
					printString += detailData.ToString();
				
                OutputMsg(printString);
            }
        }
		
		#endregion
		
		#region ChannelFunctions

        public void SendChannelJoin(String strChannelID)
        {
			SendChannelJoin(strChannelID, strOnResponseToChannelJoin);
        }
		
        public void SendChannelJoin(String strChannelID, String strCallBack)
        {
			if(m_request == null)return;
			// Join a channel
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("chid", strChannelID);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("join_channel", mm, mma);
			OutputMsgOfSend("Send Channel Join", mm, strCallBack);
        }
		
        public void SendChannelLeave(String strChannelID)
        {
			SendChannelLeave(strChannelID, strOnResponseToChannelLeave);
        }
		
		public void SendChannelLeave(String strChannelID, String strCallBack)
		{
			if(m_request == null)return;
			// Leave a channel
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("chid", strChannelID);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			// Unlike join, leave passes an extra false argument to SendData.
			m_request.SendData("leave_channel", mm, mma, false);
			OutputMsgOfSend("Send Channel Leave", mm, strCallBack);
		}
		
        public void SendChannelBroadcast(String strChannelID, String strMessage)
        {
			SendChannelBroadcast(strChannelID, strMessage, strOnResponseToChannelBroadcast);
        }
		
        public void SendChannelBroadcast(String strChannelID, String strMessage, String strCallBack)
        {
			if(m_request == null)return;
			// Broadcast a message
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("chid", strChannelID);
            mm.AddKeyValuePair("msg", strMessage);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("broadcast_channel", mm, mma);
			OutputMsgOfSend("Send Channel Broadcast", mm, strCallBack);
        }
		
        public void SendChannelPrivateMessage(String[] aUUID, String strMessage)
        {
			SendChannelPrivateMessage(aUUID, strMessage, strOnResponseToChannelPrivateMessage);
        }
		
        /// <summary>
        /// A null or empty target list sends nothing. The targets are sent as a string array under
        /// target, and the message is added as a separate key followed by a string value rather
        /// than as one pair.
        /// </summary>
        public void SendChannelPrivateMessage(String[] aUUID, String strMessage, String strCallBack)
        {
            if (aUUID == null)
                return;
			if(m_request == null)return;
            if (aUUID.Length == 0)
                return;
			// Private message
			MudDataMixedMapping mm = new MudDataMixedMapping();
			MudDataMixedArray mma0 = new MudDataMixedArray();
            for (int i = 0; i < aUUID.Length; i++)
            {
                mma0.AddValueString(aUUID[i]);
            }
			mm.AddKeyValuePair("target", mma0);
			mm.AddKeyString("msg");
			mm.AddValueString(strMessage);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			
			m_request.SendData("send_message", mm, mma);
			OutputMsgOfSend("Send Channel Private Message", mm, strCallBack);
        }
		
        public void SendChannelPollSNO(String strChannelID, int sno, int iCount)
        {
			SendChannelPollSNO(strChannelID, sno, iCount, strOnResponseToChannelPoll);
        }
		
        public void SendChannelPollSNO(String strChannelID, int sno, int iCount, String strCallBack)
        {
			if(m_request == null)return;
			// Query Hot event by SNO
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("chid", strChannelID);
			mm.AddKeyValuePair("sno", sno);
			// count is sent only when positive; 0 or less leaves the key out.
			if(iCount > 0)
				mm.AddKeyValuePair("count", iCount);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("poll_channel", mm, mma);
			OutputMsgOfSend("Send Channel Poll SNO", mm, strCallBack);
        }
		
        public void SendChannelPollLast(String strChannelID, int last, String strUUID)
        {
			SendChannelPollLast(strChannelID, last, strUUID, strOnResponseToChannelPoll);
        }
		
        public void SendChannelPollLast(String strChannelID, int last, String strUUID, String strCallBack)
        {
			if(m_request == null)return;
			// Query Hot event by last
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("chid", strChannelID);
			mm.AddKeyValuePair("last", last);
			// who is added only for a non-empty UUID. strUUID must not be null, because its Length
			// is read.
			if(strUUID.Length > 0)
				mm.AddKeyValuePair("who", strUUID);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("poll_channel", mm, mma);
			OutputMsgOfSend("Send Channel Poll Last", mm, strCallBack);
        }
		
        public void SendChannelListGet()
        {
			SendChannelListGet(strOnResponseToChannelListGet);
        }
		
		public void SendChannelListGet(String strCallBack)
		{
			if(m_request == null)return;
			// Request channel list
			MudDataMixedMapping mm = new MudDataMixedMapping();
			// Placeholders such as no_arg and noop give the mapping one entry when a command takes
			// no arguments.
			mm.AddKeyValuePair("no_arg", 0);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("list_channels", mm, mma);
			OutputMsgOfSend("Send Channel List Get", mm, strCallBack);
		}
		
        public void SendChannelPlayerListGet(String strChannelID)
        {
			SendChannelPlayerListGet(strChannelID, strOnResponseToChannelPlayerListGet);
        }
		
		public void SendChannelPlayerListGet(String strChannelID, String strCallBack)
		{
			if(m_request == null)return;
			// Request channel player list
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("chid", strChannelID);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("list_channel_players", mm, mma);
			OutputMsgOfSend("Send Channel Player List Get", mm, strCallBack);
		}
		
		protected virtual void InitChannelResponse()
		{
			// capp_recv_channel and capp_join_channel are pushes. The other names match the
			// Channel Send methods, and both poll forms share one handler.
			AddToResponse("capp_recv_channel", OnReceiveChannel);
			AddToResponse("capp_join_channel", OnReceiveChannelJoin);
			AddToResponse(strOnResponseToChannelJoin, OnResponseToChannelJoin);
			AddToResponse(strOnResponseToChannelLeave, OnResponseToChannelLeave);
			AddToResponse(strOnResponseToChannelPrivateMessage, OnResponseToChannelPrivateMessage);
			AddToResponse(strOnResponseToChannelPoll, OnResponseToChannelPoll);
			AddToResponse(strOnResponseToChannelListGet, OnResponseToChannelListGet);
			AddToResponse(strOnResponseToChannelBroadcast, OnResponseToChannelBroadcast);
			AddToResponse(strOnResponseToChannelPlayerListGet, OnResponseToChannelPlayerListGet);
		}

		/// <summary>
		/// The push is an array of message rows. Slots 1, 2, 3 and 6 of each row are formatted into
		/// one line, and rows that are not arrays are skipped.
		/// </summary>
		protected virtual void OnReceiveChannel(MudDataMixedArray result, MudDataMixedArray args)
		{
			OutputCurrentTime();
			MudDataMixedArray mma = result;
			if (mma==null)
				return;
			{
				int iCount = mma.GetCount();
				for (int i = 0; i < iCount; i++)
				{
					MudDataMixedArray mma1 = mma.GetValueAsMixedArray(i);
					if (mma1 == null)
						continue;
					String strMsg = String.Format("[{0}] {1}({2}) : {3}\n",
						mma1.GetValueAsString(1),
						mma1.GetValueAsString(2),
						mma1.GetValueAsString(3),
						mma1.GetValueAsString(6));
					OutputMsg(strMsg);
				}
			}
		}

        protected virtual void OnReceiveChannelJoin(MudDataMixedArray result, MudDataMixedArray args)
        {
			OutputCurrentTime();
            // Slot 0 is the channel ID, slot 1 the status code, slot 2 the player. For example,
            // ("c1",1,"u") logs " u join Channel c1".
            String cid = result.GetValueAsString(0);
            int iJoin = result.GetValueAsInt(1);
            ChannelStatus join = (ChannelStatus)iJoin;
            String who = result.GetValueAsString(2);
			String text = String.Format(" {0} {1} Channel {2}", who, join.ToString() , cid);
			OutputMsg(text);
        }
		
        protected virtual void OnResponseToChannelJoin(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            // Channel replies only log success or failure; subclasses override them to act on the
            // result.
            if (CheckError(result))
                return;
			// Nothing to do
        }
		
        protected virtual void OnResponseToChannelLeave(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			// Nothing to do
        }
		
        protected virtual void OnResponseToChannelPrivateMessage(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			// Nothing to do
        }
		
        protected virtual void OnResponseToChannelBroadcast(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			// Nothing to do
        }
		
        protected virtual void OnResponseToChannelPoll(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			// Nothing to do
        }

        /// <summary>
        /// There is no error check here: every slot of the reply, starting at 0, is printed as one
        /// numbered line.
        /// </summary>
        protected virtual void OnResponseToChannelListGet(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            int iCount = result.GetCount();
			String strText = "list channels\n";
            for (int i = 0; i < iCount; i++)
            {
                strText += String.Format("[{0}] {1}\n", i, result.GetValueAsString(i));
            }
			OutputMsg(strText);
        }
		
        protected virtual void OnResponseToChannelPlayerListGet(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			// Slot 1 holds the player array; its count and text are logged.
			MudDataMixedArray mma = result.GetValueAsMixedArray(1);
			String strText = "list channel players "+ mma.GetCount() +"\n";
			strText += mma.ToString();
			OutputMsg(strText);
		}
		
		#endregion
		
		#region FriendFunctions
		
		public void SendFriendGetList()
		{
			SendFriendGetList(strOnResponseToFriendListGet);
		}
		
		public void SendFriendGetList(String strCallBack)
		{
			if(m_request == null)return;
			MudDataMixedMapping mm = new MudDataMixedMapping();
			mm.AddKeyValuePair("noop", 0);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("list_friends", mm, mma);
			OutputMsgOfSend("Send Friend Get List", mm, strCallBack);
		}
		
		public void SendFriendAdd(String strUUID, String strTags)
		{
			SendFriendAdd(strUUID, strTags, strOnResponseToFriendAdd);
		}
		
		public void SendFriendAdd(String strUUID, String strTags, String strCallBack)
		{
			if(m_request == null)return;
			MudDataMixedMapping mm = new MudDataMixedMapping();
			mm.AddKeyValuePair("uuid", strUUID);
            mm.AddKeyValuePair("tags", strTags);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("add_friend", mm, mma);
			OutputMsgOfSend("Send Friend Add", mm, strCallBack);
		}
		
		public void SendFriendDel(String strUUID)
		{
			SendFriendDel(strUUID, strOnResponseToFriendDel);
		}
		
		public void SendFriendDel(String strUUID, String strCallBack)
		{
			if(m_request == null)return;
			MudDataMixedMapping mm = new MudDataMixedMapping();
			mm.AddKeyValuePair("uuid", strUUID);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("del_friend", mm, mma);
			OutputMsgOfSend("Send Friend Del", mm, strCallBack);
		}

		protected virtual void InitFriendResponse()
		{
			AddToResponse(strOnResponseToFriendListGet, OnResponseToFriendListGet);
			AddToResponse(strOnResponseToFriendAdd, OnResponseToFriendAdd);
			AddToResponse(strOnResponseToFriendDel, OnResponseToFriendDel);
		}

        /// <summary>
        /// An empty reply is reported before the error check, since CheckError reads slot 0. On
        /// success, slot 1 is the friend count and slot 2 the list.
        /// </summary>
        protected virtual void OnResponseToFriendListGet(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
			int iCount = result.GetCount();
			if(iCount <= 0)
			{
				OutputMsg("no friend list");
				return;
			}
            if (CheckError(result))
                return;

            //parse response
			int friendCount = result.GetValueAsInt(1);
			
			MudDataMixedArray mma = result.GetValueAsMixedArray(2);
			iCount = mma.GetCount();
			
			String text = " list Friends "+ friendCount +"\n";
			text += mma.ToString();
			OutputMsg(text);
        }
		
        protected virtual void OnResponseToFriendAdd(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			// Nothing to do
        }

        protected virtual void OnResponseToFriendDel(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			// Nothing to do
        }
		
		#endregion
		
		#region GameFunctions
		
        public void SendGameListGet(int iFilter, int iSortBy, int iMax)
        {
			SendGameListGet(iFilter, iSortBy, iMax, strOnResponseToGameListGet);
        }
		
		public void SendGameListGet(int iFilter, int iSortBy, int iMax, String strCallBack)
		{
			if(m_request == null)return;
			// Get list of games
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("filter", iFilter);
			mm.AddKeyValuePair("sort", iSortBy);
			mm.AddKeyValuePair("max", iMax);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("list_games", mm, mma);
			OutputMsgOfSend("SendGameListGet", mm, strCallBack);
		}
		
		/// <summary>
		/// Sent as join_opt. The values are 0, 1, 2 and 4, so no option is numbered 3.
		/// </summary>
		public enum eGameCreateOption {
			FREE_JOIN = 0,
			INVITE_JOIN_ONLY = 1,
			FRIEND_JOIN_ONLY = 2,
			FRIEND_OR_INVITE = 4,
		};

        public void SendGameCreate(String strGameID, int iMaxPlayer, eGameCreateOption JoinOpt)
        {
			SendGameCreate(strGameID, iMaxPlayer, JoinOpt, strOnResponseToGameCreate);
        }
		
		public void SendGameCreate(String strGameID, int iMaxPlayer, eGameCreateOption JoinOpt, String strCallBack)
		{
			if(m_request == null)return;
			// Create game
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("name", strGameID);
            mm.AddKeyValuePair("max_player", iMaxPlayer);
			mm.AddKeyValuePair("join_opt", (int)JoinOpt);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("create_game", mm, mma);
			OutputMsgOfSend("SendGameCreate", mm, strCallBack);
		}

        public void SendGameJoin(String strGameID)
        {
			SendGameJoin(strGameID, strOnResponseToGameJoin);
        }

        public void SendGameJoin(String strGameID, String strCallBack)
        {
			if(m_request == null)return;
			// Join game
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("id", strGameID);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("join_game", mm, mma);
			OutputMsgOfSend("SendGameJoin", mm, strCallBack);
        }

        public void SendGameInvite(String strUUID, String strGameID)
        {
			SendGameInvite(strUUID, strGameID, strOnResponseToGameInvite);
        }
		
        public void SendGameInvite(String strUUID, String strGameID, String strCallBack)
        {
			if(m_request == null)return;
			// Invite joining game
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("user_id", strUUID);
			mm.AddKeyValuePair("game_id", strGameID);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("invite_join_game", mm, mma);
			OutputMsgOfSend("SendGameInvite", mm, strCallBack);
        }

        public void SendGameLeave(String strGameID)
        {
			SendGameLeave(strGameID, strOnResponseToGameLeave);
        }
		
        public void SendGameLeave(String strGameID, String strCallBack)
        {
			if(m_request == null)return;
			// Leave game
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("id", strGameID);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("leave_game", mm, mma);
			OutputMsgOfSend("SendGameLeave", mm, strCallBack);
        }
		
        public void SendGamePropertySet(String strGameID, String[] strProperty, object[] val)
        {
			SendGamePropertySet(strGameID, strProperty, val, strOnResponseToGamePropertySet);
        }

        /// <summary>
        /// Each property name is paired with the value at the same index, so val must be at least
        /// as long as strProperty. The game id goes in first under id.
        /// </summary>
        public void SendGamePropertySet(String strGameID, String[] strProperty, object[] val, String strCallBack)
        {
            if (strProperty == null)
                return;
            if (val == null)
                return;
			if(m_request == null)return;
			
			// Set game property
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("id", strGameID);
            for (int i = 0; i < strProperty.Length; i++)
            {
                mm.AddKeyValuePair(strProperty[i], val[i]);
            }
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("set_game_property", mm, mma);
			OutputMsgOfSend("SendGamePropertySet", mm, strCallBack);
        }

        public void SendGamePropertyQuery(String strGameID, String[] strProperties)
        {
			SendGamePropertyQuery(strGameID, strProperties, strOnResponseToGamePropertyQuery);
        }

        /// <summary>
        /// Property names are sent as a string array under props.
        /// </summary>
        public void SendGamePropertyQuery(String strGameID, String[] strProperties, String strCallBack)
        {
            if (strProperties == null)
                return;
			if(m_request == null)return;
			//Query Game Property
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("id", strGameID);
            MudDataMixedArray mma = new MudDataMixedArray();
            for (int i = 0; i < strProperties.Length; i++)
            {
                mma.AddValueString(strProperties[i]);
            }
            mm.AddKeyValuePair("props", mma);
			
			MudDataMixedArray mma1 = GetCallBackMixedArray(strCallBack);
			m_request.SendData("query_game_property", mm, mma1);
			OutputMsgOfSend("SendGamePropertyQuery", mm, strCallBack);
        }

        public void SendGameForceLeave(String strGameID, String strUUID)
        {
			SendGameForceLeave(strGameID, strUUID, strOnResponseToGameForceLeave);
        }
		
        public void SendGameForceLeave(String strGameID, String strUUID, String strCallBack)
        {
			if(m_request == null)return;
			//Force Leave Game
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("id", strGameID);
            mm.AddKeyValuePair("target", strUUID);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("force_leave_game", mm, mma);
			OutputMsgOfSend("SendGameForceLeave", mm, strCallBack);
        }

        public void SendGameSearchPlayers(String strRule, int min, int max, String[] displayData, int amount)
        {
			SendGameSearchPlayers(strRule, min, max, displayData, amount, strOnResponseToGameSearchPlayers);
        }
		
        /// <summary>
        /// displayData must not be null. Its strings are sent as an array under display_data,
        /// alongside rule, min, max and amount.
        /// </summary>
        public void SendGameSearchPlayers(String strRule, int min, int max, String[] displayData, int amount, String strCallBack)
        {
			if(m_request == null)return;
			//Conditional Search Players
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("rule", strRule);
            mm.AddKeyValuePair("min", min);
            mm.AddKeyValuePair("max", max);
			
			MudDataMixedArray mma = new MudDataMixedArray();
            for (int i = 0; i < displayData.Length; i++)
            {
                mma.AddValueString(displayData[i]);
            }
            mm.AddKeyValuePair("display_data", mma);
			
			mm.AddKeyValuePair("amount", amount);
			
			MudDataMixedArray mma1 = GetCallBackMixedArray(strCallBack);
			m_request.SendData("conditional_search_players", mm, mma1);
			OutputMsgOfSend("SendGameSearchPlayers", mm, strCallBack);
        }

		/// <summary>
		/// Every game callback name gets its own handler; there are no pushes in this group.
		/// </summary>
		protected virtual void InitGameResponse()
		{
			AddToResponse(strOnResponseToGameListGet, OnResponseToGameListGet);
			AddToResponse(strOnResponseToGameCreate, OnResponseToGameCreate);
			AddToResponse(strOnResponseToGameJoin, OnResponseToGameJoin);
			AddToResponse(strOnResponseToGameInvite, OnResponseToGameInvite);
			AddToResponse(strOnResponseToGameLeave, OnResponseToGameLeave);
			AddToResponse(strOnResponseToGameForceLeave, OnResponseToGameForceLeave);
			AddToResponse(strOnResponseToGamePropertySet, OnResponseToGamePropertySet);
			AddToResponse(strOnResponseToGamePropertyQuery, OnResponseToGamePropertyQuery);
			AddToResponse(strOnResponseToGameSearchPlayers, OnResponseToGameSearchPlayers);
		}

        /// <summary>
        /// There is no error check; the whole reply is logged as text.
        /// </summary>
        protected virtual void OnResponseToGameListGet(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
		
			MudDataMixedArray mma = result;
			int iCount = mma.GetCount();
			String strText = "game list\n";
			strText += mma.ToString();
			OutputMsg(strText);
		}
		
        protected virtual void OnResponseToGameCreate(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();		
            if (CheckError(result))
                return;
			
			// On success, slot 1 holds the ID of the game just created.
			String gameGameID = result.GetValueAsString(1);
			OutputMsg(gameGameID+" Created");
        }

        protected virtual void OnResponseToGameJoin(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();		
            if (CheckError(result))
                return;
        }

        protected virtual void OnResponseToGameInvite(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();		
            if (CheckError(result))
                return;
			
			// Nothing to do
        }

        protected virtual void OnResponseToGameLeave(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();		
            if (CheckError(result))
                return;
			
			// Nothing to do
        }

        protected virtual void OnResponseToGameForceLeave(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();		
            if (CheckError(result))
                return;
			
			// Nothing to do
        }

        protected virtual void OnResponseToGamePropertySet(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();		
            if (CheckError(result))
                return;
			
			// Nothing to do
        }

        /// <summary>
        /// Slot 1 is a row count and slot 2 the property mapping.
        /// </summary>
        protected virtual void OnResponseToGamePropertyQuery(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();		
            if (CheckError(result))
                return;
			
			// Property
			int iRow = result.GetValueAsInt(1);
            MudDataMixedMapping key_value = result.GetValueAsMixedMapping(2);
			
			String Text = iRow.ToString() + ":" + key_value.ToString();
			OutputMsg(Text);
        }

        protected virtual void OnResponseToGameSearchPlayers(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();		
            if (CheckError(result))
                return;
			
			MudDataMixedArray MMA = result.GetValueAsMixedArray(1);
			OutputMsg(MMA.ToString());
        }
		
		#endregion
		
		#region RankingFunctions

        /// <summary>
        /// totalPageNum (-1) asks for a page count, which comes back as an int in slot 3. Every
        /// other type returns rows as an array in slot 3.
        /// </summary>
        public enum eRanhingType
        {
            totalPageNum = -1,
            findMe = 1,
            pageOf = 2,
            friends = 3
        };
		
        public void SendRankingGetList(int listNum, eRanhingType type, int flag)
        {
			SendRankingGetList(listNum, type, flag, strOnResponseToRankingGetList);
        }
		
        public void SendRankingGetList(int listNum, eRanhingType type, int flag, String strCallBack)
        {
			if(m_request == null)return;
			// Get Ranking list
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("list_num", listNum);
            mm.AddKeyValuePair("type", (int)type);
			mm.AddKeyValuePair("flag", flag);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("get_ranking", mm, mma);
			OutputMsgOfSend("SendRankingGetList", mm, strCallBack);
        }

		protected virtual void InitRankingResponse()
		{
			AddToResponse(strOnResponseToRankingGetList, OnResponseToRankingGetList);
		}
		
        protected virtual void OnResponseToRankingGetList(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			
			String Text = "ranking list\n";
            int listNum = result.GetValueAsInt(1);
            int type = result.GetValueAsInt(2);
			Text += "list_num:"+listNum+";type:"+type+"\n";

            // The type echoed in slot 2, not the one requested, decides how slot 3 is read.
            if (type == (int)eRanhingType.totalPageNum)
            {
                int iPage = result.GetValueAsInt(3);
                Text += "page:"+iPage;

            }
            else
            {
                MudDataMixedArray MMA = result.GetValueAsMixedArray(3);
				Text += "rank name uuid main_value vice_value_1 vice_value_2 update_time\n";
				Text += MMA.ToString();
            }
			OutputMsg(Text);
        }
		
		#endregion
		
		#region AccountFunctions

        /// <summary>
        /// Creates a regular account. The four-argument form sends no profile columns, because null
        /// arrays make AccountProfileToMixMapping return at once.
        /// </summary>
        public void SendAccountCreate(String strAccount, String strPassword, String strName, String strEmail)
        {
			SendAccountCreate(strAccount, strPassword, strName, strEmail, null, null, strOnResponseToAccountCreate);
        }
		
        public void SendAccountCreate(String strAccount, String strPassword, String strName, String strEmail, String[] strKeyArray, object[] valArray)
        {
			SendAccountCreate(strAccount, strPassword, strName, strEmail, strKeyArray, valArray, strOnResponseToAccountCreate);
        }

        public void SendAccountCreate(String strAccount, String strPassword, String strName, String strEmail, String[] strKeyArray, object[] valArray, String strCallBack)
        {
			if(m_request == null)return;
			// Create account
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("acc", strAccount);
            mm.AddKeyValuePair("pwd", strPassword);
            mm.AddKeyValuePair("name", strName);
            mm.AddKeyValuePair("email", strEmail);
			
			// Profile columns are sent in the same mapping as the account fields, filtered by the
			// column rules.
			AccountProfileToMixMapping(strKeyArray, valArray, mm);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("create_player_account", mm, mma);
			// Logs an empty mapping so the password is not written to the output.
			OutputMsgOfSend("SendAccountCreate", new MudDataMixedMapping(), strCallBack);
        }
		
        public void SendAccountInstantCreate(String strName)
        {
			SendAccountInstantCreate(strName, strOnResponseToAccountInstantCreate);
        }

        /// <summary>
        /// Instant accounts send type 1 and a display name only. The reply supplies the
        /// credentials, which OnResponseToAccountInstantCreate stores before logging in with them.
        /// </summary>
        public void SendAccountInstantCreate(String strName, String strCallBack)
        {
			if(m_request == null)return;
			// Create instant account
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("type", 1);
            mm.AddKeyValuePair("name", strName);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("create_player_account", mm, mma);
			OutputMsgOfSend("SendAccountInstantCreate", mm, strCallBack);
        }
		
		public void SendAccountFacebookCreate(String strAccessToken, String strName)
		{
			SendAccountFacebookCreate(strAccessToken, strName, strOnResponseToAccountFacebookCreate);
		}
		
		/// <summary>
		/// An empty token sends nothing, and a null one throws on Length. Type 2 marks a Facebook
		/// account, and the token goes under acc.
		/// </summary>
		public void SendAccountFacebookCreate(String strAccessToken, String strName, String strCallBack)
		{
			if(strAccessToken.Length == 0)
				return;
			if(m_request == null)return;
			// Create account
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("acc", strAccessToken);
            mm.AddKeyValuePair("type", 2);
            mm.AddKeyValuePair("name", strName);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("create_player_account", mm, mma, false);
			OutputMsgOfSend("SendAccountFacebookCreate", new MudDataMixedMapping(), strCallBack);
		}

        public void SendAccountRegist(String strAccount, String strPassword, String strEmail)
        {
			// Overloads without a callback use strOnResponseToAccountRegister, and the short forms
			// pass null profile arrays.
			SendAccountRegist(strAccount, strPassword, strEmail, null,null, strOnResponseToAccountRegister);
        }

        public void SendAccountRegist(String strAccount, String strPassword, String strEmail, String strCallBack)
        {
			SendAccountRegist(strAccount, strPassword, strEmail, null,null, strCallBack);
        }
		
        public void SendAccountRegist(String strAccount, String strPassword, String strEmail, String[] strKeyArray, object[] valArray)
        {
			SendAccountRegist(strAccount, strPassword, strEmail, strKeyArray, valArray, strOnResponseToAccountRegister);
        }
		
        /// <summary>
        /// Upgrades the stored instant account. old_acc and old_pwd come from the instant
        /// credentials with old_type 1, and the new regular credentials are sent with type 0. With
        /// no stored instant account, the old fields are empty strings.
        /// </summary>
        public void SendAccountRegist(String strAccount, String strPassword, String strEmail, String[] strKeyArray, object[] valArray, String strCallBack)
        {
			if(m_request == null)return;
			// regist instant account
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("acc", strAccount);
            mm.AddKeyValuePair("pwd", strPassword);
            mm.AddKeyValuePair("old_acc", m_instantAccount);
            mm.AddKeyValuePair("old_pwd", m_instantPassword);
            mm.AddKeyValuePair("email", strEmail);
            mm.AddKeyValuePair("type", 0);
            mm.AddKeyValuePair("old_type", 1);
			
			AccountProfileToMixMapping(strKeyArray, valArray, mm);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("regist_account", mm, mma);
			OutputMsgOfSend("SendAccountRegist", new MudDataMixedMapping(), strCallBack);
        }

        public void SendAccountFacebookRegist(String strAccessToken)
        {
			SendAccountFacebookRegist(strAccessToken, null,null, strOnResponseToAccountFacebookRegister);
        }

        public void SendAccountFacebookRegist(String strAccessToken, String strCallBack)
        {
			SendAccountFacebookRegist(strAccessToken, null,null, strCallBack);
        }
		
        public void SendAccountFacebookRegist(String strAccessToken, String[] strKeyArray, object[] valArray)
        {
			SendAccountFacebookRegist(strAccessToken, strKeyArray, valArray, strOnResponseToAccountFacebookRegister);
        }
		
        /// <summary>
        /// Links a Facebook token to the current account: the instant credentials with old_type 1
        /// in instant mode, otherwise the regular ones with old_type 0.
        /// </summary>
        public void SendAccountFacebookRegist(String strAccessToken, String[] strKeyArray, object[] valArray, String strCallBack)
        {
			if(m_request == null)return;
			// regist instant account
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("acc", strAccessToken);
			if(m_bInstantPlay) {
	            mm.AddKeyValuePair("old_acc", m_instantAccount);
	            mm.AddKeyValuePair("old_pwd", m_instantPassword);
	            mm.AddKeyValuePair("old_type", 1);
			}
			else {
	            mm.AddKeyValuePair("old_acc", m_account);
	            mm.AddKeyValuePair("old_pwd", m_password);
	            mm.AddKeyValuePair("old_type", 0);
			}

            mm.AddKeyValuePair("type", 2);
			
			AccountProfileToMixMapping(strKeyArray, valArray, mm);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("regist_account", mm, mma, false);
			OutputMsgOfSend("SendAccountFacebookRegist", new MudDataMixedMapping(), strCallBack);
        }

		/// <summary>
		/// Internal result of the column check; unknow makes AccountProfileToMixMapping stop.
		/// </summary>
		enum eProfileType
		{
			unknow = -1,
			memo = 0,
			buffer = 1,
			num = 2
		};
		
        public void SendAccountProfileSet(String[] strKeyArray, object[] valArray)
        {
			SendAccountProfileSet(strKeyArray, valArray, strOnResponseToAccountProfileSet);
        }
		
		/// <summary>
		/// Copies pairs into mm only while keys follow the column rules: memo1..memo5 with a
		/// string, buf1..buf10 with a byte array of at most 16384 bytes, and num1..num10 with an
		/// int. The first key that fails stops the loop; pairs already added stay, and the rest are
		/// dropped. For example, {"num3":7, "buf12":bytes, "memo1":"x"} adds only num3.
		/// </summary>
		protected void AccountProfileToMixMapping(String[] strKeyArray, object[] valArray, MudDataMixedMapping mm)
		{
            if (strKeyArray == null)
                return;
            if (valArray == null)
                return;
			if(mm == null)
				return;
			
			for (int i=0; i < strKeyArray.Length; i++)
            {
				var retType = eProfileType.unknow;
                //check name rule
                if (strKeyArray[i].Contains("memo") && valArray[i].GetType() == typeof(String))
                {
                    // Everything after the first four characters must parse as an integer, or
                    // Convert.ToInt32 throws; "memo3" gives 3. The test uses Contains, so the key
                    // must also begin with memo for this slice to hold the number.
                    String column_num_str = strKeyArray[i].Substring(4);
                    int column_num = Convert.ToInt32(column_num_str);
                    if (column_num < 1 || column_num > 5)
                    {
                        OutputMsg("Column Name not exists");
                        return;
                    }
                    retType = eProfileType.memo;
                }
                else if (strKeyArray[i].Contains("buf") && valArray[i].GetType() == typeof(byte[]))
                {
                    // Same pattern with a three-letter prefix: "buf10" gives 10, and 11 or more is
                    // refused. The size limit applies to the array's Length, so 16384 bytes pass
                    // and 16385 fail.
                    String column_num_str = strKeyArray[i].Substring(3);
                    int column_num = Convert.ToInt32(column_num_str);
                    if (column_num < 1 || column_num > 10)
                    {
                        OutputMsg("Column Name not exists");
                        return;
                    }
                    byte[] buffewr = valArray[i] as byte[];
                    if (buffewr != null && buffewr.Length > 16384)
                    {
                        OutputMsg("buffer " + strKeyArray[i] + " is too big:" + buffewr.Length + ", max size is " + 16384);
                        return;
                    }
                    retType = eProfileType.buffer;
                }
                else if (strKeyArray[i].Contains("num") && valArray[i].GetType() == typeof(int))
                {
                    String column_num_str = strKeyArray[i].Substring(3);
                    int column_num = Convert.ToInt32(column_num_str);
                    if (column_num < 1 || column_num > 10)
                    {
                        OutputMsg("Column Name not exists");
                        return;
                    }
                    retType = eProfileType.num;
                }

				// A value of the wrong type, for example "num1" paired with a long or a string,
				// also ends up here and ends the loop without a message.
				if(retType == eProfileType.unknow)
				{
					return;
				}
								
				mm.AddKeyValuePair(strKeyArray[i], valArray[i]);
			}
		}

        /// <summary>
        /// A length mismatch is only logged. The mapping step still indexes valArray by key
        /// position, so valArray must be at least as long as the key array. Rule violations do not
        /// stop the send: whatever pairs passed, even none, are sent.
        /// </summary>
        public void SendAccountProfileSet(String[] strKeyArray, object[] valArray, String strCallBack)
        {
            if (strKeyArray == null)
                return;
            if (valArray == null)
                return;
			if(m_request == null)return;
			
            if (strKeyArray.Length != valArray.Length)
            {
                OutputMsg("Column name and value size don't match");
            }
			// Set Profile
			MudDataMixedMapping mm = new MudDataMixedMapping();

			AccountProfileToMixMapping(strKeyArray, valArray, mm);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("set_profile", mm, mma);
			OutputMsgOfSend("SendAccountProfileSet", mm, strCallBack);
        }
		
        public void SendAccountProfileTempSet(String[] strKeyArray, object[] valArray)
        {
			SendAccountProfileTempSet(strKeyArray, valArray, strOnResponseToAccountProfileSet);
        }
		
        /// <summary>
        /// Temporary values skip the column rules: any non-empty key of up to 64 characters is
        /// sent, and is_tmp 1 marks the set as temporary. Over-long keys are logged and skipped;
        /// empty ones are skipped without a message.
        /// </summary>
        public void SendAccountProfileTempSet(String[] strKeyArray, object[] valArray, String strCallBack)
        {
            if (strKeyArray == null)
                return;
            if (valArray == null)
                return;
			if(m_request == null)return;
			
            if (strKeyArray.Length != valArray.Length)
            {
                OutputMsg("Column name and value size don't match");
            }
			
			// Set Temp Profile
			MudDataMixedMapping mm = new MudDataMixedMapping();
			for (int i = 0; i < strKeyArray.Length; i++)
            {
				//check name rule
				if (strKeyArray[i].Length > 64)
				{
					OutputMsg("Tmp name too long");
					continue;
				}
				
				if(strKeyArray[i].Length > 0)
                	mm.AddKeyValuePair(strKeyArray[i], valArray[i]);
            }
			
			mm.AddKeyValuePair("is_tmp", 1);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("set_profile", mm, mma);
			OutputMsgOfSend("SendAccountProfileTmpSet", mm, strCallBack);
        }

        public void SendAccountProfileQuery(String[] strKeyArray)
        {
			SendAccountProfileQuery(strKeyArray, strOnResponseToAccountProfileQuery);
        }

        /// <summary>
        /// is_tmp 0 reads the permanent columns. SendAccountProfileTmpQuery sends the same request
        /// with is_tmp 1, and both replies go to the same default handler.
        /// </summary>
        public void SendAccountProfileQuery(String[] strKeyArray, String strCallBack)
        {
            if (strKeyArray == null)
                return;
			if(m_request == null)return;
			
			// query Profile
			MudDataMixedMapping mm = new MudDataMixedMapping();
			mm.AddKeyValuePair("is_tmp", 0);
			
			MudDataMixedArray mma1 = new MudDataMixedArray();
            for (int i = 0; i < strKeyArray.Length; i++ )
            {
                mma1.AddValueString(strKeyArray[i]);
            }
			mm.AddKeyValuePair("attrs", mma1);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("query_profile", mm, mma);
			OutputMsgOfSend("SendAccountProfileQuery", mm, strCallBack);
        }

        public void SendAccountProfileTmpQuery(String[] strKeyArray)
        {
			SendAccountProfileTmpQuery(strKeyArray, strOnResponseToAccountProfileQuery);
        }

        public void SendAccountProfileTmpQuery(String[] strKeyArray, String strCallBack)
        {
            if (strKeyArray == null)
                return;
			if(m_request == null)return;
			
			// query Profile
			MudDataMixedMapping mm = new MudDataMixedMapping();
			mm.AddKeyValuePair("is_tmp", 1);
			
			MudDataMixedArray mma1 = new MudDataMixedArray();
            for (int i = 0; i < strKeyArray.Length; i++ )
            {
                mma1.AddValueString(strKeyArray[i]);
            }
			mm.AddKeyValuePair("attrs", mma1);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("query_profile", mm, mma);
			OutputMsgOfSend("SendAccountProfileTmpQuery", mm, strCallBack);
        }

        public void SendAccountTmpSet(String strkey, object val)
        {
			SendAccountTmpSet(strkey, val, strOnResponseToAccountTmpSet);
        }

        /// <summary>
        /// The tmp command takes a cmd number: 1 here, 2 query, 3 add and 4 delete, each set by its
        /// own method. Set and add refuse a null value.
        /// </summary>
        public void SendAccountTmpSet(String strKey, object val, String strCallBack)
        {
			if(m_request == null)return;
			if (val == null)
                return;
			
			// Set key value
			MudDataMixedMapping mm = new MudDataMixedMapping();
			mm.AddKeyValuePair("cmd", 1);
			mm.AddKeyValuePair("attr", strKey);
            mm.AddKeyValuePair("value", val);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("tmp", mm, mma);
			OutputMsgOfSend("SendAccountTmpSet", mm, strCallBack);
        }

        public void SendAccountTmpQuery(String strKey)
        {
			SendAccountTmpQuery(strKey, strOnResponseToAccountTmpQuery);
        }

        public void SendAccountTmpQuery(String strKey, String strCallBack)
        {
			if(m_request == null)return;
			
			// Get key value
			MudDataMixedMapping mm = new MudDataMixedMapping();
			mm.AddKeyValuePair("cmd", 2);
			mm.AddKeyValuePair("attr", strKey);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("tmp", mm, mma);
			OutputMsgOfSend("SendAccountTmpQuery", mm, strCallBack);
        }


        public void SendAccountTmpAdd(String strKey, object val)
        {
			SendAccountTmpAdd(strKey, val, strOnResponseToAccountTmpAdd);
        }

        public void SendAccountTmpAdd(String strKey, object val, String strCallBack)
        {
			if(m_request == null)return;
			if (val == null)
                return;
			
			// Add value
			MudDataMixedMapping mm = new MudDataMixedMapping();
			mm.AddKeyValuePair("cmd", 3);
			mm.AddKeyValuePair("attr", strKey);
            mm.AddKeyValuePair("value", val);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("tmp", mm, mma);
			OutputMsgOfSend("SendAccountTmpAdd", mm, strCallBack);
        }

        public void SendAccountTmpDel(String strKey)
        {
			SendAccountTmpDel(strKey, strOnResponseToAccountTmpDel);
        }
		
        public void SendAccountTmpDel(String strKey, String strCallBack)
        {
			if(m_request == null)return;
			
			// Del key value
			MudDataMixedMapping mm = new MudDataMixedMapping();
			mm.AddKeyValuePair("cmd", 4);
			mm.AddKeyValuePair("attr", strKey);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("tmp", mm, mma);
			OutputMsgOfSend("SendAccountTmpDel", mm, strCallBack);
        }

        /// <summary>
        /// Splits a local file into 30000-byte chunks. The first goes through SendAccountFileWrite
        /// with the total size, and every later chunk through SendAccountFileAppend. For example,
        /// 70000 bytes are sent as 30000 (write), 30000 (append) and 10000 (append). A missing file
        /// sends nothing, and so does an empty one, since remainSize starts at 0.
        /// </summary>
        public void SendAccountFileUpload(String strFolder, String strName, String strFilePath)
        {
            if(File.Exists(strFilePath))
            {
                using(FileStream fs = new FileStream(strFilePath, FileMode.Open, FileAccess.Read))
                {
                    byte[] buffer = new byte[30000];
					int remainSize = (int) fs.Length;
					int fileBufferSize = 0;
					while(remainSize > 0) {
						// For the last, shorter chunk a buffer of exactly the remaining size is
						// allocated, so the final chunk's length matches the file's tail.
						if((int)(remainSize) < buffer.Length) {
							buffer = new byte[remainSize];
						}
						int currentSegmentSize = fs.Read(buffer, 0, buffer.Length);
						// fileBufferSize counts the bytes already read, so it is 0 only for the
						// first chunk.
						if(fileBufferSize == 0) {
							SendAccountFileWrite(strFolder, strName, buffer, fs.Length);
						} else {
							SendAccountFileAppend(strFolder, strName, buffer);
						}
						// A zero-byte read ends the loop even if remainSize is still positive, for
						// example when the file shrinks while it is being read.
						if(currentSegmentSize == 0)
							break;
						
						fileBufferSize += currentSegmentSize;
						remainSize -= currentSegmentSize;
					}
                }
            }
        }

        public void SendAccountFileAppend(String strFolder, String strName, object content)
        {
			SendAccountFileAppend(strFolder, strName, content, strOnResponseToAccountFileAppend);
        }

        public void SendAccountFileAppend(String strFolder, String strName, object content, String strCallBack)
        {
			if(m_request == null)return;
			
			MudDataMixedMapping mm = new MudDataMixedMapping();
			mm.AddKeyValuePair("folder", strFolder);
			mm.AddKeyValuePair("name", strName);
			mm.AddKeyValuePair("action", "append");
			mm.AddKeyValuePair("content", content);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("write_file", mm, mma);
			OutputMsgOfSend("SendAccountFileAppend", mm, strCallBack);
        }

        public void SendAccountFileWrite(String strFolder, String strName, object content, long size)
        {
			SendAccountFileWrite(strFolder, strName, content, size, strOnResponseToAccountFileWrite);
        }

        public void SendAccountFileWrite(String strFolder, String strName, object content, long size, String strCallBack)
        {
			if(m_request == null)return;
			
			MudDataMixedMapping mm = new MudDataMixedMapping();
			mm.AddKeyValuePair("folder", strFolder);
			mm.AddKeyValuePair("name", strName);
			mm.AddKeyValuePair("action", "write");
			mm.AddKeyValuePair("content", content);
			// The size is cast to int, so the total must fit in an int.
			mm.AddKeyValuePair("size", (int)(size));
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("write_file", mm, mma);
			OutputMsgOfSend("SendAccountFileWrite", mm, strCallBack);
        }
		
        public void SendAccountFileRead(String strFolder, String strName)
        {
			SendAccountFileRead(strFolder, strName, strOnResponseToAccountFileRead);
        }

        public void SendAccountFileRead(String strFolder, String strName, String strCallBack)
        {
			if(m_request == null)return;
			
			MudDataMixedMapping mm = new MudDataMixedMapping();
			mm.AddKeyValuePair("folder", strFolder);
			mm.AddKeyValuePair("name", strName);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("read_file", mm, mma);
			OutputMsgOfSend("SendAccountFileRead", mm, strCallBack);
        }
		
        protected virtual void InitAccountResponse()
        {
            // capp_update_profile is a push; every other name matches an Account Send method.
            AddToResponse("capp_update_profile", OnReceiveAppUpdateProfile);
			
			AddToResponse(strOnResponseToAccountCreate, OnResponseToAccountCreate);
			AddToResponse(strOnResponseToAccountInstantCreate, OnResponseToAccountInstantCreate);
			AddToResponse(strOnResponseToAccountFacebookCreate, OnResponseToAccountFacebookCreate);
			AddToResponse(strOnResponseToAccountRegister, OnResponseToAccountRegister);
			AddToResponse(strOnResponseToAccountFacebookRegister, OnResponseToAccountFacebookRegister);
			AddToResponse(strOnResponseToAccountProfileSet, OnResponseToAccountProfileSet);
			AddToResponse(strOnResponseToAccountProfileQuery, OnResponseToAccountProfileQuery);
			AddToResponse(strOnResponseToAccountTmpSet, OnResponseToAccountTmpSet);
			AddToResponse(strOnResponseToAccountTmpQuery, OnResponseToAccountTmpQuery);
			AddToResponse(strOnResponseToAccountTmpAdd, OnResponseToAccountTmpAdd);
			AddToResponse(strOnResponseToAccountTmpDel, OnResponseToAccountTmpDel);
			
			AddToResponse(strOnResponseToAccountFileWrite, OnResponseToAccountFileWrite);
			AddToResponse(strOnResponseToAccountFileAppend, OnResponseToAccountFileAppend);
			AddToResponse(strOnResponseToAccountFileRead, OnResponseToAccountFileRead);
		}

        /// <summary>
        /// A push whose slot 0 is a mapping of the changed profile values.
        /// </summary>
        protected virtual void OnReceiveAppUpdateProfile(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
			string strText = "Profile Update\n";
			MudDataMixedMapping data = result.GetValueAsMixedMapping(0);
			strText += data.ToString();
			OutputMsg(strText);
        }
		
        protected virtual void OnResponseToAccountCreate(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			// Nothing to do
        }

        /// <summary>
        /// On success, slots 1 and 2 carry the new account and password. They are stored and both
        /// mode flags set before logging in with type 0, so a later Login(true) reuses them.
        /// </summary>
        protected virtual void OnResponseToAccountInstantCreate(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			OutputMsg("Instant account created");
			
			// Auto Login
			String account = result.GetValueAsString(1);
			String password = result.GetValueAsString(2);
			m_instantAccount = account;
			m_instantPassword = password;
			m_bInstantPlay = true;
			m_bFacebookPlay = false;
			SendAppLogin(account, password, 0);
        }

        /// <summary>
        /// The automatic login uses the stored m_facebookAccessToken, not the token passed to
        /// SendAccountFacebookCreate, so the two must be the same.
        /// </summary>
        protected virtual void OnResponseToAccountFacebookCreate(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			OutputMsg(result.ToString());
			
			// Auto Login
			m_bFacebookPlay = true;
			SendAppLogin(m_facebookAccessToken, String.Empty, 2);
        }
		
        /// <summary>
        /// Once the server confirms the upgrade, the instant credentials are no longer valid, so
        /// instant play is cleared.
        /// </summary>
        protected virtual void OnResponseToAccountRegister(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			
			ClearInstantPlay();
			OutputMsg(result.ToString());
        }

        /// <summary>
        /// After linking, the old credential set is cleared and Facebook mode is turned on.
        /// </summary>
        protected virtual void OnResponseToAccountFacebookRegister(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			
			m_bFacebookPlay = true;
			if(m_bInstantPlay)
				ClearInstantPlay();
			else
			{
				m_account = String.Empty;
				m_password = String.Empty;
			}
			
			OutputMsg(result.ToString());
        }

        protected virtual void OnResponseToAccountProfileSet(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			// Nothing to do
        }

        /// <summary>
        /// Slot 1 is a row count and slot 2 the profile mapping.
        /// </summary>
        protected virtual void OnResponseToAccountProfileQuery(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			int iRow = result.GetValueAsInt(1);
			String text = "row:" + iRow + "\n";
            MudDataMixedMapping profile = result.GetValueAsMixedMapping(2);
			text += profile.ToString();
			OutputMsg(text);
        }

        protected virtual void OnResponseToAccountTmpSet(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
            
			// Slot 1 holds the stored value as a MudDataMixed, whatever its type.
			MudDataMixed tag = result.GetValue(1);
			OutputCurrentTime();
			OutputMsg(tag.ToString());
        }

        protected virtual void OnResponseToAccountTmpQuery(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			
			MudDataMixed tag = result.GetValue(1);
			OutputMsg(tag.ToString());
        }

        /// <summary>
        /// Unlike the other account handlers, this one does not log a timestamp first.
        /// </summary>
        protected virtual void OnResponseToAccountTmpAdd(MudDataMixedArray result, MudDataMixedArray args)
        {
            if (CheckError(result))
                return;
			
			MudDataMixed tag = result.GetValue(1);
			OutputMsg(tag.ToString());
        }

        protected virtual void OnResponseToAccountTmpDel(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			// Nothing to do
        }
		
        protected virtual void OnResponseToAccountFileWrite(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			// Nothing to do
        }

        protected virtual void OnResponseToAccountFileAppend(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			// Nothing to do	
        }
		
		/// <summary>
		/// Open download streams, keyed by file name, so segments of several files can arrive
		/// interleaved. The dictionary is created on the first segment and set back to null when
		/// the last open file completes.
		/// </summary>
		protected Dictionary<string, FileStream> ReceivingFileStreamList;
		
		/// <summary>
		/// Resolves a server-supplied name under the download folder and returns null for anything
		/// that would land outside it or name the folder itself. For example, with base /d/,
		/// "a.txt" gives /d/a.txt, while "../x" resolves to /x and is refused. The trailing
		/// separator makes the prefix test exact, so a sibling path such as /d2/x cannot pass.
		/// </summary>
		private String GetDownloadFilePath(String strName)
		{
			if(strName == null)
				return null;
			String basePath = Path.GetFullPath(m_downloadPath.Length > 0 ? m_downloadPath : ".");
			if(!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
				basePath += Path.DirectorySeparatorChar;
			String filePath = Path.GetFullPath(Path.Combine(basePath, strName));
			if(filePath.Length <= basePath.Length || !filePath.StartsWith(basePath, StringComparison.Ordinal))
				return null;
			return filePath;
		}
		
        /// <summary>
        /// Each reply is one segment: slot 1 the name, slot 2 the total size, slot 3 the segments
        /// remaining, slot 4 the bytes. The first segment for a name resolves a path, replaces any
        /// existing file and opens a stream; later segments append to that stream. When the
        /// remaining count reaches 0, the stream is closed and removed.
        /// </summary>
        protected virtual void OnResponseToAccountFileRead(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			String strName = result.GetValueAsString(1);
			int totalSize = result.GetValueAsInt(2);
			int nRemain = result.GetValueAsInt(3);
			byte[] tmp = result.GetValueAsBuffer(4);
			
			FileStream fs = null;
			// A new dictionary cannot hold the name yet, so the lookup is needed only when one
			// already exists.
			if(ReceivingFileStreamList == null)
				ReceivingFileStreamList = new Dictionary<string, FileStream>();
			else
				ReceivingFileStreamList.TryGetValue(strName, out fs);
			
			if(fs == null) {
				String filePath = GetDownloadFilePath(strName);
				// A rejected name writes nothing, and no stream is opened for it.
				if(filePath == null) {
					OutputMsg("Invalid file name: " + strName, 1);
					return;
				}
				// The folder is created relative to the working directory, the same base that
				// GetFullPath resolved against.
				if(!Directory.Exists(m_downloadPath)) {
					Directory.CreateDirectory(m_downloadPath);
				}
				if(File.Exists(filePath)) {
					File.Delete(filePath);
				}

				fs = File.Create(filePath);
				ReceivingFileStreamList.Add(strName, fs);
			}
			fs.Write(tmp, 0, tmp.Length);
			OutputMsg("Downloading Segment "+ nRemain + " of " + strName + ", Size"+totalSize);
			// Only a zero remaining count closes the file. Until then the stream stays open across
			// replies.
			if(nRemain == 0) {
				fs.Dispose();
				OutputMsg("Download "+ strName + " complete");
				ReceivingFileStreamList.Remove(strName);
				if(ReceivingFileStreamList.Count == 0)
					ReceivingFileStreamList = null;
			}
		}
					
			
		#endregion
		
		#region ItemFunctions
		
		public void SendItemGetList()
		{
			SendItemGetList(strOnResponseToItemGetList);
		}

		public void SendItemGetList(String strCallBack)
		{
			if(m_request == null)return;
			
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("no_arg", 0);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("list_items", mm, mma);
			OutputMsgOfSend("SendItemGetList", mm, strCallBack);
		}
		
		public void SendItemGetShopList()
		{
			SendItemGetShopList(strOnResponseToItemGetShopList);
		}
		
		public void SendItemGetShopList(String strCallBack)
		{
			if(m_request == null)return;
			
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("no_arg", 0);
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("list_shop_list", mm, mma);
			OutputMsgOfSend("SendItemGetShopList", mm, strCallBack);
		}
		
		public void SendItemSet(String id, String uuid, String item_descr)
		{
			SendItemSet(id, uuid, item_descr, strOnResponseToItemSet);
		}
		
		public void SendItemSet(String id, String uuid, String item_descr, String strCallBack)
		{
			if(m_request == null)return;
			
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("id", id);
			mm.AddKeyValuePair("uuid", uuid);
			mm.AddKeyValuePair("item_descr", item_descr);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("set_item_descr", mm, mma);
			OutputMsgOfSend("SendItemSet", mm, strCallBack);
		}
		
        public void SendItemAdd(String id, int amount)
        {
			SendItemAdd(id, amount, strOnResponseToItemAdd);
        }
		
        public void SendItemAdd(String id, int amount, String strCallBack)
        {
			if(m_request == null)return;
			
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("id", id);
			mm.AddKeyValuePair("amount", amount);

			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("add_item", mm, mma);
			OutputMsgOfSend("SendItemAdd", mm, strCallBack);
        }

        public void SendItemRemove(String id, String uuid, int amount)
        {
			SendItemRemove(id, uuid, amount, strOnResponseToItemRemove);
        }

        public void SendItemRemove(String id, String uuid, int amount, String strCallBack)
        {
			if(m_request == null)return;
			 
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("id", id);
			mm.AddKeyValuePair("uuid",uuid);
			mm.AddKeyValuePair("amount", amount);
			 
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("remove_item", mm, mma);
			OutputMsgOfSend("SendItemRemove", mm, strCallBack);
        }

        /// <summary>
        /// shopno names a shop entry, like the shop_no column of SendItemGetShopList, and the
        /// reply's slot 1 is a JSON string.
        /// </summary>
        public void SendItemBuy(String shopno, int amount)
        {
			SendItemBuy(shopno, amount, strOnResponseToItemBuy);
        }
		
        public void SendItemBuy(String shopno, int amount, String strCallBack)
        {
			if(m_request == null)return;
			 
			MudDataMixedMapping mm = new MudDataMixedMapping();
            mm.AddKeyValuePair("shopno", shopno);
			mm.AddKeyValuePair("amount", amount);
			 
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("buy_items", mm, mma);
			OutputMsgOfSend("SendItemBuy", mm, strCallBack);
        }
		
        protected virtual void InitItemResponse()
        {
            // capp_update_items is a push with no request behind it; the other names match the
            // Item Send methods.
            AddToResponse("capp_update_items", OnReceiveAppUpdateItems);

			AddToResponse(strOnResponseToItemGetList, OnResponseToItemGetList);
			AddToResponse(strOnResponseToItemGetShopList, OnResponseToItemGetShopList);
			AddToResponse(strOnResponseToItemSet, OnResponseToItemSet);
			AddToResponse(strOnResponseToItemAdd, OnResponseToItemAdd);
			AddToResponse(strOnResponseToItemRemove, OnResponseToItemRemove);
			AddToResponse(strOnResponseToItemBuy, OnResponseToItemBuy);
		}

        protected virtual void OnReceiveAppUpdateItems(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
			string strText = "item_id\tuuid_id\tval\tdescr\n";
			
			strText += result.ToString();
			OutputMsg(strText);
        }
		
        protected virtual void OnResponseToItemGetList(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;

			int iRow = result.GetValueAsInt(1);
			MudDataMixedArray mma1 = result.GetValueAsMixedArray(2);
			
			String text = "row:" + iRow + "\n";
			text += "item_id\tuuid_id\tval\tdescr\n";
			text += mma1.ToString();
			OutputMsg(text);
        }

        /// <summary>
        /// Slot 1 is a row count. Slot 2 holds one array per shop entry, with twelve fields in the
        /// order of the header line.
        /// </summary>
        protected virtual void OnResponseToItemGetShopList(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;

			int iRow = result.GetValueAsInt(1);
			MudDataMixedArray mma1 = result.GetValueAsMixedArray(2);
			
			String text = "row:" + iRow + "\n";
			text += "seq\tshop_no\titem_id\tname\ticon\tdescr\tvalue\tsp_value\tunit_amount\thot\tlatest\tsell\n";
			for(int i=0; i<mma1.GetCount(); i++) {
				MudDataMixedArray mma2 = mma1.GetValueAsMixedArray(i);
				int seq = mma2.GetValueAsInt(0);
				String shop_no = mma2.GetValueAsString(1);
				String item_id = mma2.GetValueAsString(2);
				String name = mma2.GetValueAsString(3);
				String icon = mma2.GetValueAsString(4);
				String descr = mma2.GetValueAsString(5);
				int value = mma2.GetValueAsInt(6);
				int sp_value = mma2.GetValueAsInt(7);
				int unit_amount = mma2.GetValueAsInt(8);
				int hot = mma2.GetValueAsInt(9);
				int latest = mma2.GetValueAsInt(10);
				int sell = mma2.GetValueAsInt(11);
				
				text+=(seq + "\t"+shop_no + "\t"+item_id + "\t"+name + "\t"+icon + 
					"\t"+descr + "\t"+value + "\t"+sp_value + "\t"+unit_amount + 
					"\t"+hot + "\t"+latest + "\t"+sell);
			}
			OutputMsg(text);
        }

        protected virtual void OnResponseToItemSet(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;

			String id = result.GetValueAsString(1);
			String uuid = result.GetValueAsString(2);
			String item_descr = result.GetValueAsString(3);
			
			String text = id + "\t"+ uuid + "\t"+ item_descr + "\n";
			OutputMsg(text);
        }

        protected virtual void OnResponseToItemAdd(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
        }

        protected virtual void OnResponseToItemRemove(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
        }
		
        protected virtual void OnResponseToItemBuy(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			
			String json = result.GetValueAsString(1);
			OutputMsg("item buy succeed:" + json);
        }
		
		#endregion
		
		#region DevProfileFunctions
		
        /// <summary>
        /// Unlike AccountProfileToMixMapping there are no column rules: every key is copied with
        /// the value at the same index, so valArray must be at least as long as keyArray.
        /// </summary>
        protected void DevProfileToMixMapping(String[] keyArray, object[] valArray, MudDataMixedMapping mm)
        {
            if (keyArray == null)
                return;
            if (valArray == null)
                return;

            for (int i = 0; i < keyArray.Length; i++)
            {
                mm.AddKeyValuePair(keyArray[i], valArray[i]);
            }
        }

        public void SendDevProfileSet(String[] strKeyArray, object[] valArray, String strUUID, bool bSync)
        {
			SendDevProfileSet(strKeyArray, valArray, strUUID, bSync, strOnResponseToDevProfileSet);
        }
		
        /// <summary>
        /// Dev profile calls target the given UUID in table dev_profile, with the columns nested
        /// under data. A non-empty UUID is required, an empty data mapping sends nothing, and sync
        /// is sent as 1 or 0.
        /// </summary>
        public void SendDevProfileSet(String[] strKeyArray, object[] valArray, String strUUID, bool bSync, String strCallBack)
        {
            if (strKeyArray == null)
                return;
            if (valArray == null)
                return;
			if(m_request == null)return;
			if(strUUID.Length == 0)return;
			
			// Set Profile
			MudDataMixedMapping mm = new MudDataMixedMapping();
			mm.AddKeyValuePair("tb", "dev_profile");
			mm.AddKeyValuePair("action","set");

			MudDataMixedMapping mm1 = new MudDataMixedMapping();
			DevProfileToMixMapping(strKeyArray, valArray, mm1);
			
			if(mm1.GetCount() == 0)
				return;
			mm.AddKeyValuePair("data", mm1);
			
			mm.AddKeyValuePair("uuid", strUUID);
			if(bSync)
				mm.AddKeyValuePair("sync", 1);
			else
				mm.AddKeyValuePair("sync", 0);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("set_dev_profile", mm, mma);
			OutputMsgOfSend("SendDevProfileSet", mm, strCallBack);
        }

        public void SendDevProfileAppend(String[] strKeyArray, object[] valArray, String strUUID, bool bSync)
        {
			SendDevProfileAppend(strKeyArray, valArray, strUUID, bSync, strOnResponseToDevProfileAppend);
        }
		
        /// <summary>
        /// Sends the same request as SendDevProfileSet with action append, but the data mapping is
        /// sent even when empty. The arrays are checked by Length, so null arrays throw instead of
        /// returning.
        /// </summary>
        public void SendDevProfileAppend(String[] strKeyArray, object[] valArray, String strUUID, bool bSync, String strCallBack)
        {
            if (strKeyArray.Length == 0)
                return;
            if (valArray.Length == 0)
                return;
			if(m_request == null)return;
			if(strUUID.Length == 0)return;
			
			// Set Profile
			MudDataMixedMapping mm = new MudDataMixedMapping();
			mm.AddKeyValuePair("tb", "dev_profile");
			mm.AddKeyValuePair("action","append");
			
			MudDataMixedMapping mm1 = new MudDataMixedMapping();
			DevProfileToMixMapping(strKeyArray, valArray, mm1);
			
			mm.AddKeyValuePair("data", mm1);
			
			mm.AddKeyValuePair("uuid", strUUID);
			if(bSync)
				mm.AddKeyValuePair("sync", 1);
			else
				mm.AddKeyValuePair("sync", 0);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("set_dev_profile", mm, mma);
			OutputMsgOfSend("SendDevProfileAppend", mm, strCallBack);
        }

        public void SendDevProfileQuery(String[] strKeyArray, String strUUID)
        {
			SendDevProfileQuery(strKeyArray, strUUID, strOnResponseToDevProfileQuery);
        }

        /// <summary>
        /// Column names are sent as a string array under columns, and a non-empty UUID is required.
        /// </summary>
        public void SendDevProfileQuery(String[] strKeyArray, String strUUID, String strCallBack)
        {
            if (strKeyArray == null)
                return;
			if(m_request == null)return;
			if(strUUID.Length == 0)return;
			
			// query Profile
			MudDataMixedMapping mm = new MudDataMixedMapping();
			mm.AddKeyValuePair("tb", "dev_profile");
			
			MudDataMixedArray mma1 = new MudDataMixedArray();
            for (int i = 0; i < strKeyArray.Length; i++)
            {
                mma1.AddValueString(strKeyArray[i]);
            }
			mm.AddKeyValuePair("columns", mma1);
			mm.AddKeyValuePair("uuid", strUUID);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("query_dev_profile", mm, mma);
			OutputMsgOfSend("SendDevProfileQuery", mm, strCallBack);
        }

        public void SendDevProfileDel(String[] strKeyArray, String strUUID, bool bSync)
        {
			SendDevProfileDel(strKeyArray, strUUID, bSync, strOnResponseToDevProfileDel);
        }
		
        /// <summary>
        /// Deletes the listed columns for the UUID. sync is sent the same way as in the set and
        /// append calls.
        /// </summary>
        public void SendDevProfileDel(String[] strKeyArray, String strUUID, bool bSync, String strCallBack)
        {
            if (strKeyArray == null)
                return;
			if(m_request == null)return;
			if(strUUID.Length == 0)return;
			
			MudDataMixedMapping mm = new MudDataMixedMapping();
			mm.AddKeyValuePair("tb", "dev_profile");
			
			MudDataMixedArray mma1 = new MudDataMixedArray();
            for (int i = 0; i < strKeyArray.Length; i++)
            {
                mma1.AddValueString(strKeyArray[i]);
            }
			mm.AddKeyValuePair("columns", mma1);
			
			mm.AddKeyValuePair("uuid", strUUID);
			if(bSync)
				mm.AddKeyValuePair("sync", 1);
			else
				mm.AddKeyValuePair("sync", 0);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("del_dev_profile", mm, mma);
			OutputMsgOfSend("SendDevProfileDel", mm, strCallBack);
        }
		
        protected virtual void InitDevResponse()
        {
			AddToResponse(strOnResponseToDevProfileSet, OnResponseToDevProfileSet);
			AddToResponse(strOnResponseToDevProfileAppend, OnResponseToDevProfileAppend);
			AddToResponse(strOnResponseToDevProfileQuery, OnResponseToDevProfileQuery);
			AddToResponse(strOnResponseToDevProfileDel, OnResponseToDevProfileDel);
		}

        protected virtual void OnResponseToDevProfileSet(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			// Nothing to do
        }

        protected virtual void OnResponseToDevProfileAppend(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			// Nothing to do
        }

        protected virtual void OnResponseToDevProfileQuery(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			int iRow = result.GetValueAsInt(1);
			String text = "row:" + iRow + "\n";
            MudDataMixedMapping profile = result.GetValueAsMixedMapping(2);
			text += profile.ToString();
			OutputMsg(text);
        }

        protected virtual void OnResponseToDevProfileDel(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			// Nothing to do
        }
		#endregion //DevProfileFunctions		
		
		#region AppStore functions
		
		/// <summary>
		/// Set by OnResponseToStoreCheckOpen: false as soon as a reply arrives, and true only on
		/// success.
		/// </summary>
		private bool m_isStoreReady = false;
		/// <summary>
		/// Set by the billing-supported and billing-not-supported events.
		/// </summary>
		protected bool m_isIABBillingSupported = false;
		public bool IsStoreReady { get { return m_isStoreReady; } set { m_isStoreReady = value; } }
		public bool IsIABBillingSupported { get { return m_isIABBillingSupported; } set { m_isIABBillingSupported = value; } }
		
		public void SendStoreCheckOpen()
		{
			SendStoreCheckOpen(strOnResponseToStoreCheckOpen);
		}
		
		/// <summary>
		/// First step of a store purchase; a success reply hands the billing public key to
		/// IAB_init.
		/// </summary>
		public void SendStoreCheckOpen(String strCallBack)
		{
			if(m_request == null)return;
			// Check is store open
			MudDataMixedMapping mm = new MudDataMixedMapping();
			mm.AddKeyValuePair("no_arg", 0);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("check_store_open", mm, mma);
			OutputMsgOfSend("Send Store Check Open", mm, strCallBack);
		}
		
		public void SendStoreGetProductList()
		{
			SendStoreGetProductList(strOnResponseToStoreGetProductList);
		}
		
		public void SendStoreGetProductList(String strCallBack)
		{
			if(m_request == null)return;
			MudDataMixedMapping mm = new MudDataMixedMapping();
			mm.AddKeyValuePair("no_arg", 0);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("get_product_list", mm, mma);
			OutputMsgOfSend("Send Store Get Product List", mm, strCallBack);
		}
		
		public void SendStorePurchaseProduct(String signedData, String signature)
		{
			SendStorePurchaseProduct(signedData, signature, strOnResponseToStorePurchaseProduct);
		}
		
		/// <summary>
		/// Sends the purchase data and signature reported by the billing library so the server can
		/// check them; the reply goes to OnResponseToStorePurchaseProduct. An empty signedData
		/// sends nothing.
		/// </summary>
		public void SendStorePurchaseProduct(String signedData, String signature, String strCallBack)
		{
			if(signedData.Length == 0)
				return;
			
			if(m_request == null)return;
			MudDataMixedMapping mm = new MudDataMixedMapping();
			mm.AddKeyValuePair("signedData", signedData);
			mm.AddKeyValuePair("signature", signature);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("product_purchase", mm, mma);
			OutputMsgOfSend("Send Store Purchase Product", mm, strCallBack);
		}
		
		public void SendStoreCheckProductStatus(String productID, int amount)
		{
			SendStoreCheckProductStatus(productID, amount, strOnResponseToStoreCheckProductStatus);
		}
		
		/// <summary>
		/// Asks the server whether a product can be bought. On success,
		/// OnResponseToStoreCheckProductStatus starts the billing purchase with the ID from the
		/// reply, which later returns here through the awaiting-verification event and
		/// SendStorePurchaseProduct.
		/// </summary>
		public void SendStoreCheckProductStatus(String productID, int amount, String strCallBack)
		{
			if(productID.Length == 0)
				return;
			
			if(m_request == null)return;
			MudDataMixedMapping mm = new MudDataMixedMapping();
			mm.AddKeyValuePair("item_serial", productID);
			mm.AddKeyValuePair("amount", amount);
			
			MudDataMixedArray mma = GetCallBackMixedArray(strCallBack);
			m_request.SendData("check_product_status", mm, mma);
			OutputMsgOfSend("Send Store Check Product Status", mm, strCallBack);
		}

		protected virtual void InitStoreResponse()
		{
			// All store callbacks plus the purchase-result push are registered here.
			AddToResponse(strOnResponseToStoreCheckOpen, OnResponseToStoreCheckOpen);
			AddToResponse(strOnResponseToStoreGetProductList, OnResponseToStoreGetProductList);
			AddToResponse(strOnResponseToStoreCheckProductStatus, OnResponseToStoreCheckProductStatus);
			AddToResponse(strOnResponseToStorePurchaseProduct, OnResponseToStorePurchaseProduct);
			AddToResponse(strOnReceiveAppPurchaseResult, OnReceiveAppPurchaseResult);
		}
		
        protected virtual void OnResponseToStoreCheckOpen(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
			// Cleared before the error check, so a failed reply leaves the store marked as not
			// ready.
			m_isStoreReady = false;
            if (CheckError(result))
                return;
			
			m_isStoreReady = true;
			String googleBillingPublicKey = result.GetValueAsString(1);
			// The public key comes from the server reply rather than from local settings.
			IAB_init(googleBillingPublicKey);
			OutputMsg("Public Key: "+googleBillingPublicKey);
        }
		
        protected virtual void OnResponseToStoreGetProductList(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			
			MudDataMixedArray productList = result.GetValueAsMixedArray(1);
			MudDataMixedArray product;
			String text = "productID currency price division create_time status value";
			// Slot 1 is an array of products; each has seven fields in the order of the header
			// line.
			for(int i = 0; i < productList.GetCount(); i++) {
				product = productList.GetValueAsMixedArray(i);
				String productID = product.GetValueAsString(0);
				int currency = product.GetValueAsInt(1);
				int price = product.GetValueAsInt(2);
				int division = product.GetValueAsInt(3);
				String create_time = product.GetValueAsString(4);
				String status = product.GetValueAsString(5);
				int value = product.GetValueAsInt(6);
				text+=String.Format("\n{0} {1} {2} {3} {4} {5} {6}", productID, currency, price,
					division, create_time, status, value);
			}
			OutputMsg(text);
        }
		
        protected virtual void OnResponseToStoreCheckProductStatus(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			
			String productID = result.GetValueAsString(1);
			// Starts the billing purchase with the product ID the server echoed in slot 1, not the
			// one that was requested.
			IAB_purchaseProduct(productID);
        }

        protected virtual void OnResponseToStorePurchaseProduct(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
            if (CheckError(result))
                return;
			
			OutputMsg("Thank U for purchase this product");
        }

        /// <summary>
        /// A push carrying the product ID, the result and a serial number. Slot 1 is 0 on success;
        /// any other value is logged as the failure code.
        /// </summary>
        protected virtual void OnReceiveAppPurchaseResult(MudDataMixedArray result, MudDataMixedArray args)
        {
            OutputCurrentTime();
			String text = "product id, result, serial no\n";
			text += result.ToString();
			
			int bSuccessful = result.GetValueAsInt(1);
			if(bSuccessful == 0) {
				text += "\nsuccessful";
			} else {
				text += "\nfailed:" + bSuccessful;
			}
			
			OutputMsg(text);
        }

		/// <summary>
		/// Static wrappers over the billing library; each one except IAB_init logs its call first.
		/// </summary>
		public static void IAB_enableLogging( bool shouldEnable ) {
			OutputMsg("IAB enable logging");
			InAppBillingAndroid.GoogleIAB.enableLogging( shouldEnable );
		}
		
		public static void IAB_setAutoVerifySignatures( bool shouldVerify ) {
			OutputMsg("IAB set Auto Verify Signatures");
			InAppBillingAndroid.GoogleIAB.setAutoVerifySignatures( shouldVerify );
		}
		
		// IAB init. Pass your key from the dev console or null for a consumables only example (contact Prime31 for help).
		public static void IAB_init( string publicKey ) {
			InAppBillingAndroid.GoogleIAB.init( publicKey );
		}
		
		public static void IAB_unbindService() {
			OutputMsg("IAB unbindService");
			InAppBillingAndroid.GoogleIAB.unbindService();
		}
		
		// IAB query inventory
		public static void IAB_queryInventory( string[] skus ) {
			OutputMsg("IAB queryInventory");
			InAppBillingAndroid.GoogleIAB.queryInventory( skus );
		}

		/// <summary>
		/// Protected, so outside callers start purchases through SendStoreCheckProductStatus.
		/// </summary>
		protected static void IAB_purchaseProduct( string sku ) {
			OutputMsg("IAB purchaseProduct:"+sku);
			InAppBillingAndroid.GoogleIAB.purchaseProduct( sku );
		}

		// Purchasing a Product
		protected static void IAB_purchaseProduct( string sku, string developerPayload ) {
			OutputMsg("IAB purchaseProduct:"+sku+","+developerPayload);
			InAppBillingAndroid.GoogleIAB.purchaseProduct( sku, developerPayload );
		}
		
		
		public static void IAB_consumeProduct( string sku ) {
			OutputMsg("IAB consumeProduct:"+sku);
			InAppBillingAndroid.GoogleIAB.consumeProduct( sku );
		}
		
		public static void IAB_consumeProducts( string[] skus ) {
			OutputMsg("IAB consumeProduct:"+skus.ToString());
			InAppBillingAndroid.GoogleIAB.consumeProducts( skus );
		}

		/// <summary>
		/// Subscribes on each OnEnable, and FinializeIAB removes the same handlers, so each enable
		/// and disable pair stays balanced.
		/// </summary>
		protected void InitializeIAB() {
			OutputMsg("Initialize IAB event");
			// Listen to all events for illustration purposes
	        InAppBillingAndroid.GoogleIABManager.billingSupportedEvent += IAB_billingSupportedEvent;
	        InAppBillingAndroid.GoogleIABManager.billingNotSupportedEvent += IAB_billingNotSupportedEvent;
	        InAppBillingAndroid.GoogleIABManager.queryInventorySucceededEvent += IAB_queryInventorySucceededEvent;
	        InAppBillingAndroid.GoogleIABManager.queryInventoryFailedEvent += IAB_queryInventoryFailedEvent;
	        InAppBillingAndroid.GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += IAB_purchaseCompleteAwaitingVerificationEvent;
	        InAppBillingAndroid.GoogleIABManager.purchaseSucceededEvent += IAB_purchaseSucceededEvent;
	        InAppBillingAndroid.GoogleIABManager.purchaseFailedEvent += IAB_purchaseFailedEvent;
	        InAppBillingAndroid.GoogleIABManager.consumePurchaseSucceededEvent += IAB_consumePurchaseSucceededEvent;
	        InAppBillingAndroid.GoogleIABManager.consumePurchaseFailedEvent += IAB_consumePurchaseFailedEvent;
		}
		
		protected void FinializeIAB() {
			OutputMsg("Finialize IAB event");
			InAppBillingAndroid.GoogleIABManager.billingSupportedEvent -= IAB_billingSupportedEvent;
	        InAppBillingAndroid.GoogleIABManager.billingNotSupportedEvent -= IAB_billingNotSupportedEvent;
	        InAppBillingAndroid.GoogleIABManager.queryInventorySucceededEvent -= IAB_queryInventorySucceededEvent;
	        InAppBillingAndroid.GoogleIABManager.queryInventoryFailedEvent -= IAB_queryInventoryFailedEvent;
	        InAppBillingAndroid.GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= IAB_purchaseCompleteAwaitingVerificationEvent;
	        InAppBillingAndroid.GoogleIABManager.purchaseSucceededEvent -= IAB_purchaseSucceededEvent;
	        InAppBillingAndroid.GoogleIABManager.purchaseFailedEvent -= IAB_purchaseFailedEvent;
	        InAppBillingAndroid.GoogleIABManager.consumePurchaseSucceededEvent -= IAB_consumePurchaseSucceededEvent;
	        InAppBillingAndroid.GoogleIABManager.consumePurchaseFailedEvent -= IAB_consumePurchaseFailedEvent;
		}
		
		protected virtual void IAB_billingSupportedEvent() {
			OutputMsg("billing Supported");
			m_isIABBillingSupported = true;
		}
		
		protected virtual void IAB_billingNotSupportedEvent( string error ) {
			OutputMsg("IAB billing Not Supported: "+error);
			m_isIABBillingSupported = false;
		}
		
		/// <summary>
		/// Lists every owned purchase and then every SKU, one per line; both lists must be
		/// non-null.
		/// </summary>
		protected virtual void IAB_queryInventorySucceededEvent( List<InAppBillingAndroid.GooglePurchase> purchases, List<InAppBillingAndroid.GoogleSkuInfo> skus ) {
			OutputMsg("IAB query Inventory Succeeded");
			string strText = String.Empty;
			if(purchases.Count > 0) {
				foreach (InAppBillingAndroid.GooglePurchase item in purchases) {
					strText+="\n"+item.ToString();
				}
			}
			
			if(skus.Count > 0) {
				foreach(InAppBillingAndroid.GoogleSkuInfo item in skus) {
					strText+="\n"+item.ToString();
				}
			}
			OutputMsg(strText);
		}
		
		protected virtual void IAB_queryInventoryFailedEvent( string error ) {
			OutputMsg("IAB query Inventory Failed: "+error);
		}
		
		/// <summary>
		/// Links the billing library back to the server: the signed data and signature are sent for
		/// checking.
		/// </summary>
		protected virtual void IAB_purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature ) {
			OutputMsg("IAB purchase Complete Awaiting Verification. purchaseData: "+purchaseData+", signature: "+signature);
			SendStorePurchaseProduct(purchaseData, signature);			
		}
		
		protected virtual void IAB_purchaseSucceededEvent( InAppBillingAndroid.GooglePurchase purchase ) {
			OutputMsg("IAB purchase Succeeded: "+purchase);
		}
		
		protected virtual void IAB_purchaseFailedEvent( string error ) {
			OutputMsg("IAB purchase Failed: "+error);
		}
		
		protected virtual void IAB_consumePurchaseSucceededEvent( InAppBillingAndroid.GooglePurchase purchase ) {
			OutputMsg("IAB consume Purchase Succeeded: "+purchase);
		}
		
		/// <summary>
		/// Called when an attempted consumption fails - error contains more information.
		/// this include consuming unowned items
		/// </summary>
		/// <param name='error'>
		/// The error description.
		/// </param>
		protected virtual void IAB_consumePurchaseFailedEvent( string error ) {
			OutputMsg("IAB consume Purchase Failed: "+error);
		}
		#endregion
		
		#region Facebook Listener
		
	    // Facebook object
		private Texture2D m_facebookProfilePicture = null;
		private WWW m_facebookGraphAPIResponse = null;
		private String m_facebookProfileUID = String.Empty;
		private String m_facebookProfileName = String.Empty;
		
		public Texture2D FacebookProfilePicture { get { return m_facebookProfilePicture; } set {m_facebookProfilePicture = value; } }
		public WWW FacebookGraphAPIResponse { get { return m_facebookGraphAPIResponse; } set {m_facebookGraphAPIResponse = value; } }
		public String FacebookProfileUID { get { return m_facebookProfileUID; } set { m_facebookProfileUID = value; } }
		public String FacebookProfileName { get { return m_facebookProfileName; } set { m_facebookProfileName = value; } }
		
		/// <summary>
		/// Static helpers cannot start coroutines, so they borrow the first GameCloudClientBase
		/// found in the scene; with none present, Target is null and the call throws. The finished
		/// request is handled in WaitForFacebookRequest.
		/// </summary>
		public static void FB_queryProfilePicture(String accessToken, int width, int height)
		{
			
			if(accessToken.Length == 0)
				return;
			
			// The token and the picture size are sent as query parameters in the URL.
			string url = "https://graph.facebook.com/me/picture?access_token="+accessToken+"&width="+width+"&height="+height; 
		    WWW www = new WWW(url);
			
			GameCloudClientBase Target = FindObjectOfType(typeof(GameCloudClientBase)) as GameCloudClientBase;
			Target.StartCoroutine(WaitForFacebookRequest(www, FacebookRequestType.QueryProfilePicture));
			OutputMsg("Start "+FacebookRequestType.QueryProfilePicture);
		}
		
		public static void FB_queryProfile(String accessToken)
		{
			if(accessToken.Length == 0)
				return;
			
			string url = "https://graph.facebook.com/me/profile?access_token="+accessToken; 
		    WWW www = new WWW(url);
			
			GameCloudClientBase Target = FindObjectOfType(typeof(GameCloudClientBase)) as GameCloudClientBase;
			Target.StartCoroutine(WaitForFacebookRequest(www, FacebookRequestType.QueryProfile));
			OutputMsg("Start "+FacebookRequestType.QueryProfile);
		}

		/// <summary>
		/// url is a Graph API path appended to the Graph base address. An empty path sends nothing.
		/// </summary>
		public static void FB_graphAPI(string url)
		{
			if(url.Length == 0)
				return;
			
			WWW www = new WWW("https://graph.facebook.com/"+url);
			
			GameCloudClientBase Target = FindObjectOfType(typeof(GameCloudClientBase)) as GameCloudClientBase;
			Target.StartCoroutine(WaitForFacebookRequest(www, FacebookRequestType.GraphAPI));
			OutputMsg("Start facebook graph api request");
		}

		/// <summary>
		/// Waits for the request, then stores the result on the component found at completion: the
		/// raw WWW for GraphAPI, the texture for a picture, or the id and name of the first data
		/// entry for a profile. A profile reply must contain a non-empty data array, or the casts
		/// and index throw.
		/// </summary>
		private static IEnumerator WaitForFacebookRequest(WWW www, FacebookRequestType type)
		{
		    yield return www;
			
		    // check for errors
		    if (www.error != null)
		    {
		        OutputMsg ("Facebook Error: \n" + www.error);
		    }
		    else 
			{
				// The component is looked up again at completion, so the result goes to whichever
				// instance exists at that moment.
				GameCloudClientBase Target = FindObjectOfType(typeof(GameCloudClientBase)) as GameCloudClientBase;
				switch(type)
				{
				case FacebookRequestType.GraphAPI:
					Target.FacebookGraphAPIResponse = www;
					break;
				case FacebookRequestType.QueryProfilePicture:
					Target.FacebookProfilePicture = www.texture;
					break;
				case FacebookRequestType.QueryProfile:
					
					Hashtable json = (Hashtable)MiniJSON.jsonDecode(www.text);
				
					ArrayList dataArray = (ArrayList)json["data"];
					Hashtable data = (Hashtable)dataArray[0];
					Target.FacebookProfileUID = data["id"].ToString();
					Target.FacebookProfileName = data["name"].ToString();
					break;
				}
				
				OutputMsg ("Success !!");
			}
		}
	
		public static void FB_init(String facebookAppID)
		{
			OutputMsg("Facebook init app: "+facebookAppID);
			FacebookAndroid.init(facebookAppID);
		}
		
		public static void FB_login()
		{
			OutputMsg("Facebook login");
			// Login, FB_invokeQuery and FB_makeMeRequest all report back through queryCB.
			FacebookAndroid.login(queryCB);
		}
		
		public static void FB_logout()
		{
			FB_logout(false);
		}
		
		/// <summary>
		/// Clears the shared token and query result along with the SDK's receiver message. The
		/// session flag is left for OnSessionStatusChanged to change.
		/// </summary>
		public static void FB_logout(bool clearTokenInfo)
		{
			if(clearTokenInfo)
				OutputMsg("Facebook logout and clear token info "+clearTokenInfo);
			else
				OutputMsg("Facebook logout");
			FacebookAndroid.logout(clearTokenInfo);
			
			m_strQueryFacebookResult = String.Empty;
			m_facebookAccessToken = String.Empty;
			FacebookAndroid.ReceiverMsg = String.Empty;
		}
		
		public static void FB_invokeQuery(String fql)
		{
			OutputMsg("Invoke quesy "+fql);
			FacebookAndroid.invokeQuery(fql, queryCB);
		}
		
		public static void FB_sendRequest(String message)
		{
			OutputMsg("Send request "+message);
			FacebookAndroid.sendRequest(message);
		}
		
		public static void FB_makeMeRequest()
		{
			OutputMsg("Make me request");
			FacebookAndroid.makeMeRequest(queryCB);
		}
		
		public static void FB_publishStory(String name, String caption, String desc, String link, String imageUrl)
		{
			OutputMsg("Facebook publish story");
			FacebookAndroid.publishStory(name, caption, desc, link, imageUrl);
	        		                                   
		}
		
		public static String FB_receiverMsg()
		{
			return FacebookAndroid.ReceiverMsg;
		}
		
		public static String FB_getAccessToken()
		{
			return FacebookAndroid.getAccessToken();
		}
		
		/// <summary>
		/// Expects a list of string-keyed dictionaries. Each entry is logged and gathered into
		/// m_strQueryFacebookResult as key:value lines, replacing the previous result. Null data
		/// keeps the previous result, and the ret flag is never read.
		/// </summary>
		private static void queryCB(bool ret, object data)
		{
			if(data == null)
				return;
			
			String strMessgae = String.Empty;
            List<object> outerList = (List<object>)data;
            for (int i = 0; i < outerList.Count; i++)
            {
                Dictionary<string, object> innerList = (Dictionary<string, object>)outerList[i];
                foreach (KeyValuePair<string, object> entry in innerList)
                {
					OutputMsg(entry.Key + ":" + entry.Value + "\n");
					strMessgae += entry.Key + ":" + entry.Value + "\n";
                }
            }
			
			m_strQueryFacebookResult = strMessgae;
		}
		
		/// Facebook method
		protected void InitializeFB()
		{
			// Subscribes to session and token events and resets the session flag, so
			// HasFacebookSession becomes true only after the next Login or SingleSignOn status.
			OutputMsg("Initialize Facebook event");
			// Listen to all events for illustration purposes
			FacebookSession.OnSessionStatusChanged += OnSessionStatusChanged;
			FacebookSession.OnSetAccessToken += OnSetAccessToken;
			
			m_bHasFacebookSession = false;
		}
		
		/// <summary>
		/// Mirror of InitializeFB: removes the two handlers it added.
		/// </summary>
		protected void FinializeFB()
		{
			
			OutputMsg("Finialize Facebook event");
			FacebookSession.OnSessionStatusChanged -= OnSessionStatusChanged;
			FacebookSession.OnSetAccessToken -= OnSetAccessToken;
		}
		
		/// <summary>
		/// Copies the SDK's token into the shared static field only when it differs, so the log
		/// line marks a real change. FB_getAccessToken reads the SDK directly, not this field.
		/// </summary>
		private void OnSetAccessToken(string AccessToken)
	    {		
	        if (!m_facebookAccessToken.Equals(AccessToken))
	        {
	            m_facebookAccessToken = AccessToken;
				OutputMsg("AccessToken updated", 0);
	        }
	    }
		/// <summary>
		/// Holds the message from the last non-login session status until FB_clearErrorMsg.
		/// </summary>
		private static String m_strFacebookErrorMsg = String.Empty;
		public static String FB_errorMsg() { return m_strFacebookErrorMsg; }
		public static void FB_clearErrorMsg() {m_strFacebookErrorMsg = String.Empty;}
		
        /// <summary>
        /// Login and SingleSignOn mark an active session. Every other status clears the session
        /// flag and the shared token, and keeps the error message for FB_errorMsg.
        /// </summary>
        private void OnSessionStatusChanged(FacebookSession.Status status, string errorMessage)
        {
			switch(status)
			{
			case FacebookSession.Status.Login:
			case FacebookSession.Status.SingleSignOn:
				m_bHasFacebookSession = true;
				break;
			default:
				m_bHasFacebookSession = false;
				m_facebookAccessToken = String.Empty;
				m_strFacebookErrorMsg = errorMessage;
				OutputMsg("Message: "+errorMessage, 0);
				break;
			}
        }
			
		#endregion

	};
}
