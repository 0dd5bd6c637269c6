#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages

namespace Protocol {

  /// <summary>
  /// 用户数据
  /// </summary>
  public sealed class ProtoUserData : pb::IMessage<ProtoUserData>, pb::IDeepCloneable<ProtoUserData> {
    /// <summary>
    /// Shared parser whose factory makes an empty ProtoUserData; parsing then runs
    /// MergeFrom(CodedInputStream) on that fresh instance, so every parse starts from defaults.
    /// </summary>
    private static readonly pb::MessageParser<ProtoUserData> _parser = new pb::MessageParser<ProtoUserData>(() => new ProtoUserData());
    /// <summary>
    /// Holds fields read from input whose tags this class does not recognise. It stays null until
    /// the first such field arrives, and WriteTo and CalculateSize include it, so data from a newer
    /// schema survives a read-then-write round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    public static pb::MessageParser<ProtoUserData> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Index 2 is this message's position among the message types of the LoginAccountReflection
      // descriptor, which reflection-based code such as JsonFormatter reads.
      get { return global::Protocol.LoginAccountReflection.Descriptor.MessageTypes[2]; }
    }

    /// <summary>
    /// Explicit interface member, so code holding an IMessage gets the same static descriptor.
    /// </summary>
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public ProtoUserData() {
    }

    /// <summary>
    /// Copy constructor behind Clone. Ints, bool and strings are assigned directly, since strings
    /// are immutable. Each RepeatedField is cloned so the copy's lists can change without touching
    /// the source, and cloning Items deep-copies each UserItem because RepeatedField.Clone clones
    /// deep-cloneable elements.
    /// </summary>
    public ProtoUserData(ProtoUserData other) : this() {
      level_ = other.level_;
      chapter_ = other.chapter_;
      star_ = other.star_;
      gold_ = other.gold_;
      heart_ = other.heart_;
      day_ = other.day_;
      lifeRecoverStartTime_ = other.lifeRecoverStartTime_;
      items_ = other.items_.Clone();
      userName_ = other.userName_;
      finishedTutorials_ = other.finishedTutorials_.Clone();
      bonusLevelUnlocked_ = other.bonusLevelUnlocked_.Clone();
      bonusLevelFinished_ = other.bonusLevelFinished_.Clone();
      isNewUser_ = other.isNewUser_;
      // A source with no unknown fields has a null set here, and the copy also ends up with none.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Returns an independent deep copy; editing its lists or nested items leaves this instance
    /// unchanged.
    /// </summary>
    public ProtoUserData Clone() {
      return new ProtoUserData(this);
    }

    /// <summary>Field number for the "level" field.</summary>
    public const int LevelFieldNumber = 1;
    private int level_;
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    /// <summary>Field number for the "chapter" field.</summary>
    public const int ChapterFieldNumber = 2;
    /// <summary>
    /// Strings start as empty, not null, so the Length tests in WriteTo, CalculateSize and
    /// MergeFrom never meet null. The setter keeps that rule by throwing ArgumentNullException on
    /// null.
    /// </summary>
    private string chapter_ = "";
    public string Chapter {
      get { return chapter_; }
      set {
        chapter_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "star" field.</summary>
    public const int StarFieldNumber = 3;
    private int star_;
    public int Star {
      get { return star_; }
      set {
        star_ = value;
      }
    }

    /// <summary>Field number for the "gold" field.</summary>
    public const int GoldFieldNumber = 4;
    private int gold_;
    public int Gold {
      get { return gold_; }
      set {
        gold_ = value;
      }
    }

    /// <summary>Field number for the "heart" field.</summary>
    public const int HeartFieldNumber = 5;
    private int heart_;
    public int Heart {
      get { return heart_; }
      set {
        heart_ = value;
      }
    }

    /// <summary>Field number for the "day" field.</summary>
    public const int DayFieldNumber = 6;
    private int day_;
    public int Day {
      get { return day_; }
      set {
        day_ = value;
      }
    }

    /// <summary>Field number for the "lifeRecoverStartTime" field.</summary>
    public const int LifeRecoverStartTimeFieldNumber = 7;
    private int lifeRecoverStartTime_;
    public int LifeRecoverStartTime {
      get { return lifeRecoverStartTime_; }
      set {
        lifeRecoverStartTime_ = value;
      }
    }

    /// <summary>Field number for the "items" field.</summary>
    public const int ItemsFieldNumber = 8;
    /// <summary>
    /// Tag 66 is field 8 times 8 plus wire type 2 (8*8+2=66), because each UserItem is written as a
    /// length-prefixed embedded message.
    /// </summary>
    private static readonly pb::FieldCodec<global::Protocol.UserItem> _repeated_items_codec
        = pb::FieldCodec.ForMessage(66, global::Protocol.UserItem.Parser);
    /// <summary>
    /// Repeated fields are readonly with no setter; callers edit the contents in place, and Clone,
    /// Equals and MergeFrom rely on the list instance never being replaced.
    /// </summary>
    private readonly pbc::RepeatedField<global::Protocol.UserItem> items_ = new pbc::RepeatedField<global::Protocol.UserItem>();
    /// <summary>
    ///需要更新的物品
    /// </summary>
    public pbc::RepeatedField<global::Protocol.UserItem> Items {
      get { return items_; }
    }

    /// <summary>Field number for the "userName" field.</summary>
    public const int UserNameFieldNumber = 9;
    private string userName_ = "";
    public string UserName {
      get { return userName_; }
      set {
        userName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "finishedTutorials" field.</summary>
    public const int FinishedTutorialsFieldNumber = 10;
    /// <summary>
    /// Tag 82 is 10*8+2, so FinishedTutorials is written packed: one tag and length prefix followed
    /// by all the ints as varints.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_finishedTutorials_codec
        = pb::FieldCodec.ForInt32(82);
    private readonly pbc::RepeatedField<int> finishedTutorials_ = new pbc::RepeatedField<int>();
    public pbc::RepeatedField<int> FinishedTutorials {
      get { return finishedTutorials_; }
    }

    /// <summary>Field number for the "bonusLevelUnlocked" field.</summary>
    public const int BonusLevelUnlockedFieldNumber = 11;
    /// <summary>
    /// Tag 90 is 11*8+2. Strings cannot be packed, so each entry gets its own tag and length
    /// prefix; tag 98 below follows the same rule for field 12 (12*8+2).
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_bonusLevelUnlocked_codec
        = pb::FieldCodec.ForString(90);
    private readonly pbc::RepeatedField<string> bonusLevelUnlocked_ = new pbc::RepeatedField<string>();
    public pbc::RepeatedField<string> BonusLevelUnlocked {
      get { return bonusLevelUnlocked_; }
    }

    /// <summary>Field number for the "bonusLevelFinished" field.</summary>
    public const int BonusLevelFinishedFieldNumber = 12;
    private static readonly pb::FieldCodec<string> _repeated_bonusLevelFinished_codec
        = pb::FieldCodec.ForString(98);
    private readonly pbc::RepeatedField<string> bonusLevelFinished_ = new pbc::RepeatedField<string>();
    public pbc::RepeatedField<string> BonusLevelFinished {
      get { return bonusLevelFinished_; }
    }

    /// <summary>Field number for the "isNewUser" field.</summary>
    public const int IsNewUserFieldNumber = 13;
    /// <summary>
    /// False is the default and is never written, so a reader cannot tell an explicit false from an
    /// absent field.
    /// </summary>
    private bool isNewUser_;
    public bool IsNewUser {
      get { return isNewUser_; }
      set {
        isNewUser_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as ProtoUserData);
    }

    /// <summary>
    /// Compares fields in field-number order. Repeated fields must match in count and element
    /// order, and the unknown fields must match too, so two messages with the same known data but
    /// different unrecognised fields are unequal.
    /// </summary>
    public bool Equals(ProtoUserData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Level != other.Level) return false;
      if (Chapter != other.Chapter) return false;
      if (Star != other.Star) return false;
      if (Gold != other.Gold) return false;
      if (Heart != other.Heart) return false;
      if (Day != other.Day) return false;
      if (LifeRecoverStartTime != other.LifeRecoverStartTime) return false;
      if(!items_.Equals(other.items_)) return false;
      if (UserName != other.UserName) return false;
      if(!finishedTutorials_.Equals(other.finishedTutorials_)) return false;
      if(!bonusLevelUnlocked_.Equals(other.bonusLevelUnlocked_)) return false;
      if(!bonusLevelFinished_.Equals(other.bonusLevelFinished_)) return false;
      if (IsNewUser != other.IsNewUser) return false;
      // The static object.Equals treats two null sets as equal, so messages that never saw unknown
      // fields pass this last check.
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Starts at 1 and XORs in each scalar's hash only when the scalar differs from its default,
    /// matching Equals so that equal messages hash equal. XOR cancels repeats: Star=5 and Gold=5
    /// both contribute 5, and 1^5^5 gives back 1.
    /// </summary>
    public override int GetHashCode() {
      int hash = 1;
      if (Level != 0) hash ^= Level.GetHashCode();
      if (Chapter.Length != 0) hash ^= Chapter.GetHashCode();
      if (Star != 0) hash ^= Star.GetHashCode();
      if (Gold != 0) hash ^= Gold.GetHashCode();
      if (Heart != 0) hash ^= Heart.GetHashCode();
      if (Day != 0) hash ^= Day.GetHashCode();
      if (LifeRecoverStartTime != 0) hash ^= LifeRecoverStartTime.GetHashCode();
      hash ^= items_.GetHashCode();
      if (UserName.Length != 0) hash ^= UserName.GetHashCode();
      hash ^= finishedTutorials_.GetHashCode();
      hash ^= bonusLevelUnlocked_.GetHashCode();
      hash ^= bonusLevelFinished_.GetHashCode();
      if (IsNewUser != false) hash ^= IsNewUser.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      // Returns the message as JSON text for logging and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes only non-default scalars, then appends unknown fields last. Each raw tag is the field
    /// number times 8 plus the wire type: Level is 1*8+0=8, Chapter is 2*8+2=18, and IsNewUser is
    /// 13*8+0=104. The bytes must match CalculateSize exactly, because buffers are sized from it.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Level != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Level);
      }
      if (Chapter.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Chapter);
      }
      if (Star != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Star);
      }
      if (Gold != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Gold);
      }
      if (Heart != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(Heart);
      }
      if (Day != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(Day);
      }
      if (LifeRecoverStartTime != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(LifeRecoverStartTime);
      }
      // RepeatedField.WriteTo writes nothing for an empty list, so repeated fields need no default
      // check.
      items_.WriteTo(output, _repeated_items_codec);
      if (UserName.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(UserName);
      }
      finishedTutorials_.WriteTo(output, _repeated_finishedTutorials_codec);
      bonusLevelUnlocked_.WriteTo(output, _repeated_bonusLevelUnlocked_codec);
      bonusLevelFinished_.WriteTo(output, _repeated_bonusLevelFinished_codec);
      if (IsNewUser != false) {
        output.WriteRawTag(104);
        output.WriteBool(IsNewUser);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Mirrors WriteTo and returns the byte count. Every field number here is below 16, so each tag
    /// fits in one byte. For example, Level=300 costs 1+2=3 bytes, while a negative int32 costs
    /// 1+10 because ComputeInt32Size sign-extends it to 64 bits.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
      }
      if (Chapter.Length != 0) {
        // ComputeStringSize counts the UTF-8 bytes plus their length prefix, so Chapter "abc"
        // costs 1 tag + 1 length + 3 = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Chapter);
      }
      if (Star != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Star);
      }
      if (Gold != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Gold);
      }
      if (Heart != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Heart);
      }
      if (Day != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Day);
      }
      if (LifeRecoverStartTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LifeRecoverStartTime);
      }
      size += items_.CalculateSize(_repeated_items_codec);
      if (UserName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(UserName);
      }
      size += finishedTutorials_.CalculateSize(_repeated_finishedTutorials_codec);
      size += bonusLevelUnlocked_.CalculateSize(_repeated_bonusLevelUnlocked_codec);
      size += bonusLevelFinished_.CalculateSize(_repeated_bonusLevelFinished_codec);
      if (IsNewUser != false) {
        // One tag byte plus one byte for the bool value.
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Overlays other onto this instance, and a null other is ignored. A scalar or string is copied
    /// only when it is non-default in other, so a merge can never reset a field to 0, empty or
    /// false. Repeated fields are appended to, not replaced.
    /// </summary>
    public void MergeFrom(ProtoUserData other) {
      if (other == null) {
        return;
      }
      if (other.Level != 0) {
        Level = other.Level;
      }
      if (other.Chapter.Length != 0) {
        Chapter = other.Chapter;
      }
      if (other.Star != 0) {
        Star = other.Star;
      }
      if (other.Gold != 0) {
        Gold = other.Gold;
      }
      if (other.Heart != 0) {
        Heart = other.Heart;
      }
      if (other.Day != 0) {
        Day = other.Day;
      }
      if (other.LifeRecoverStartTime != 0) {
        LifeRecoverStartTime = other.LifeRecoverStartTime;
      }
      // Appends other's items after the existing ones; duplicates are kept.
      items_.Add(other.items_);
      if (other.UserName.Length != 0) {
        UserName = other.UserName;
      }
      finishedTutorials_.Add(other.finishedTutorials_);
      bonusLevelUnlocked_.Add(other.bonusLevelUnlocked_);
      bonusLevelFinished_.Add(other.bonusLevelFinished_);
      if (other.IsNewUser != false) {
        IsNewUser = other.IsNewUser;
      }
      // Combines both unknown-field sets, creating one when this side had none.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of input. A known tag assigns its scalar, so a
    /// repeated scalar keeps its last value, or appends to a list. Any other tag, including a known
    /// field number arriving with an unexpected wire type, is kept in _unknownFields rather than
    /// rejected.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch (tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            Level = input.ReadInt32();
            break;
          }
          case 18: {
            Chapter = input.ReadString();
            break;
          }
          case 24: {
            Star = input.ReadInt32();
            break;
          }
          case 32: {
            Gold = input.ReadInt32();
            break;
          }
          case 40: {
            Heart = input.ReadInt32();
            break;
          }
          case 48: {
            Day = input.ReadInt32();
            break;
          }
          case 56: {
            LifeRecoverStartTime = input.ReadInt32();
            break;
          }
          case 66: {
            // Each tag-66 entry is one length-prefixed UserItem, parsed with UserItem.Parser and
            // appended.
            items_.AddEntriesFrom(input, _repeated_items_codec);
            break;
          }
          case 74: {
            UserName = input.ReadString();
            break;
          }
          // Accepts both encodings of field 10: 82 for a packed block and 80 (10*8+0) for one
          // varint per tag. AddEntriesFrom checks the wire type and reads either form.
          case 82:
          case 80: {
            finishedTutorials_.AddEntriesFrom(input, _repeated_finishedTutorials_codec);
            break;
          }
          case 90: {
            bonusLevelUnlocked_.AddEntriesFrom(input, _repeated_bonusLevelUnlocked_codec);
            break;
          }
          case 98: {
            bonusLevelFinished_.AddEntriesFrom(input, _repeated_bonusLevelFinished_codec);
            break;
          }
          case 104: {
            IsNewUser = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// 每日任务数据
  /// </summary>
  public sealed class ProtoQuestData : pb::IMessage<ProtoQuestData>, pb::IDeepCloneable<ProtoQuestData> {
    /// <summary>
    /// Shared parser building empty ProtoQuestData instances that are then filled by
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<ProtoQuestData> _parser = new pb::MessageParser<ProtoQuestData>(() => new ProtoQuestData());
    private pb::UnknownFieldSet _unknownFields;
    public static pb::MessageParser<ProtoQuestData> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Index 3 is this message's position among the message types of the LoginAccountReflection
      // descriptor.
      get { return global::Protocol.LoginAccountReflection.Descriptor.MessageTypes[3]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public ProtoQuestData() {
    }

    /// <summary>
    /// Copy constructor behind Clone. The string lists and MemoryPieces are cloned, and QuestStats
    /// clones each QuestInfo, so the copy shares no mutable list with the source.
    /// </summary>
    public ProtoQuestData(ProtoQuestData other) : this() {
      dayProgressRender_ = other.dayProgressRender_;
      dayProgressLogic_ = other.dayProgressLogic_;
      questFinished_ = other.questFinished_.Clone();
      questProcessing_ = other.questProcessing_.Clone();
      isDayPrizeUsed_ = other.isDayPrizeUsed_;
      screenplayInterrupt_ = other.screenplayInterrupt_;
      questStats_ = other.questStats_.Clone();
      memoryPieces_ = other.memoryPieces_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    public ProtoQuestData Clone() {
      return new ProtoQuestData(this);
    }

    /// <summary>Field number for the "dayProgressRender" field.</summary>
    public const int DayProgressRenderFieldNumber = 1;
    /// <summary>
    /// The setter stores any float, with no clamp to the range the field comment gives.
    /// </summary>
    private float dayProgressRender_;
    /// <summary>
    /// 0-1日任务当前渲染进度
    /// </summary>
    public float DayProgressRender {
      get { return dayProgressRender_; }
      set {
        dayProgressRender_ = value;
      }
    }

    /// <summary>Field number for the "dayProgressLogic" field.</summary>
    public const int DayProgressLogicFieldNumber = 2;
    /// <summary>
    /// Neither this setter nor MergeFrom compares the value with DayProgressRender; code that sets
    /// these values must keep the ordering itself.
    /// </summary>
    private float dayProgressLogic_;
    /// <summary>
    /// 逻辑进度，必须大于等于渲染进度
    /// </summary>
    public float DayProgressLogic {
      get { return dayProgressLogic_; }
      set {
        dayProgressLogic_ = value;
      }
    }

    /// <summary>Field number for the "quest_finished" field.</summary>
    public const int QuestFinishedFieldNumber = 3;
    /// <summary>
    /// Tag 26 is 3*8+2 and questProcessing's tag 34 is 4*8+2, so each quest string carries its own
    /// tag and length.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_questFinished_codec
        = pb::FieldCodec.ForString(26);
    private readonly pbc::RepeatedField<string> questFinished_ = new pbc::RepeatedField<string>();
    /// <summary>
    /// 今日已完成任务
    /// </summary>
    public pbc::RepeatedField<string> QuestFinished {
      get { return questFinished_; }
    }

    /// <summary>Field number for the "quest_processing" field.</summary>
    public const int QuestProcessingFieldNumber = 4;
    private static readonly pb::FieldCodec<string> _repeated_questProcessing_codec
        = pb::FieldCodec.ForString(34);
    private readonly pbc::RepeatedField<string> questProcessing_ = new pbc::RepeatedField<string>();
    /// <summary>
    /// 当前进行中任务
    /// </summary>
    public pbc::RepeatedField<string> QuestProcessing {
      get { return questProcessing_; }
    }

    /// <summary>Field number for the "isDayPrizeUsed" field.</summary>
    public const int IsDayPrizeUsedFieldNumber = 5;
    private bool isDayPrizeUsed_;
    /// <summary>
    ///日任务奖励
    /// </summary>
    public bool IsDayPrizeUsed {
      get { return isDayPrizeUsed_; }
      set {
        isDayPrizeUsed_ = value;
      }
    }

    /// <summary>Field number for the "screenplayInterrupt" field.</summary>
    public const int ScreenplayInterruptFieldNumber = 6;
    private string screenplayInterrupt_ = "";
    public string ScreenplayInterrupt {
      get { return screenplayInterrupt_; }
      set {
        screenplayInterrupt_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "questStats" field.</summary>
    public const int QuestStatsFieldNumber = 7;
    /// <summary>
    /// Tag 58 is 7*8+2; each QuestInfo is written as an embedded length-prefixed message.
    /// </summary>
    private static readonly pb::FieldCodec<global::Protocol.QuestInfo> _repeated_questStats_codec
        = pb::FieldCodec.ForMessage(58, global::Protocol.QuestInfo.Parser);
    private readonly pbc::RepeatedField<global::Protocol.QuestInfo> questStats_ = new pbc::RepeatedField<global::Protocol.QuestInfo>();
    /// <summary>
    /// 任务统计数据
    /// </summary>
    public pbc::RepeatedField<global::Protocol.QuestInfo> QuestStats {
      get { return questStats_; }
    }

    /// <summary>Field number for the "memoryPieces" field.</summary>
    public const int MemoryPiecesFieldNumber = 8;
    /// <summary>
    /// Tag 66 here is field 8 of this message written packed (8*8+2). Tag values only have meaning
    /// inside their own message, so this does not clash with ProtoUserData.Items.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_memoryPieces_codec
        = pb::FieldCodec.ForInt32(66);
    private readonly pbc::RepeatedField<int> memoryPieces_ = new pbc::RepeatedField<int>();
    /// <summary>
    /// 记忆碎片
    /// </summary>
    public pbc::RepeatedField<int> MemoryPieces {
      get { return memoryPieces_; }
    }

    public override bool Equals(object other) {
      return Equals(other as ProtoQuestData);
    }

    public bool Equals(ProtoQuestData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Floats compare by bit pattern rather than ==. NaN equals NaN when the bits match, and 0.0
      // and -0.0 count as different, which keeps Equals consistent with the bitwise hash below.
      if (!pb::Collections.ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(DayProgressRender, other.DayProgressRender)) return false;
      if (!pb::Collections.ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(DayProgressLogic, other.DayProgressLogic)) return false;
      if(!questFinished_.Equals(other.questFinished_)) return false;
      if(!questProcessing_.Equals(other.questProcessing_)) return false;
      if (IsDayPrizeUsed != other.IsDayPrizeUsed) return false;
      if (ScreenplayInterrupt != other.ScreenplayInterrupt) return false;
      if(!questStats_.Equals(other.questStats_)) return false;
      if(!memoryPieces_.Equals(other.memoryPieces_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    public override int GetHashCode() {
      int hash = 1;
      // Uses the same bitwise comparer as Equals, so float values that Equals accepts hash
      // identically.
      if (DayProgressRender != 0F) hash ^= pb::Collections.ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(DayProgressRender);
      if (DayProgressLogic != 0F) hash ^= pb::Collections.ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(DayProgressLogic);
      hash ^= questFinished_.GetHashCode();
      hash ^= questProcessing_.GetHashCode();
      if (IsDayPrizeUsed != false) hash ^= IsDayPrizeUsed.GetHashCode();
      if (ScreenplayInterrupt.Length != 0) hash ^= ScreenplayInterrupt.GetHashCode();
      hash ^= questStats_.GetHashCode();
      hash ^= memoryPieces_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Floats use wire type 5, fixed 32-bit: DayProgressRender's tag is 1*8+5=13 and
    /// DayProgressLogic's is 2*8+5=21. The != 0F test is false for -0.0 as well, so a negative zero
    /// is not written.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (DayProgressRender != 0F) {
        output.WriteRawTag(13);
        output.WriteFloat(DayProgressRender);
      }
      if (DayProgressLogic != 0F) {
        output.WriteRawTag(21);
        output.WriteFloat(DayProgressLogic);
      }
      questFinished_.WriteTo(output, _repeated_questFinished_codec);
      questProcessing_.WriteTo(output, _repeated_questProcessing_codec);
      if (IsDayPrizeUsed != false) {
        output.WriteRawTag(40);
        output.WriteBool(IsDayPrizeUsed);
      }
      if (ScreenplayInterrupt.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(ScreenplayInterrupt);
      }
      questStats_.WriteTo(output, _repeated_questStats_codec);
      memoryPieces_.WriteTo(output, _repeated_memoryPieces_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Each present float costs exactly 5 bytes, one tag byte and four fixed bytes, whatever its
    /// value; with both progress fields set this adds 10.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (DayProgressRender != 0F) {
        size += 1 + 4;
      }
      if (DayProgressLogic != 0F) {
        size += 1 + 4;
      }
      size += questFinished_.CalculateSize(_repeated_questFinished_codec);
      size += questProcessing_.CalculateSize(_repeated_questProcessing_codec);
      if (IsDayPrizeUsed != false) {
        size += 1 + 1;
      }
      if (ScreenplayInterrupt.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ScreenplayInterrupt);
      }
      size += questStats_.CalculateSize(_repeated_questStats_codec);
      size += memoryPieces_.CalculateSize(_repeated_memoryPieces_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// A progress value of 0, or false for IsDayPrizeUsed, in other leaves the current value in
    /// place. Quest lists, stats and pieces are appended, so merging the same data twice duplicates
    /// entries.
    /// </summary>
    public void MergeFrom(ProtoQuestData other) {
      if (other == null) {
        return;
      }
      if (other.DayProgressRender != 0F) {
        DayProgressRender = other.DayProgressRender;
      }
      if (other.DayProgressLogic != 0F) {
        DayProgressLogic = other.DayProgressLogic;
      }
      questFinished_.Add(other.questFinished_);
      questProcessing_.Add(other.questProcessing_);
      if (other.IsDayPrizeUsed != false) {
        IsDayPrizeUsed = other.IsDayPrizeUsed;
      }
      if (other.ScreenplayInterrupt.Length != 0) {
        ScreenplayInterrupt = other.ScreenplayInterrupt;
      }
      questStats_.Add(other.questStats_);
      memoryPieces_.Add(other.memoryPieces_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Same loop as ProtoUserData's parser. Floats are read as four fixed bytes, and unrecognised
    /// tags go to _unknownFields.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch (tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 13: {
            DayProgressRender = input.ReadFloat();
            break;
          }
          case 21: {
            DayProgressLogic = input.ReadFloat();
            break;
          }
          case 26: {
            questFinished_.AddEntriesFrom(input, _repeated_questFinished_codec);
            break;
          }
          case 34: {
            questProcessing_.AddEntriesFrom(input, _repeated_questProcessing_codec);
            break;
          }
          case 40: {
            IsDayPrizeUsed = input.ReadBool();
            break;
          }
          case 50: {
            ScreenplayInterrupt = input.ReadString();
            break;
          }
          case 58: {
            questStats_.AddEntriesFrom(input, _repeated_questStats_codec);
            break;
          }
          // 66 reads a packed block of varints, and 64 (8*8+0) reads one unpacked varint per tag;
          // both append to MemoryPieces.
          case 66:
          case 64: {
            memoryPieces_.AddEntriesFrom(input, _repeated_memoryPieces_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion


#endregion Designer generated code
