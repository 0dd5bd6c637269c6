/*
 * Keeps the mailbox for Lua screens: server mails are stored in a dictionary by id, and a parallel
 * list keeps their arrival order, so every change must update both. FetchMail posts the user's
 * UDID, and OnResponseFetchMail feeds the returned mails into UpdateMailDataList and notifies Lua.
 * ReadMail grants a mail's items, records it as read, saves that record and drops the mail, so
 * that mail is never added again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Protocol;
using Garvora.Lua;
using XLua;
using Garvora.Construct;
using Google.Protobuf;

/// <summary>
/// 邮件对象管理器
/// </summary>
[LuaCallCSharp (GenFlag.No)]
public class MailManager : SimpleSingleton<MailManager>
{


    #region 对象容器

    /// <summary>
    /// 储存邮箱内的邮件数据对象的容器
    /// </summary>
    private Dictionary<int, MailData> _mailDataList = new Dictionary<int, MailData>();

    /// <summary>
    /// Returns the live order list, so callers see later additions and removals and can change it
    /// directly.
    /// </summary>
    public List<int> MailDataKeys {
        get {
            return _mailDataKeys;
        }
    }

    /// <summary>
    /// 用来保存邮箱内邮件的当前顺序
    /// </summary>
    private List<int> _mailDataKeys = new List<int>();

    #endregion

    #region 服务器通信


    
    
    /// <summary>
    /// 监听服务器推送的邮件列表
    /// </summary>
    /// <param name="list"></param>
    public void UpdateMailDataList(IList<MailData> list)
    {
        Debug.Log ("update mails");
        // A null list is ignored. Mails already held or already recorded as read are skipped, and
        // the rest are appended in the order received, so ids 5, 3, 5 leave the keys 5, 3.
        if (list == null) {
            return;
        }
        for (int i = 0; i < list.Count; i++) {

            int id = list [i].Id;
            if (_mailDataList.ContainsKey (id))
                continue;
            if (SimpleSingleton<UserInfoManager>.Instance.Info.MailReadList.Contains (id))
                continue;
            
            _mailDataList.Add (id, list [i]);
            _mailDataKeys.Add (id);
        }
    }

    /// <summary>
    /// 通过Lua获得邮箱邮件的ID顺序列表
    /// </summary>
    /// <returns></returns>
    public List<int> GetMailIds()
    {
        return _mailDataKeys;
    }

    /// <summary>
    /// 根据id索引邮箱里的特定邮件的数据
    /// </summary>
    /// <param name="mailId"></param>
    /// <returns></returns>
    public MailData GetMailById(int mailId)
    {
        if(_mailDataList.ContainsKey(mailId))
        {
            return _mailDataList[mailId];
        }
        return null;
    }

    /// <summary>
    /// 通过Lua主动获取邮箱内的邮件
    /// </summary>
    public void FetchMail() {
        // Without a stored UDID, no request is sent.
        if (!SimpleSingleton<UserInfoManager>.Instance.HasUdidRecord ()) {
            return;
        }
        CommonRequest request = new CommonRequest ();
        request.UDID = SimpleSingleton<UserInfoManager>.Instance.Info.UDID;
        NetworkManager.Instance.PostData (request.ToByteArray(), "fetchMail", this.OnResponseFetchMail, false);
    }

    /// <summary>
    /// Protobuf回调处理函数
    /// </summary>
    /// <param name="responseType"></param>
    /// <param name="data"></param>
    private void OnResponseFetchMail(PostResponseType responseType , byte[] data)
    {
        switch (responseType) {
            case PostResponseType.Success:
                ResponseMail responseMail = ResponseMail.Parser.ParseFrom (data);
                // Only SuccessWithData changes the mailbox and fires OnMailChanged; any other
                // return code or an error response leaves it unchanged.
                if (responseMail.ReturnCode == Code.SuccessWithData) {
                    Debug.Log ("response fetch mails with data");
                    UpdateMailDataList (responseMail.Mails);
                    LuaManager.FireLuaEvent ("OnMailChanged", null);
                }
                break;
            case PostResponseType.Error:
                // 服务器处理失败
                Debug.Log ("response error");
                break;
            default:
                break;
        }
    }

   

    /// <summary>
    /// 阅读邮件
    /// </summary>
    /// <param name="mailId"></param>
    public void ReadMail(int mailId) {
        // Items are granted before the mail is removed, because ReceiveItems reads the mail from
        // the dictionary; the id then joins the saved read list so later server pushes skip it.
        if (_mailDataList.ContainsKey (mailId)) {
            ReceiveItems (mailId);
            SimpleSingleton<UserInfoManager>.Instance.AddMailRead (mailId);
            SimpleSingleton<UserInfoManager>.Instance.Info.SaveMailReadList ();
            _mailDataList.Remove (mailId);
        }
        // The key is dropped from the order list even when the dictionary held no such mail.
        if (_mailDataKeys.Contains (mailId)) {
            _mailDataKeys.Remove (mailId);
        }

    }

    /// <summary>
    /// 删除已阅读的邮件
    /// </summary>
    /// <param name="mailId"></param>
    public void DeleteMail(int mailId) {
        // Only mails whose IsRead flag is set are removed, and both containers are updated
        // together.
        if (_mailDataList.ContainsKey (mailId) && _mailDataList[mailId].IsRead ) {
            _mailDataList.Remove (mailId);
            _mailDataKeys.Remove (mailId);
        }
    }

    /// <summary>
    /// 领取未领取的道具奖励，此方法对接lua代码
    /// </summary>
    /// <param name="mailId"></param>
    public void ReceiveItems(int mailId)
    {
        // HasItemBonus indexes the dictionary directly, so mailId must be present. After every
        // item is granted, Lua receives OnMainInfoChanged with the current Gold and Star totals,
        // and the temporary table is released.
        if (HasItemBonus(mailId)) {
            for (int i = 0; i < _mailDataList [mailId].Items.Count; i++) {
                SimpleSingleton<UserInfoManager>.Instance.AddItem (_mailDataList [mailId].Items [i].ItemId, _mailDataList [mailId].Items [i].Quantity);
            }
            LuaTable data = LuaManager.Instance.NewTable (false);
            data.Set<string, int> ("Gold", SimpleSingleton<UserInfoManager>.Instance.Gold);
            data.Set<string, int> ("Star", SimpleSingleton<UserInfoManager>.Instance.Star);
            LuaManager.FireLuaEvent ("OnMainInfoChanged", data);
            LuaManager.SafeDisposeLuaTable (ref data);
        }
    }

    /// <summary>
    /// 一次性领取全部的可领取道具
    /// </summary>

    public void ReceiveAllItems()
    {
        // Walks backward because ReadMail removes the key from this same list, which would shift
        // the entries ahead of a forward loop; mails without items stay in the mailbox.
        for (int i = MailDataKeys.Count - 1; i >= 0; i--) {
            if (HasItemBonus (MailDataKeys [i])) {
                ReadMail (MailDataKeys [i]);
            }
        }
        
    }

    /// <summary>
    /// 查询某邮件是否有未领取的道具奖励
    /// </summary>
    /// <returns><c>true</c>, if item bonus was hased, <c>false</c> otherwise.</returns>
    /// <param name="mailId">Mail identifier.</param>
    private bool HasItemBonus(int mailId)
    {
        // True only when the mail has at least one item entry; a null or empty item list counts as
        // none.
        return _mailDataList [mailId].Items != null && _mailDataList [mailId].Items.Count > 0;
    }




    #endregion 

}
