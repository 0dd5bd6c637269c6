#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbd = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protocol {

  /// <summary>Holder for reflection information generated from LoginAccount.proto</summary>
  public static class LoginAccountReflection {
    #region Descriptor
    /// <summary>
    /// Set only inside the static constructor. C# runs that constructor before any static member of
    /// the class is first used, so the Descriptor getter never sees this field unset. If building
    /// the descriptor throws, every later access to the class fails with a
    /// TypeInitializationException instead.
    /// </summary>
    private static pbd::FileDescriptor descriptor;

    /// <summary>File descriptor for LoginAccount.proto</summary>
    public static pbd::FileDescriptor Descriptor {
      get { return descriptor; }
    }

    /// <summary>
    /// Runs the decoding and registration exactly once, the first time LoginAccountReflection is
    /// touched, for example when UserItem.Descriptor is first read. Reading UserItem.Parser and
    /// QuestInfo.Parser below forces their static parser fields to be set up first. Setting up
    /// those fields only builds a factory and does not read Descriptor.
    /// </summary>
    static LoginAccountReflection() {
      // The concatenated pieces form one Base64 string, split only to keep source lines short.
      // Changing any single character alters the decoded schema bytes or makes FromBase64String
      // throw a FormatException. The resulting byte array is passed only to FromGeneratedCode and
      // is not kept.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChJMb2dpbkFjY291bnQucHJvdG8SCFByb3RvY29sIiwKCFVzZXJJdGVtEg4K",
            "Bkl0ZW1JZBgBIAEoBRIQCghRdWFudGl0eRgCIAEoBSKFAQoJUXVlc3RJbmZv",
            "Eg0KBUluZGV4GAEgASgFEhAKCE5ld0luZGV4GAIgASgFEg8KB1F1ZXN0SUQY",
            "AyABKAkSEQoJSXNTaG93aW5nGAQgASgIEhQKDElzRGVzdHJveWluZxgFIAEo",
            "CBIdChVDaGFpblF1ZXN0RmluaXNoSW5kZXgYBiABKAUioAIKDVByb3RvVXNl",
            "ckRhdGESDQoFTGV2ZWwYASABKAUSDwoHQ2hhcHRlchgCIAEoCRIMCgRTdGFy",
            "GAMgASgFEgwKBEdvbGQYBCABKAUSDQoFSGVhcnQYBSABKAUSCwoDRGF5GAYg",
            "ASgFEhwKFExpZmVSZWNvdmVyU3RhcnRUaW1lGAcgASgFEiEKBWl0ZW1zGAgg",
            "AygLMhIuUHJvdG9jb2wuVXNlckl0ZW0SEAoIVXNlck5hbWUYCSABKAkSGQoR",
            "RmluaXNoZWRUdXRvcmlhbHMYCiADKAUSGgoSQm9udXNMZXZlbFVubG9ja2Vk",
            "GAsgAygJEhoKEkJvbnVzTGV2ZWxGaW5pc2hlZBgMIAMoCRIRCglJc05ld1Vz",
            "ZXIYDSABKAgi6QEKDlByb3RvUXVlc3REYXRhEhkKEURheVByb2dyZXNzUmVu",
            "ZGVyGAEgASgCEhgKEERheVByb2dyZXNzTG9naWMYAiABKAISFQoNUXVlc3RG",
            "aW5pc2hlZBgDIAMoCRIXCg9RdWVzdFByb2Nlc3NpbmcYBCADKAkSFgoOSXNE",
            "YXlQcml6ZVVzZWQYBSABKAgSGwoTU2NyZWVucGxheUludGVycnVwdBgGIAEo",
            "CRInCgpRdWVzdFN0YXRzGAcgAygLMhMuUHJvdG9jb2wuUXVlc3RJbmZvEhQK",
            "DE1lbW9yeVBpZWNlcxgIIAMoBSJHCg9Qcm90b1JlcGFpckRhdGESEAoIUmVw",
            "YWlySUQYASABKAkSEQoJTGFzdEluZGV4GAIgASgFEg8KB0J1eUZsYWcYAyAD",
            "KAgicQoJTG9naW5JbmZvEg8KB0xvZ2luSWQYASABKAkSEAoIRGV2aWNlSWQY",
            "AiABKAkSDQoFTGV2ZWwYAyABKAUSDAoER29sZBgEIAEoBRIQCghNYWlsUmVh",
            "ZBgFIAMoBRISCgpPc2RrVXNlcklkGAYgASgJIssBCgtEYXRhUmVxdWVzdBIM",
            "CgRVRElEGAEgASgJEhAKCERldmljZUlkGAIgASgJEg8KB0xvZ2luSWQYAyAB",
            "KAkSJgoFVURhdGEYBCABKAsyFy5Qcm90b2NvbC5Qcm90b1VzZXJEYXRhEicK",
            "BVFEYXRhGAUgASgLMhguUHJvdG9jb2wuUHJvdG9RdWVzdERhdGESEAoITWFp",
            "bFJlYWQYBiADKAUSKAoFUkRhdGEYByADKAsyGS5Qcm90b2NvbC5Qcm90b1Jl",
            "cGFpckRhdGEimgIKDUxvZ2luUmVzcG9uc2USIgoKUmV0dXJuQ29kZRgBIAEo",
            "DjIOLlByb3RvY29sLkNvZGUSFgoOUmVjZW50RGV2aWNlSWQYAiABKAkSDAoE",
            "VURJRBgDIAEoCRImCgVVRGF0YRgEIAEoCzIXLlByb3RvY29sLlByb3RvVXNl",
            "ckRhdGESJwoFUURhdGEYBSABKAsyGC5Qcm90b2NvbC5Qcm90b1F1ZXN0RGF0",
            "YRIPCgdMb2dpbklkGAYgASgJEiEKBU1haWxzGAcgAygLMhIuUHJvdG9jb2wu",
            "TWFpbERhdGESEAoIQUJUZXN0SWQYCCABKAUSKAoFUkRhdGEYCSADKAsyGS5Q",
            "cm90b2NvbC5Qcm90b1JlcGFpckRhdGEi0gEKCE1haWxEYXRhEhAKCE5lZWRQ",
            "dXNoGAEgASgIEgoKAklkGAIgASgFEg0KBVRpdGxlGAMgASgJEg4KBlNlbmRl",
            "chgEIAEoCRIPCgdDb250ZW50GAUgASgJEiEKBUl0ZW1zGAYgAygLMhIuUHJv",
            "dG9jb2wuVXNlckl0ZW0SDgoGSXNSZWFkGAcgASgIEgwKBGRhdGUYCCABKAkS",
            "DAoEdGltZRgJIAEoBRISCgpFeHBpcnlUaW1lGAogASgFEhUKDUdyZWV0aW5n",
            "V29yZHMYCyABKAkiQAoQVXNlclF1ZXN0aW9uRGF0YRIMCgRVRElEGAEgASgJ",
            "Eg8KB0NvbnRlbnQYAiABKAkSDQoFVGl0bGUYAyABKAkiHQoNQ29tbW9uUmVx",
            "dWVzdBIMCgRVRElEGAEgASgJIlUKDFJlc3BvbnNlTWFpbBIiCgpSZXR1cm5D",
            "b2RlGAEgASgOMg4uUHJvdG9jb2wuQ29kZRIhCgVNYWlscxgCIAMoCzISLlBy",
            "b3RvY29sLk1haWxEYXRhIigKEUF0aGVuYUxvZ2luVmVyaWZ5EhMKC0xvZ2lu",
            "VGlja2V0GAEgASgJIjoKFFJlc3BvbnNlQUxvZ2luVmVyaWZ5EiIKClJldHVy",
            "bkNvZGUYASABKA4yDi5Qcm90b2NvbC5Db2RlIj4KCFBheU9yZGVyEg8KB09y",
            "ZGVySWQYASABKAkSEQoJUHJvZHVjdElkGAIgASgJEg4KBkFtb3VudBgDIAEo",
            "BSI4Cg9BdGhlbmFQYXlSZXN1bHQSJQoJT3JkZXJJbmZvGAEgASgLMhIuUHJv",
            "dG9jb2wuUGF5T3JkZXIiXwoSUmVzcG9uc2VBUGF5UmVzdWx0EiIKClJldHVy",
            "bkNvZGUYASABKA4yDi5Qcm90b2NvbC5Db2RlEiUKCU9yZGVySW5mbxgCIAEo",
            "CzISLlByb3RvY29sLlBheU9yZGVyKo4CCgRDb2RlEgYKAk9LEAASEwoPU1VD",
            "Q0VTU19OT19EQVRBEAESFQoRU1VDQ0VTU19XSVRIX0RBVEEQAhIPCgtOT19Q",
            "T1NUX1JFURADEgwKCFJFQURfRVJSEAQSEQoNVU5NQVJTSEFMX0VSUhAFEg8K",
            "C01BUlNIQUxfRVJSEAYSDQoJVURJRF9OVUxMEAcSDwoLTk9fTkVXX0RBVEEQ",
            "CBIMCghJTkNSX0VSUhAJEhEKDVBBWV9OT19SRVNVTFQQChIPCgtQQVlfSU5W",
            "QUxJRBALEhEKDVBBWV9BUkNISUVWRUQQDBITCg9MT0dJTl9OT1RfTUFUQ0gQ",
            "DRIVChFGT1JDRV9TRVJWRVJfREFUQRAOYgZwcm90bzM="));
      // The empty array means the schema imports no other files. The outer GeneratedClrTypeInfo
      // registers the Code enum. Each inner entry names a message type, its static Parser and its
      // properties in field order, with null for oneofs, nested enums and nested types. The names
      // are used to find the C# properties by reflection, so they must match exactly. Entry order
      // must follow the message order in the encoded schema, because UserItem reads
      // MessageTypes[0] and QuestInfo reads MessageTypes[1].
      descriptor = pbd::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbd::FileDescriptor[] { },
          new pbd::GeneratedClrTypeInfo(new[] {typeof(global::Protocol.Code), }, new pbd::GeneratedClrTypeInfo[] {
            new pbd::GeneratedClrTypeInfo(typeof(global::Protocol.UserItem), global::Protocol.UserItem.Parser, new[]{ "ItemId", "Quantity" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::Protocol.QuestInfo), global::Protocol.QuestInfo.Parser, new[]{ "Index", "NewIndex", "QuestID", "IsShowing", "IsDestroying", "ChainQuestFinishIndex" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::Protocol.ProtoUserData), global::Protocol.ProtoUserData.Parser, new[]{ "Level", "Chapter", "Star", "Gold", "Heart", "Day", "LifeRecoverStartTime", "Items", "UserName", "FinishedTutorials", "BonusLevelUnlocked", "BonusLevelFinished", "IsNewUser" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::Protocol.ProtoQuestData), global::Protocol.ProtoQuestData.Parser, new[]{ "DayProgressRender", "DayProgressLogic", "QuestFinished", "QuestProcessing", "IsDayPrizeUsed", "ScreenplayInterrupt", "QuestStats", "MemoryPieces" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::Protocol.ProtoRepairData), global::Protocol.ProtoRepairData.Parser, new[]{ "RepairID", "LastIndex", "BuyFlag" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::Protocol.LoginInfo), global::Protocol.LoginInfo.Parser, new[]{ "LoginId", "DeviceId", "Level", "Gold", "MailRead", "OsdkUserId" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::Protocol.DataRequest), global::Protocol.DataRequest.Parser, new[]{ "UDID", "DeviceId", "LoginId", "UData", "QData", "MailRead", "RData" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::Protocol.LoginResponse), global::Protocol.LoginResponse.Parser, new[]{ "ReturnCode", "RecentDeviceId", "UDID", "UData", "QData", "LoginId", "Mails", "ABTestId", "RData" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::Protocol.MailData), global::Protocol.MailData.Parser, new[]{ "NeedPush", "Id", "Title", "Sender", "Content", "Items", "IsRead", "Date", "Time", "ExpiryTime", "GreetingWords" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::Protocol.UserQuestionData), global::Protocol.UserQuestionData.Parser, new[]{ "UDID", "Content", "Title" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::Protocol.CommonRequest), global::Protocol.CommonRequest.Parser, new[]{ "UDID" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::Protocol.ResponseMail), global::Protocol.ResponseMail.Parser, new[]{ "ReturnCode", "Mails" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::Protocol.AthenaLoginVerify), global::Protocol.AthenaLoginVerify.Parser, new[]{ "LoginTicket" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::Protocol.ResponseALoginVerify), global::Protocol.ResponseALoginVerify.Parser, new[]{ "ReturnCode" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::Protocol.PayOrder), global::Protocol.PayOrder.Parser, new[]{ "OrderId", "ProductId", "Amount" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::Protocol.AthenaPayResult), global::Protocol.AthenaPayResult.Parser, new[]{ "OrderInfo" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::Protocol.ResponseAPayResult), global::Protocol.ResponseAPayResult.Parser, new[]{ "ReturnCode", "OrderInfo" }, null, null, null)
          }));
    }
    #endregion
  }

}

#endregion Designer generated code
