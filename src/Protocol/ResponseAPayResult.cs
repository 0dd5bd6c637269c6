/*
 * Carries the answer to a payment: a return code (field 1, enum) and the order it concerns (field
 * 2, nested PayOrder). The code follows default-value rules, so a code of 0 is never written and
 * an absent code reads back as 0. The order follows the null-means-absent rule of the other
 * wrapper. A reader therefore cannot tell a code that was set to 0 from one that was never sent.
 */
namespace Protocol {
  public sealed class ResponseAPayResult : Google.Protobuf.IMessage<ResponseAPayResult> {
    private static readonly Google.Protobuf.MessageParser<ResponseAPayResult> _parser = new Google.Protobuf.MessageParser<ResponseAPayResult>(() => new ResponseAPayResult());
    private Google.Protobuf.UnknownFieldSet _unknownFields;

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.MessageParser<ResponseAPayResult> Parser { get { return _parser; } }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      get { return LoginAccountReflection.Descriptor.MessageTypes[16]; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResponseAPayResult() {
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResponseAPayResult(ResponseAPayResult other) : this() {
      // The enum is a value type and copies directly; the nested order is cloned so the two
      // messages never share it.
      returnCode_ = other.returnCode_;
      OrderInfo = other.orderInfo_ != null ? other.OrderInfo.Clone() : null;
      _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ResponseAPayResult Clone() {
      return new ResponseAPayResult(this);
    }

    public const int ReturnCodeFieldNumber = 1;
    /// <summary>
    /// Defaults to the enum's 0 value, which is also what an absent field parses to.
    /// </summary>
    private global::Protocol.Code returnCode_ = 0;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Protocol.Code ReturnCode {
      get { return returnCode_; }
      set {
        returnCode_ = value;
      }
    }

    public const int OrderInfoFieldNumber = 2;
    private global::Protocol.PayOrder orderInfo_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Protocol.PayOrder OrderInfo {
      get { return orderInfo_; }
      set {
        orderInfo_ = value;
      }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ResponseAPayResult);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ResponseAPayResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ReturnCode != other.ReturnCode) return false;
      if (!Equals(OrderInfo, other.OrderInfo)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (ReturnCode != 0) hash ^= ReturnCode.GetHashCode();
      if (orderInfo_ != null) hash ^= OrderInfo.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      if (ReturnCode != 0) {
        // Tag 8 is (1 << 3) | 0, a varint; the enum is written as its int value, so a negative
        // value takes ten bytes.
        output.WriteRawTag(8);
        output.WriteEnum((int) ReturnCode);
      }
      if (orderInfo_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(OrderInfo);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ReturnCode != 0) {
        // Must mirror the conditions in WriteTo exactly, or the length prefix is wrong when this
        // message is written as a nested message.
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeEnumSize((int) ReturnCode);
      }
      if (orderInfo_ != null) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(OrderInfo);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ResponseAPayResult other) {
      if (other == null) {
        return;
      }
      // A 0 code in other looks the same as an unset one, so it never overwrites a non-zero code
      // here.
      if (other.ReturnCode != 0) {
        ReturnCode = other.ReturnCode;
      }
      // Same merge-into behaviour as the order wrapper: a missing local order is first created
      // empty, then filled from other's.
      if (other.orderInfo_ != null) {
        if (orderInfo_ == null) {
          orderInfo_ = new global::Protocol.PayOrder();
        }
        OrderInfo.MergeFrom(other.OrderInfo);
      }
      _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch (tag) {
          default:
            _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // The raw number is cast without a range check, so a code the enum does not define is
            // kept as that number rather than dropped.
            returnCode_ = (global::Protocol.Code) input.ReadEnum();
            break;
          }
          case 18: {
            // Tag 18 is field 2, length-delimited; a repeated occurrence merges into the same
            // order instead of replacing it.
            if (orderInfo_ == null) {
              orderInfo_ = new global::Protocol.PayOrder();
            }
            input.ReadMessage(orderInfo_);
            break;
          }
        }
      }
    }
  }
}
