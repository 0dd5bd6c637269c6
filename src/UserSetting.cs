/*
 * Persists five user settings (two ints, two volume floats and a notification flag) through
 * RoninPlayerPref. Each setting has a backing field, a property that only reads or writes memory,
 * and Save, Init and Clear methods that write, read or delete one stored key. InitFromUserData,
 * SaveAllData and DeleteAllData run those methods for every setting. Property setters never
 * persist anything, so a caller must call a Save method after changing a value.
 */
using System;
using Garvora.Construct;

using TalbeDex;
using UnityEngine;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
[System.SerializableAttribute()]
public class UserSetting{
    public UserSetting(){
    }
    /// <summary>
    /// Every key is stored under this tag, and GetTag makes it the empty string for all instances,
    /// so every UserSetting object reads and writes the same entries.
    /// </summary>
    public string Tag {
        get{
            return GetTag();
        }
    }
    //UserSetting Style
    private int _Style;
    public int Style {
        get{
            return _Style;
        }
        set{
            _Style = value;
        }
    }
    public void SaveStyle(){
        // The key is the class name, two underscores and the property name; changing this string
        // leaves any value already stored under the old key unread.
        RoninPlayerPref.SaveInt(Tag, "UserSetting__Style", _Style);
    }
    private void InitStyle(){
        _Style = RoninPlayerPref.GetInt(Tag, "UserSetting__Style", 0);
    }
    public void ClearStyle(){
        // Deletes only the stored key; _Style keeps its value, so a later SaveStyle or SaveAllData
        // writes it back.
        RoninPlayerPref.DeleteInt(Tag, "UserSetting__Style");
    }
    
    //UserSetting PanKind
    private int _PanKind;
    public int PanKind {
        get{
            return _PanKind;
        }
        set{
            _PanKind = value;
        }
    }
    public void SavePanKind(){
        RoninPlayerPref.SaveInt(Tag, "UserSetting__PanKind", _PanKind);
    }
    private void InitPanKind(){
        _PanKind = RoninPlayerPref.GetInt(Tag, "UserSetting__PanKind", 0);
    }
    public void ClearPanKind(){
        RoninPlayerPref.DeleteInt(Tag, "UserSetting__PanKind");
    }
    /// <summary>
    /// Static, so one value is shared by all instances, and no Save, Init or Clear method reads or
    /// writes it.
    /// </summary>
    public static bool FreeSwitch = false;

    //UserSetting MusicVolume
    private float _MusicVolume = 1;
    public float MusicVolume {
        get{
            return _MusicVolume;
        }
        set{
            _MusicVolume = value;
        }
    }
    public void SaveMusicVolume(){
        RoninPlayerPref.SaveFloat(Tag, "UserSetting__MusicVolume", _MusicVolume);
    }
    private void InitMusicVolume(){
        // The fallback 1f equals the field initializer, so full volume is the value both before
        // loading and whenever this fallback is used.
        _MusicVolume = RoninPlayerPref.GetFloat(Tag, "UserSetting__MusicVolume", 1f);
    }
    public void ClearMusicVolume(){
        RoninPlayerPref.DeleteFloat(Tag, "UserSetting__MusicVolume");
    }
    
    //UserSetting SeVolume
    private float _SeVolume = 1;
    public float SeVolume {
        get{
            return _SeVolume;
        }
        set{
            _SeVolume = value;
        }
    }
    public void SaveSeVolume(){
        RoninPlayerPref.SaveFloat(Tag, "UserSetting__SeVolume", _SeVolume);
    }
    private void InitSeVolume(){
        _SeVolume = RoninPlayerPref.GetFloat(Tag, "UserSetting__SeVolume", 1f);
    }
    public void ClearSeVolume(){
        RoninPlayerPref.DeleteFloat(Tag, "UserSetting__SeVolume");
    }
    
    //UserSetting IsNotificationOn
    private bool _IsNotificationOn = true;
    public bool IsNotificationOn {
        get{
            return _IsNotificationOn;
        }
        set{
            _IsNotificationOn = value;
        }
    }
    public void SaveIsNotificationOn(){
        RoninPlayerPref.SaveBool(Tag, "UserSetting__IsNotificationOn", _IsNotificationOn);
    }
    private void InitIsNotificationOn(){
        // Notifications default to on in both the initializer and this fallback.
        _IsNotificationOn = RoninPlayerPref.GetBool(Tag, "UserSetting__IsNotificationOn", true);
    }
    public void ClearIsNotificationOn(){
        RoninPlayerPref.DeleteBool(Tag, "UserSetting__IsNotificationOn");
    }
    
    public void InitFromUserData(){
        InitStyle();
        InitPanKind();
        InitMusicVolume();
        InitSeVolume();
        InitIsNotificationOn();
    }
    public void SaveAllData(){
        SaveStyle();
        SavePanKind();
        SaveMusicVolume();
        SaveSeVolume();
        SaveIsNotificationOn();
    }
    public void DeleteAllData(){
        ClearStyle();
        ClearPanKind();
        ClearMusicVolume();
        ClearSeVolume();
        ClearIsNotificationOn();
    }
    
    /// <summary>
    /// Has no body; stored values are loaded only by InitFromUserData.
    /// </summary>
    public void Init(){
    }
    
    private string GetTag(){
        return string.Empty;
    }
}
