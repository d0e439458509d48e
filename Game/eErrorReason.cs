using GameCloud;

/// <summary>
/// The server's reason codes that AppDaemon compares with field 0 of a reply. A reason that
/// GameCloudClientBase.ResponseCode already names keeps that value.
/// </summary>
public enum eErrorReason
{
	No_Clues = (int)GameCloudClientBase.ResponseCode.NO_DATA,
	DevProfile_Cant_Found_Value = 873,
	SQLUpdate_failed_due_to_player_online = 874,
	Create_Account_Failed_Account_Registered = 875,
	Create_Account_Failed_No_Of_Account_Exceeds_Limit = 876,
}
