/*
 * Wraps a single PayOrder as field 1 of a protobuf message. A null reference, not a default value,
 * marks the nested order as absent: a null orderInfo_ is left out on write, while an empty but
 * non-null PayOrder is still written as a tag followed by a zero length. Copying, equality,
 * hashing and merging all recurse into the nested PayOrder's own methods, and unrecognized tags
 * are carried in _unknownFields.
 */
namespace Protocol {
  public sealed class AthenaPayResult : Google.Protobuf.IMessage<AthenaPayResult> {
    private static readonly Google.Protobuf.MessageParser<AthenaPayResult> _parser = new Google.Protobuf.MessageParser<AthenaPayResult>(() => new AthenaPayResult());
    private Google.Protobuf.UnknownFieldSet _unknownFields;

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.MessageParser<AthenaPayResult> Parser { get { return _parser; } }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      get { return LoginAccountReflection.Descriptor.MessageTypes[15]; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AthenaPayResult() {
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AthenaPayResult(AthenaPayResult other) : this() {
      // The nested order is cloned, so later edits to the copy's OrderInfo never reach the source
      // message.
      OrderInfo = other.orderInfo_ != null ? other.OrderInfo.Clone() : null;
      _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AthenaPayResult Clone() {
      return new AthenaPayResult(this);
    }

    public const int OrderInfoFieldNumber = 1;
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
      return Equals(other as AthenaPayResult);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AthenaPayResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The static object.Equals treats two nulls as equal and otherwise calls PayOrder.Equals,
      // which compares field by field.
      if (!Equals(OrderInfo, other.OrderInfo)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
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
      if (orderInfo_ != null) {
        output.WriteRawTag(10);
        // WriteMessage writes the nested size as a varint before the body, which is why
        // PayOrder.CalculateSize must agree with PayOrder.WriteTo.
        output.WriteMessage(OrderInfo);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (orderInfo_ != null) {
        // The 1 is the tag byte; ComputeMessageSize adds the length prefix and the nested body.
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(OrderInfo);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AthenaPayResult other) {
      if (other == null) {
        return;
      }
      if (other.orderInfo_ != null) {
        // The nested order is merged into, not replaced: an existing order keeps any fields that
        // other's order leaves at default.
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
          case 10: {
            // When field 1 appears more than once, each occurrence merges into the same PayOrder,
            // so a later occurrence wins only for the fields it sets.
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
