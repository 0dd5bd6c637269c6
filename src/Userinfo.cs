/*
 * Holds a player's persisted profile, nineteen values ranging from name and progress to item, mail
 * and bonus-level lists, each saved through RoninPlayerPref under its own key. Each value has a
 * memory-only property plus Save, Init and Clear methods, and InitFromUserData, SaveAllData and
 * DeleteAllData call these for every value in the same order. GenerateProtoData copies part of the
 * profile into a Protocol.ProtoUserData, and OverwriteUserInfo takes one back, replaces those same
 * fields and then saves everything. Values the proto does not carry, such as LoginId, UDID or
 * ABTestId, keep their local state across such a round trip.
 */
using System;
using System.Collections.Generic;
using Garvora.Construct;
using Garvora;

using TalbeDex;
using UnityEngine;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
[System.SerializableAttribute()]
public class UserInfo{
    public UserInfo(){
    }
    /// <summary>
    /// All keys use this tag, and GetTag returns it as the empty string, so every instance reads
    /// and writes the same stored entries.
    /// </summary>
    public string Tag {
        get{
            return GetTag();
        }
    }
    //UserInfo UserName
    private string _UserName = "Name";
    public string UserName {
        get{
            return _UserName;
        }
        set{
            _UserName = value;
        }
    }
    public void SaveUserName(){
        // The key is the class name, two underscores and the property name; changing a key string
        // orphans data already stored under the old one.
        RoninPlayerPref.SaveString(Tag, "UserInfo__UserName", _UserName);
    }
    private void InitUserName(){
        // The fallback "Name" equals the field initializer, so an unloaded instance and a load
        // using the fallback show the same name.
        _UserName = RoninPlayerPref.GetString(Tag, "UserInfo__UserName", "Name");
    }
    public void ClearUserName(){
        RoninPlayerPref.DeleteString(Tag, "UserInfo__UserName");
    }
    
    //UserInfo Chapter
    private string _Chapter = "CH_Guestroom";
    public string Chapter {
        get{
            return _Chapter;
        }
        set{
            _Chapter = value;
        }
    }
    public void SaveChapter(){
        RoninPlayerPref.SaveString(Tag, "UserInfo__Chapter", _Chapter);
    }
    private void InitChapter(){
        _Chapter = RoninPlayerPref.GetString(Tag, "UserInfo__Chapter", "CH_Guestroom");
    }
    public void ClearChapter(){
        RoninPlayerPref.DeleteString(Tag, "UserInfo__Chapter");
    }
    
    //UserInfo Level
    private int _Level = 1;
    public int Level {
        get{
            return _Level;
        }
        set{
            _Level = value;
        }
    }
    public void SaveLevel(){
        RoninPlayerPref.SaveInt(Tag, "UserInfo__Level", _Level);
    }
    private void InitLevel(){
        // Level starts at 1 rather than 0, both here and in the field initializer.
        _Level = RoninPlayerPref.GetInt(Tag, "UserInfo__Level", 1);
    }
    public void ClearLevel(){
        RoninPlayerPref.DeleteInt(Tag, "UserInfo__Level");
    }
    
    //UserInfo Day
    private int _Day;
    public int Day {
        get{
            return _Day;
        }
        set{
            _Day = value;
        }
    }
    public void SaveDay(){
        RoninPlayerPref.SaveInt(Tag, "UserInfo__Day", _Day);
    }
    private void InitDay(){
        _Day = RoninPlayerPref.GetInt(Tag, "UserInfo__Day", 0);
    }
    public void ClearDay(){
        RoninPlayerPref.DeleteInt(Tag, "UserInfo__Day");
    }
    
    //UserInfo LifeRecoverStartTime
    private int _LifeRecoverStartTime;
    public int LifeRecoverStartTime {
        get{
            return _LifeRecoverStartTime;
        }
        set{
            _LifeRecoverStartTime = value;
        }
    }
    public void SaveLifeRecoverStartTime(){
        RoninPlayerPref.SaveInt(Tag, "UserInfo__LifeRecoverStartTime", _LifeRecoverStartTime);
    }
    private void InitLifeRecoverStartTime(){
        _LifeRecoverStartTime = RoninPlayerPref.GetInt(Tag, "UserInfo__LifeRecoverStartTime", 0);
    }
    public void ClearLifeRecoverStartTime(){
        RoninPlayerPref.DeleteInt(Tag, "UserInfo__LifeRecoverStartTime");
    }
    
    //UserInfo ItemDataList
	private List<UserItemData> _ItemDataList = new List<UserItemData>();
    /// <summary>
    /// The setter replaces the list object, so code that still holds the old reference keeps seeing
    /// the old contents.
    /// </summary>
    public List<UserItemData> ItemDataList {
        get{
            return _ItemDataList;
        }
        set{
            _ItemDataList = value;
        }
    }
    public void SaveItemDataList(){
        // Saved as an object list with the element type UserItemData given explicitly; the Init
        // and Clear methods must use the same type and key.
        RoninPlayerPref.SaveObjectList<UserItemData>(Tag, "UserInfo__ItemDataList", _ItemDataList);
    }
    private void InitItemDataList(){
        // Assigns a new list object, so any reference to ItemDataList taken before
        // InitFromUserData no longer points at the loaded items.
        _ItemDataList = RoninPlayerPref.GetObjectList<UserItemData>(Tag, "UserInfo__ItemDataList", new List<UserItemData>());
    }
    public void ClearItemDataList(){
        // Deletes only the stored list; the in-memory list keeps its items.
        RoninPlayerPref.DeleteObjectList<UserItemData>(Tag, "UserInfo__ItemDataList");
    }
    
    //UserInfo LoginId
    private string _LoginId = "dv_";
    public string LoginId {
        get{
            return _LoginId;
        }
        set{
            _LoginId = value;
        }
    }
    public void SaveLoginId(){
        RoninPlayerPref.SaveString(Tag, "UserInfo__LoginId", _LoginId);
    }
    private void InitLoginId(){
        _LoginId = RoninPlayerPref.GetString(Tag, "UserInfo__LoginId", "dv_");
    }
    public void ClearLoginId(){
        RoninPlayerPref.DeleteString(Tag, "UserInfo__LoginId");
    }
    
    //UserInfo UDID
    private string _UDID = "1";
    public string UDID {
        get{
            return _UDID;
        }
        set{
            _UDID = value;
        }
    }
    public void SaveUDID(){
        RoninPlayerPref.SaveString(Tag, "UserInfo__UDID", _UDID);
    }
    private void InitUDID(){
        _UDID = RoninPlayerPref.GetString(Tag, "UserInfo__UDID", "1");
    }
    public void ClearUDID(){
        RoninPlayerPref.DeleteString(Tag, "UserInfo__UDID");
    }
    
    //UserInfo HasLoginFb
    private bool _HasLoginFb;
    public bool HasLoginFb {
        get{
            return _HasLoginFb;
        }
        set{
            _HasLoginFb = value;
        }
    }
    public void SaveHasLoginFb(){
        RoninPlayerPref.SaveBool(Tag, "UserInfo__HasLoginFb", _HasLoginFb);
    }
    private void InitHasLoginFb(){
        _HasLoginFb = RoninPlayerPref.GetBool(Tag, "UserInfo__HasLoginFb", false);
    }
    public void ClearHasLoginFb(){
        RoninPlayerPref.DeleteBool(Tag, "UserInfo__HasLoginFb");
    }
    
    //UserInfo IsNewUser
    private bool _IsNewUser = true;
    public bool IsNewUser {
        get{
            return _IsNewUser;
        }
        set{
            _IsNewUser = value;
        }
    }
    public void SaveIsNewUser(){
        RoninPlayerPref.SaveBool(Tag, "UserInfo__IsNewUser", _IsNewUser);
    }
    private void InitIsNewUser(){
        _IsNewUser = RoninPlayerPref.GetBool(Tag, "UserInfo__IsNewUser", true);
    }
    public void ClearIsNewUser(){
        RoninPlayerPref.DeleteBool(Tag, "UserInfo__IsNewUser");
    }
    
    //UserInfo FailedTime
    private int _FailedTime;
    public int FailedTime {
        get{
            return _FailedTime;
        }
        set{
            _FailedTime = value;
        }
    }
    public void SaveFailedTime(){
        RoninPlayerPref.SaveInt(Tag, "UserInfo__FailedTime", _FailedTime);
    }
    private void InitFailedTime(){
        _FailedTime = RoninPlayerPref.GetInt(Tag, "UserInfo__FailedTime", 0);
    }
    public void ClearFailedTime(){
        RoninPlayerPref.DeleteInt(Tag, "UserInfo__FailedTime");
    }
    
    //UserInfo MailReadList
	private List<int> _MailReadList = new List<int>();
    public List<int> MailReadList {
        get{
            return _MailReadList;
        }
        set{
            _MailReadList = value;
        }
    }
    public void SaveMailReadList(){
        RoninPlayerPref.SaveObjectList<int>(Tag, "UserInfo__MailReadList", _MailReadList);
    }
    private void InitMailReadList(){
        _MailReadList = RoninPlayerPref.GetObjectList<int>(Tag, "UserInfo__MailReadList", new List<int>());
    }
    public void ClearMailReadList(){
        RoninPlayerPref.DeleteObjectList<int>(Tag, "UserInfo__MailReadList");
    }
    
    //UserInfo FinishedTutorial
    private int[] _FinishedTutorial;
    /// <summary>
    /// The field has no initializer, so FinishedTutorial is null until it is loaded or set, and the
    /// Init fallback is also null; GenerateProtoData checks for this case.
    /// </summary>
    public int[] FinishedTutorial {
        get{
            return _FinishedTutorial;
        }
        set{
            _FinishedTutorial = value;
        }
    }
    public void SaveFinishedTutorial(){
        // Stored with SaveObject as one whole int[], unlike the other collections, which use the
        // object-list calls.
        RoninPlayerPref.SaveObject<int[]>(Tag, "UserInfo__FinishedTutorial", _FinishedTutorial);
    }
    private void InitFinishedTutorial(){
        _FinishedTutorial = RoninPlayerPref.GetObject<int[]>(Tag, "UserInfo__FinishedTutorial", null);
    }
    public void ClearFinishedTutorial(){
        RoninPlayerPref.DeleteObject<int[]>(Tag, "UserInfo__FinishedTutorial");
    }
    
    //UserInfo UnhandledOrderId
    private string _UnhandledOrderId = string.Empty;
    public string UnhandledOrderId {
        get{
            return _UnhandledOrderId;
        }
        set{
            _UnhandledOrderId = value;
        }
    }
    public void SaveUnhandledOrderId(){
        RoninPlayerPref.SaveString(Tag, "UserInfo__UnhandledOrderId", _UnhandledOrderId);
    }
    private void InitUnhandledOrderId(){
        _UnhandledOrderId = RoninPlayerPref.GetString(Tag, "UserInfo__UnhandledOrderId", string.Empty);
    }
    public void ClearUnhandledOrderId(){
        RoninPlayerPref.DeleteString(Tag, "UserInfo__UnhandledOrderId");
    }
    
    //UserInfo BonusLevelUnlocked
	private List<string> _BonusLevelUnlocked = new List<string>();
    public List<string> BonusLevelUnlocked {
        get{
            return _BonusLevelUnlocked;
        }
        set{
            _BonusLevelUnlocked = value;
        }
    }
    public void SaveBonusLevelUnlocked(){
        RoninPlayerPref.SaveObjectList<string>(Tag, "UserInfo__BonusLevelUnlocked", _BonusLevelUnlocked);
    }
    private void InitBonusLevelUnlocked(){
        _BonusLevelUnlocked = RoninPlayerPref.GetObjectList<string>(Tag, "UserInfo__BonusLevelUnlocked", new List<string>());
    }
    public void ClearBonusLevelUnlocked(){
        RoninPlayerPref.DeleteObjectList<string>(Tag, "UserInfo__BonusLevelUnlocked");
    }
    
    //UserInfo BonusLevelFinished
	private List<string> _BonusLevelFinished = new List<string>();
    public List<string> BonusLevelFinished {
        get{
            return _BonusLevelFinished;
        }
        set{
            _BonusLevelFinished = value;
        }
    }
    public void SaveBonusLevelFinished(){
        RoninPlayerPref.SaveObjectList<string>(Tag, "UserInfo__BonusLevelFinished", _BonusLevelFinished);
    }
    private void InitBonusLevelFinished(){
        _BonusLevelFinished = RoninPlayerPref.GetObjectList<string>(Tag, "UserInfo__BonusLevelFinished", new List<string>());
    }
    public void ClearBonusLevelFinished(){
        RoninPlayerPref.DeleteObjectList<string>(Tag, "UserInfo__BonusLevelFinished");
    }
    
    //UserInfo InfiniteLifeStartTime
    private int _InfiniteLifeStartTime;
    public int InfiniteLifeStartTime {
        get{
            return _InfiniteLifeStartTime;
        }
        set{
            _InfiniteLifeStartTime = value;
        }
    }
    public void SaveInfiniteLifeStartTime(){
        RoninPlayerPref.SaveInt(Tag, "UserInfo__InfiniteLifeStartTime", _InfiniteLifeStartTime);
    }
    private void InitInfiniteLifeStartTime(){
        _InfiniteLifeStartTime = RoninPlayerPref.GetInt(Tag, "UserInfo__InfiniteLifeStartTime", 0);
    }
    public void ClearInfiniteLifeStartTime(){
        RoninPlayerPref.DeleteInt(Tag, "UserInfo__InfiniteLifeStartTime");
    }
    
    //UserInfo InfiniteLifeDuration
    private int _InfiniteLifeDuration;
    public int InfiniteLifeDuration {
        get{
            return _InfiniteLifeDuration;
        }
        set{
            _InfiniteLifeDuration = value;
        }
    }
    public void SaveInfiniteLifeDuration(){
        RoninPlayerPref.SaveInt(Tag, "UserInfo__InfiniteLifeDuration", _InfiniteLifeDuration);
    }
    private void InitInfiniteLifeDuration(){
        _InfiniteLifeDuration = RoninPlayerPref.GetInt(Tag, "UserInfo__InfiniteLifeDuration", 0);
    }
    public void ClearInfiniteLifeDuration(){
        RoninPlayerPref.DeleteInt(Tag, "UserInfo__InfiniteLifeDuration");
    }
    
    //UserInfo ABTestId
    private int _ABTestId;
    public int ABTestId {
        get{
            return _ABTestId;
        }
        set{
            _ABTestId = value;
        }
    }
    public void SaveABTestId(){
        RoninPlayerPref.SaveInt(Tag, "UserInfo__ABTestId", _ABTestId);
    }
    private void InitABTestId(){
        _ABTestId = RoninPlayerPref.GetInt(Tag, "UserInfo__ABTestId", 0);
    }
    public void ClearABTestId(){
        RoninPlayerPref.DeleteInt(Tag, "UserInfo__ABTestId");
    }
    
    /// <summary>
    /// Loads all nineteen values; each Init replaces its field, and list fields receive new list
    /// objects.
    /// </summary>
    public void InitFromUserData(){
        InitUserName();
        InitChapter();
        InitLevel();
        InitDay();
        InitLifeRecoverStartTime();
        InitItemDataList();
        InitLoginId();
        InitUDID();
        InitHasLoginFb();
        InitIsNewUser();
        InitFailedTime();
        InitMailReadList();
        InitFinishedTutorial();
        InitUnhandledOrderId();
        InitBonusLevelUnlocked();
        InitBonusLevelFinished();
        InitInfiniteLifeStartTime();
        InitInfiniteLifeDuration();
        InitABTestId();
    }
    /// <summary>
    /// Writes every value's current field, including ones never loaded, so calling it before
    /// InitFromUserData overwrites stored data with the initializer defaults.
    /// </summary>
    public void SaveAllData(){
        SaveUserName();
        SaveChapter();
        SaveLevel();
        SaveDay();
        SaveLifeRecoverStartTime();
        SaveItemDataList();
        SaveLoginId();
        SaveUDID();
        SaveHasLoginFb();
        SaveIsNewUser();
        SaveFailedTime();
        SaveMailReadList();
        SaveFinishedTutorial();
        SaveUnhandledOrderId();
        SaveBonusLevelUnlocked();
        SaveBonusLevelFinished();
        SaveInfiniteLifeStartTime();
        SaveInfiniteLifeDuration();
        SaveABTestId();
    }
    /// <summary>
    /// Removes every stored key but leaves all in-memory fields unchanged, so a SaveAllData after
    /// it writes the same values back.
    /// </summary>
    public void DeleteAllData(){
        ClearUserName();
        ClearChapter();
        ClearLevel();
        ClearDay();
        ClearLifeRecoverStartTime();
        ClearItemDataList();
        ClearLoginId();
        ClearUDID();
        ClearHasLoginFb();
        ClearIsNewUser();
        ClearFailedTime();
        ClearMailReadList();
        ClearFinishedTutorial();
        ClearUnhandledOrderId();
        ClearBonusLevelUnlocked();
        ClearBonusLevelFinished();
        ClearInfiniteLifeStartTime();
        ClearInfiniteLifeDuration();
        ClearABTestId();
    }
    
    /// <summary>
    /// Has no body; stored values are loaded only by InitFromUserData.
    /// </summary>
    public void Init(){
    }
    
    private string GetTag(){
        return string.Empty;
    }
    
    /// <summary>
    /// Builds a new proto from the scalar progress values, the items, both bonus-level lists and
    /// the tutorials. LoginId, UDID, HasLoginFb, FailedTime, MailReadList, UnhandledOrderId, the
    /// infinite-life values and ABTestId are not copied.
    /// </summary>
    public Protocol.ProtoUserData GenerateProtoData() {
        Protocol.ProtoUserData userData = new Protocol.ProtoUserData();
        
        userData.IsNewUser = IsNewUser;
        userData.Level = Level;
        userData.Chapter = Chapter;
        userData.Day = Day;
        userData.LifeRecoverStartTime = LifeRecoverStartTime;
        userData.UserName = UserName;
        // A null ItemDataList adds no items instead of throwing. Each UserItemData becomes one
        // Protocol.UserItem with its itemId and quantity, so two entries give two Items in the
        // same order.
        if(ItemDataList != null) {
            for(int i = 0;i < ItemDataList.Count; ++i) {
                userData.Items.Add(new Protocol.UserItem {
                    ItemId = ItemDataList[i].itemId,
                    Quantity = ItemDataList[i].quantity
                });
            }
        }
        // Passes the proto's list first and this instance's list second to
        // ListUtility.AddElementsToList; OverwriteUserInfo passes them in the reverse order.
        ListUtility.AddElementsToList(userData.BonusLevelUnlocked, BonusLevelUnlocked);
        ListUtility.AddElementsToList(userData.BonusLevelFinished, BonusLevelFinished);
        // FinishedTutorials is cleared before it is filled, and a null FinishedTutorial leaves it
        // empty.
        userData.FinishedTutorials.Clear();
        if (null != FinishedTutorial) {
            userData.FinishedTutorials.AddRange(FinishedTutorial);
        }
        return userData;
    }
    
    /// <summary>
    /// Does nothing, and saves nothing, when userData is null.
    /// </summary>
    public void OverwriteUserInfo(Protocol.ProtoUserData userData) {
        if(userData != null) {
            UserName = userData.UserName;
            Level = userData.Level;
            Chapter = userData.Chapter;
            Day = userData.Day;
            LifeRecoverStartTime = userData.LifeRecoverStartTime;
            // ItemDataList, BonusLevelUnlocked and BonusLevelFinished are cleared in place rather
            // than replaced. They must therefore be non-null here, and outside references to these
            // lists see the new contents.
            ItemDataList.Clear();
            IsNewUser = userData.IsNewUser;
            // A null Items collection leaves ItemDataList empty after the Clear above.
            if(userData.Items != null) {
                for (int i = 0;i < userData.Items.Count; ++i) {
                    Protocol.UserItem item = userData.Items[i];
                    ItemDataList.Add(new UserItemData {
                        itemId = item.ItemId,
                        quantity = item.Quantity
                    });
                }
            }
            BonusLevelUnlocked.Clear();
            ListUtility.AddElementsToList(BonusLevelUnlocked, userData.BonusLevelUnlocked);
            BonusLevelFinished.Clear();
            ListUtility.AddElementsToList(BonusLevelFinished, userData.BonusLevelFinished);
            // Reset to null first so that a proto with null FinishedTutorials leaves no stale
            // array. Otherwise a fresh array sized to the count is filled from index 0; for
            // example, three tutorials 2, 5 and 9 give an int[3] holding 2, 5, 9.
            FinishedTutorial = null;
            if(userData.FinishedTutorials != null) {
                FinishedTutorial = new int[userData.FinishedTutorials.Count];
                userData.FinishedTutorials.CopyTo(FinishedTutorial, 0);
            }
            // Persists every value, so fields the proto does not carry are written back unchanged
            // from their current in-memory values.
            SaveAllData();
        }
    }
}
