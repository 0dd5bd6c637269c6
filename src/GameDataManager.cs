/*
 * Keeps the player's local game state in step with a server through two protobuf round trips.
 * FetchData posts a LoginInfo, and the reply's return code decides what happens next: it
 * overwrites UserInfoManager, QuestManager and RepairManager data, stores a UDID, or opens a panel
 * that lets the player take the server copy through ChooseWebData. SendData uploads a DataRequest
 * built from those same managers. While the post is in flight, each manager's hasDataChanged flag
 * moves into a private "sent" copy; success clears the copies and failure ORs them back.
 * CheckSendData arms a named timer that calls SendData when HasUnsentData reports pending changes,
 * then re-arms itself.
 */
using System;
using System.Collections.Generic;
using Garvora;
using Garvora.Athena;
using Garvora.Audio;
using Garvora.Construct;
using Garvora.Lua;
using Garvora.View;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Protocol;
using UnityEngine;
using XLua;

[LuaCallCSharp(GenFlag.No)]
public class GameDataManager : SimpleSingleton<GameDataManager>
{
	/// <summary>
	/// Callback from the latest FetchData. It runs and is cleared once fetching finishes, or stays
	/// pending while the choose-data panel is open.
	/// </summary>
	private System.Action _onFinishFetchData;

	/// <summary>
	/// Server response held between ShowChooseData and ChooseWebData.
	/// </summary>
	private LoginResponse _downloadResponse;

	/// <summary>
	/// Delay passed to TimerUtility for each send-data check; CheckSendData re-arms with this same
	/// value every time.
	/// </summary>
	private float _checkSendDataTimer = 60f;

	/// <summary>
	/// Mail ids included in the in-flight save, so success removes only those, and ids read after
	/// the send stay queued for the next one.
	/// </summary>
	private List<int> _sentMailRead = new List<int>();

	/// <summary>
	/// Copies of the managers' change flags taken at send time. They keep HasUnsentData true until
	/// the save succeeds, and RestoreDataFlag merges them back on failure.
	/// </summary>
	private bool _sentUserChanged;

	private bool _sentQuestChanged;

	private bool _sentRepairChanged;

	public void FetchData(System.Action onFinish = null)
	{
		// Only the most recent callback is kept, so a second call before the reply replaces the
		// first.
		_onFinishFetchData = onFinish;
		byte[] buffer = GenerateLoginInfo().ToByteArray();
		NetworkManager.Instance.PostData(buffer, "fetchUserData", OnResponseFetchData, false);
	}

	private void OnResponseFetchData(PostResponseType responseType, byte[] data)
	{
		UnityEngine.Debug.Log("On Response Fetch Data " + responseType);
		switch (responseType)
		{
		case PostResponseType.Success:
		{
			LoginResponse loginResponse = LoginResponse.Parser.ParseFrom(data);
			InitFetchedUserData(loginResponse);
			break;
		}
		case PostResponseType.Error:
			UnityEngine.Debug.Log("response error");
			if (_onFinishFetchData != null)
			{
				_onFinishFetchData();
				_onFinishFetchData = null;
			}
			break;
		}
	}

	private void InitFetchedUserData(LoginResponse loginResponse)
	{
		// Cleared only when the player must pick between local and server data; the callback then
		// waits for that choice instead of running here.
		bool finishNow = true;
		switch (loginResponse.ReturnCode)
		{
		// The server copy wins outright: all three managers are overwritten whatever device sent
		// the request.
		case Code.ForceServerData:
			OverwriteGameData(loginResponse);
			MailManager.Instance.UpdateMailDataList(loginResponse.Mails);
			break;
		case Code.SuccessNoData:
			UnityEngine.Debug.Log("loginresponse success without data ");
			// The UDID is adopted only if the server last saw this same device.
			if (loginResponse.RecentDeviceId == DeviceUtility.GetDeviceId())
			{
				SimpleSingleton<UserInfoManager>.Instance.Info.UDID = loginResponse.UDID;
				SimpleSingleton<UserInfoManager>.Instance.Info.SaveUDID();
				UnityEngine.Debug.LogError("get UDID" + loginResponse.UDID);
			}
			MailManager.Instance.UpdateMailDataList(loginResponse.Mails);
			break;
		case Code.SuccessWithData:
			UnityEngine.Debug.Log("loginresponse success with data ");
			UnityEngine.Debug.Log("get UDID" + loginResponse.UDID);
			SimpleSingleton<UserInfoManager>.Instance.Info.ABTestId = loginResponse.ABTestId;
			// On the same device the server copy is taken silently. On a different device with
			// user data the player is asked first, and on a different device without user data the
			// local state is kept.
			if (loginResponse.RecentDeviceId == DeviceUtility.GetDeviceId())
			{
				OverwriteGameData(loginResponse);
			}
			else if (loginResponse.UData != null)
			{
				ShowChooseData(loginResponse);
				finishNow = false;
			}
			MailManager.Instance.UpdateMailDataList(loginResponse.Mails);
			break;
		// Unknown codes change nothing but still let the callback run below.
		default:
			UnityEngine.Debug.Log("loginresponse error ");
			break;
		}
		if (finishNow && _onFinishFetchData != null)
		{
			_onFinishFetchData();
			_onFinishFetchData = null;
		}
	}

	public void SendData()
	{
		if (NetworkUtility.IsConnectInternet())
		{
			// The request is serialized before the flags are reset, so it holds the data whose
			// changes are being marked as sent.
			byte[] buffer = GenerateDataRequest(SimpleSingleton<UserInfoManager>.Instance.GetLoginId()).ToByteArray();
			_sentMailRead.Clear();
			foreach (int item in SimpleSingleton<UserInfoManager>.Instance.Info.MailReadList)
			{
				_sentMailRead.Add(item);
			}
			// OR keeps a flag set by an earlier unacknowledged send. Example: a true user flag and
			// a false quest flag give _sentUserChanged true, and the reset then clears the manager
			// flags so later edits are tracked afresh.
			_sentUserChanged |= SimpleSingleton<UserInfoManager>.Instance.hasDataChanged;
			_sentQuestChanged |= SimpleSingleton<QuestManager>.Instance.hasDataChanged;
			_sentRepairChanged |= SimpleSingleton<RepairManager>.Instance.hasDataChanged;
			ResetDataFlag();
			NetworkManager.Instance.PostData(buffer, "saveUserData", OnRepSaveUserData, false);
		}
	}

	private void OnRepSaveUserData(PostResponseType responseType, byte[] data)
	{
		switch (responseType)
		{
		case PostResponseType.Success:
		{
			UnityEngine.Debug.Log("Save User Response");
			// Read-mail ids are dropped on any successful reply, even one without a body.
			foreach (int item in _sentMailRead)
			{
				SimpleSingleton<UserInfoManager>.Instance.Info.MailReadList.Remove(item);
			}
			_sentMailRead.Clear();
			if (data == null)
			{
				// A missing body counts as unacknowledged, so the sent flags go back to the
				// managers for the next send.
				RestoreDataFlag();
				break;
			}
			LoginResponse loginResponse = LoginResponse.Parser.ParseFrom(data);
			switch (loginResponse.ReturnCode)
			{
			case Code.SuccessNoData:
				UnityEngine.Debug.Log("Save Userdata success");
				break;
			// Server data replaces local data, and the flags are reset because the local state now
			// matches the server.
			case Code.ForceServerData:
				OverwriteGameData(loginResponse);
				MailManager.Instance.UpdateMailDataList(loginResponse.Mails);
				ResetDataFlag();
				break;
			}
			_sentUserChanged = _sentQuestChanged = _sentRepairChanged = false;
			break;
		}
		case PostResponseType.Error:
			UnityEngine.Debug.Log("Sava User Error");
			RestoreDataFlag();
			break;
		}
	}

	private void RestoreDataFlag()
	{
		// OR keeps changes made while the request was in flight. For example, a quest edited
		// during the post stays flagged, and the user flag sent with that post becomes true again.
		SimpleSingleton<UserInfoManager>.Instance.hasDataChanged |= _sentUserChanged;
		SimpleSingleton<QuestManager>.Instance.hasDataChanged |= _sentQuestChanged;
		SimpleSingleton<RepairManager>.Instance.hasDataChanged |= _sentRepairChanged;
		_sentUserChanged = _sentQuestChanged = _sentRepairChanged = false;
	}

	private LoginInfo GenerateLoginInfo()
	{
		LoginInfo loginInfo = new LoginInfo
		{
			LoginId = SimpleSingleton<UserInfoManager>.Instance.GetLoginId(),
			DeviceId = DeviceUtility.GetDeviceId(),
			Level = SimpleSingleton<UserInfoManager>.Instance.Info.Level,
			Gold = SimpleSingleton<UserInfoManager>.Instance.Gold,
			OsdkUserId = AthenaVariable.osdk_user_id
		};
		ListUtility.AddElementsToList<int>(loginInfo.MailRead, SimpleSingleton<UserInfoManager>.Instance.Info.MailReadList);
		return loginInfo;
	}

	public DataRequest GenerateDataRequest(string loginId)
	{
		DataRequest dataRequest = new DataRequest();
		dataRequest.LoginId = loginId;
		dataRequest.DeviceId = DeviceUtility.GetDeviceId();
		dataRequest.UDID = SimpleSingleton<UserInfoManager>.Instance.Info.UDID;
		dataRequest.QData = SimpleSingleton<QuestManager>.Instance.Data.GenerateProtoData();
		dataRequest.UData = SimpleSingleton<UserInfoManager>.Instance.Info.GenerateProtoData();
		// Repair entries are added in the dictionary's enumeration order, one proto record per
		// entry.
		Dictionary<string, RepairData>.Enumerator enumerator = SimpleSingleton<RepairManager>.Instance.RepairDataDict.GetEnumerator();
		while (enumerator.MoveNext())
		{
			dataRequest.RData.Add(SimpleSingleton<RepairManager>.Instance.GenerateRepairData(enumerator.Current.Value));
		}
		ListUtility.AddElementsToList<int>(dataRequest.MailRead, SimpleSingleton<UserInfoManager>.Instance.Info.MailReadList);
		return dataRequest;
	}

	public void OverwriteGameData(LoginResponse response)
	{
		SimpleSingleton<UserInfoManager>.Instance.Info.LoginId = response.LoginId;
		SimpleSingleton<UserInfoManager>.Instance.Info.UDID = response.UDID;
		SimpleSingleton<UserInfoManager>.Instance.Info.OverwriteUserInfo(response.UData);
		SimpleSingleton<QuestManager>.Instance.Data.OverwriteQuestData(response.QData);
		SimpleSingleton<RepairManager>.Instance.OverwriteRepairData(response.RData);
	}

	public void ShowChooseData(LoginResponse downloadResponse)
	{
		// Kept until ChooseWebData applies and clears it.
		_downloadResponse = downloadResponse;
		LuaTable uiParams = LuaManager.Instance.NewTable(false);
		LuaManager.OpenLuaPanel("ChooseData", uiParams);
		LuaManager.SafeDisposeLuaTable(ref uiParams);
	}

	public void ChooseWebData()
	{
		// Does nothing when no response is pending, so repeated calls apply the server data at
		// most once.
		if (_downloadResponse != null)
		{
			OverwriteGameData(_downloadResponse);
			_downloadResponse = null;
		}
	}

	public bool HasUnsentData()
	{
		bool result = false;
		// In-flight changes count as unsent until the save is acknowledged.
		if (SimpleSingleton<UserInfoManager>.Instance.hasDataChanged || SimpleSingleton<QuestManager>.Instance.hasDataChanged || SimpleSingleton<RepairManager>.Instance.hasDataChanged || _sentUserChanged || _sentQuestChanged || _sentRepairChanged)
		{
			result = true;
		}
		return result;
	}

	public void ResetDataFlag()
	{
		SimpleSingleton<UserInfoManager>.Instance.hasDataChanged = false;
		SimpleSingleton<QuestManager>.Instance.hasDataChanged = false;
		SimpleSingleton<RepairManager>.Instance.hasDataChanged = false;
	}

	public void CheckSendData()
	{
		UnityEngine.Debug.Log("add send data timer");
		// Cancelling by name first keeps at most one pending check, however often this is called.
		TimerUtility.Instance.Cancel("SendDataTimer");
		TimerUtility.Instance.AddDelay("SendDataTimer", _checkSendDataTimer, OnCheckSendData, null);
	}

	private void OnCheckSendData()
	{
		if (HasUnsentData())
		{
			UnityEngine.Debug.Log("has unsend data");
			SendData();
		}
		// Re-arming after every check turns the single delay into a repeating loop.
		CheckSendData();
	}
}
