/*
 * Defines two wire messages, UserItem and QuestInfo, that carry integer, string and boolean fields
 * in the protobuf binary format. Each class reads itself from a CodedInputStream through MergeFrom
 * and writes itself through WriteTo. CalculateSize reports the encoded length and must agree byte
 * for byte with what WriteTo emits. Fields holding their default value (0, false or an empty
 * string) are skipped on write, so a reader cannot tell a default field from an absent one. Tags a
 * class has no case for are kept in _unknownFields and written back out, and each Descriptor
 * property finds its schema by position in LoginAccountReflection.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protocol {
#region Messages
public sealed class UserItem : pb::IMessage<UserItem> {
  /// <summary>
  /// One shared parser for the type; its factory returns a fresh, empty UserItem for every parse,
  /// so parsed instances never share field state.
  /// </summary>
  private static readonly pb::MessageParser<UserItem> _parser = new pb::MessageParser<UserItem>(() => new UserItem());
  /// <summary>
  /// Holds fields read from the wire whose tags this type has no case for. It stays null until the
  /// first such field arrives, and each method below checks it or passes it along so those bytes
  /// survive a read-then-write round trip.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UserItem() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UserItem(UserItem other) : this() {
    // The two ints are copied by value, while the unknown field set is cloned rather than shared
    // by reference with the source instance.
    itemId_ = other.itemId_;
    quantity_ = other.quantity_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<UserItem> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // MessageTypes[0] is correct only while UserItem stays first among the messages registered in
    // LoginAccountReflection; reordering that list would give this class another type's schema.
    get { return global::Protocol.LoginAccountReflection.Descriptor.MessageTypes[0]; }
  }

  /// <summary>Field number for the "ItemId" field.</summary>
  public const int ItemIdFieldNumber = 1;
  private int itemId_;

  /// <summary>Field number for the "Quantity" field.</summary>
  public const int QuantityFieldNumber = 2;
  private int quantity_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UserItem Clone() {
    return new UserItem(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ItemId {
    get { return itemId_; }
    set {
      itemId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Quantity {
    get { return quantity_; }
    set {
      quantity_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as UserItem);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(UserItem other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (ItemId != other.ItemId) return false;
    if (Quantity != other.Quantity) return false;
    // Unknown fields take part in equality, so two items with equal ItemId and Quantity but
    // different unrecognised data are not equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Starts from 1 and XORs in only non-default fields, so a field set to its default hashes the
    // same as an unset one, which matches Equals. Because XOR ignores order, ItemId 3 with
    // Quantity 5 gives 1 ^ 3 ^ 5, the same hash as ItemId 5 with Quantity 3.
    if (ItemId != 0) hash ^= ItemId.GetHashCode();
    if (Quantity != 0) hash ^= Quantity.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (ItemId != 0) {
      // Raw tag 8 is field number 1 shifted left three bits with wire type 0 (varint): (1 << 3) |
      // 0 = 8. Field 2 below gives (2 << 3) | 0 = 16.
      output.WriteRawTag(8);
      output.WriteInt32(ItemId);
    }
    if (Quantity != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(Quantity);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (ItemId != 0) {
      // Each present field costs one tag byte plus its varint length; a single tag byte is enough
      // because field numbers up to 15 encode in one byte. For example, ItemId 5 and Quantity 300
      // give (1 + 1) + (1 + 2) = 5 bytes, while a negative int32 takes a 10-byte varint.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ItemId);
    }
    if (Quantity != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Quantity);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(UserItem other) {
    if (other == null) {
      return;
    }
    // Only non-default values overwrite, so a merge can set a field but never clear it back to 0.
    // Merging an item whose Quantity is 0 leaves the current Quantity in place.
    if (other.ItemId != 0) {
      ItemId = other.ItemId;
    }
    if (other.Quantity != 0) {
      Quantity = other.Quantity;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop. A field that appears twice
    // is assigned twice, so the last occurrence wins.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag without a case is stored rather than rejected, including a known field number
          // sent with a different wire type, because the tag value includes the wire type.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          ItemId = input.ReadInt32();
          break;
        }
        case 16: {
          Quantity = input.ReadInt32();
          break;
        }
      }
    }
  }
}

public sealed class QuestInfo : pb::IMessage<QuestInfo> {
  private static readonly pb::MessageParser<QuestInfo> _parser = new pb::MessageParser<QuestInfo>(() => new QuestInfo());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public QuestInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public QuestInfo(QuestInfo other) : this() {
    index_ = other.index_;
    newIndex_ = other.newIndex_;
    questID_ = other.questID_;
    isShowing_ = other.isShowing_;
    isDestroying_ = other.isDestroying_;
    chainQuestFinishIndex_ = other.chainQuestFinishIndex_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<QuestInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 1 ties QuestInfo to the second message registered in LoginAccountReflection.
    get { return global::Protocol.LoginAccountReflection.Descriptor.MessageTypes[1]; }
  }

  /// <summary>Field number for the "Index" field.</summary>
  public const int IndexFieldNumber = 1;
  private int index_;

  /// <summary>Field number for the "NewIndex" field.</summary>
  public const int NewIndexFieldNumber = 2;
  private int newIndex_;

  /// <summary>Field number for the "QuestID" field.</summary>
  public const int QuestIDFieldNumber = 3;
  /// <summary>
  /// Starts as the empty string and the setter refuses null, so the Length tests below never meet a
  /// null reference.
  /// </summary>
  private string questID_ = "";

  /// <summary>Field number for the "IsShowing" field.</summary>
  public const int IsShowingFieldNumber = 4;
  private bool isShowing_;

  /// <summary>Field number for the "IsDestroying" field.</summary>
  public const int IsDestroyingFieldNumber = 5;
  private bool isDestroying_;

  /// <summary>Field number for the "ChainQuestFinishIndex" field.</summary>
  public const int ChainQuestFinishIndexFieldNumber = 6;
  private int chainQuestFinishIndex_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public QuestInfo Clone() {
    return new QuestInfo(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Index {
    get { return index_; }
    set {
      index_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int NewIndex {
    get { return newIndex_; }
    set {
      newIndex_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string QuestID {
    get { return questID_; }
    set {
      // CheckNotNull throws ArgumentNullException for null, so callers must pass the empty string
      // to mean no quest ID.
      questID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsShowing {
    get { return isShowing_; }
    set {
      isShowing_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsDestroying {
    get { return isDestroying_; }
    set {
      isDestroying_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ChainQuestFinishIndex {
    get { return chainQuestFinishIndex_; }
    set {
      chainQuestFinishIndex_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as QuestInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(QuestInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Index != other.Index) return false;
    if (NewIndex != other.NewIndex) return false;
    if (QuestID != other.QuestID) return false;
    if (IsShowing != other.IsShowing) return false;
    if (IsDestroying != other.IsDestroying) return false;
    if (ChainQuestFinishIndex != other.ChainQuestFinishIndex) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (Index != 0) hash ^= Index.GetHashCode();
    if (NewIndex != 0) hash ^= NewIndex.GetHashCode();
    if (QuestID.Length != 0) hash ^= QuestID.GetHashCode();
    if (IsShowing != false) hash ^= IsShowing.GetHashCode();
    if (IsDestroying != false) hash ^= IsDestroying.GetHashCode();
    if (ChainQuestFinishIndex != 0) hash ^= ChainQuestFinishIndex.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Index != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Index);
    }
    if (NewIndex != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(NewIndex);
    }
    if (QuestID.Length != 0) {
      // Tag 26 is field 3 with wire type 2, (3 << 3) | 2, which means a length prefix followed by
      // the UTF-8 bytes. The bool fields use tags 32 and 40, and field 6 uses 48.
      output.WriteRawTag(26);
      output.WriteString(QuestID);
    }
    if (IsShowing != false) {
      output.WriteRawTag(32);
      output.WriteBool(IsShowing);
    }
    if (IsDestroying != false) {
      output.WriteRawTag(40);
      output.WriteBool(IsDestroying);
    }
    if (ChainQuestFinishIndex != 0) {
      output.WriteRawTag(48);
      output.WriteInt32(ChainQuestFinishIndex);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Index != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Index);
    }
    if (NewIndex != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(NewIndex);
    }
    if (QuestID.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(QuestID);
    }
    if (IsShowing != false) {
      // A true bool always encodes as the single varint byte 1, so its cost is fixed at one tag
      // byte plus one value byte.
      size += 1 + 1;
    }
    if (IsDestroying != false) {
      size += 1 + 1;
    }
    if (ChainQuestFinishIndex != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ChainQuestFinishIndex);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(QuestInfo other) {
    if (other == null) {
      return;
    }
    if (other.Index != 0) {
      Index = other.Index;
    }
    if (other.NewIndex != 0) {
      NewIndex = other.NewIndex;
    }
    // As in UserItem, only non-empty or non-default values are copied across, so a merge cannot
    // turn IsShowing back to false or QuestID back to empty.
    if (other.QuestID.Length != 0) {
      QuestID = other.QuestID;
    }
    if (other.IsShowing != false) {
      IsShowing = other.IsShowing;
    }
    if (other.IsDestroying != false) {
      IsDestroying = other.IsDestroying;
    }
    if (other.ChainQuestFinishIndex != 0) {
      ChainQuestFinishIndex = other.ChainQuestFinishIndex;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          Index = input.ReadInt32();
          break;
        }
        case 16: {
          NewIndex = input.ReadInt32();
          break;
        }
        case 26: {
          QuestID = input.ReadString();
          break;
        }
        case 32: {
          IsShowing = input.ReadBool();
          break;
        }
        case 40: {
          IsDestroying = input.ReadBool();
          break;
        }
        case 48: {
          ChainQuestFinishIndex = input.ReadInt32();
          break;
        }
      }
    }
  }
}

#endregion

}

#endregion Designer generated code
