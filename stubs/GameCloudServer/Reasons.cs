// Stand-in for the game's cloud server: the reason codes it puts in field 0 of a reply, all in one place,
// taken from the game's own GameCloudClientBase.ResponseCode and eErrorReason (Game/GameCloud).
using RC = GameCloud.GameCloudClientBase.ResponseCode;

namespace GameCloudServer
{
	internal static class Reason
	{
		public const int OK = (int)RC.OK;
		public const int PlayerItemError = (int)RC.PLAYER_ITEM_ERROR;
		public const int ParameterError = (int)RC.PARAMETER_ERROR;   // also: unknown request, wrong check code, wrong password, no handshake
		public const int NoData = (int)RC.NO_DATA;
		public const int NoSuchUuid = (int)RC.NO_SUCH_UUID;
		public const int NotOnline = (int)RC.NOT_ONLINE;             // also: a request that needs a login without one
		public const int SnoError = (int)RC.SNO_ERROR;
		public const int ReceiptInvalid = (int)RC.RECEIPE_IS_IVALID;
		public const int StoreClosed = (int)RC.STORE_CLOSED;
		public const int NoSnsAccount = (int)RC.NO_SNS_ACCOUNT;
		public const int NoClues = (int)eErrorReason.No_Clues;
		public const int DevProfileCantFoundValue = (int)eErrorReason.DevProfile_Cant_Found_Value;
		public const int PlayerOnline = (int)eErrorReason.SQLUpdate_failed_due_to_player_online;
		public const int AccountRegistered = (int)eErrorReason.Create_Account_Failed_Account_Registered;
		public const int AccountLimit = (int)eErrorReason.Create_Account_Failed_No_Of_Account_Exceeds_Limit;
	}
}
