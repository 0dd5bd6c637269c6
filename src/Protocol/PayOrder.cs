/*
 * Holds one payment order as a protobuf message with three fields: order id (field 1, string),
 * product id (field 2, string) and amount (field 3, int32). WriteTo and CalculateSize walk the
 * fields in the same order and skip any field left at its default, so an order with empty ids and
 * a zero amount serializes to zero bytes. The two methods must stay in step, or an enclosing
 * message writes a wrong length prefix. Parsing goes through Parser or
 * MergeFrom(CodedInputStream), and tags not recognized here are kept in _unknownFields and written
 * back out unchanged.
 */
namespace Protocol {
  public sealed class PayOrder : Google.Protobuf.IMessage<PayOrder> {
    /// <summary>
    /// Shared parser whose factory makes an empty PayOrder for each parse, which
    /// MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly Google.Protobuf.MessageParser<PayOrder> _parser = new Google.Protobuf.MessageParser<PayOrder>(() => new PayOrder());
    private Google.Protobuf.UnknownFieldSet _unknownFields;

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.MessageParser<PayOrder> Parser { get { return _parser; } }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      get { return LoginAccountReflection.Descriptor.MessageTypes[14]; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PayOrder() {
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PayOrder(PayOrder other) : this() {
      orderId_ = other.orderId_;
      productId_ = other.productId_;
      amount_ = other.amount_;
      // Strings are immutable, so copying the references is enough; only the unknown-field set
      // gets its own copy, so the clone never shares it with the source.
      _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PayOrder Clone() {
      return new PayOrder(this);
    }

    public const int OrderIdFieldNumber = 1;
    private string orderId_ = "";
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OrderId {
      get { return orderId_; }
      set {
        // Null is rejected with ArgumentNullException; an absent value is the empty string, which
        // is also what serialization skips.
        orderId_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ProductIdFieldNumber = 2;
    private string productId_ = "";
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ProductId {
      get { return productId_; }
      set {
        productId_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int AmountFieldNumber = 3;
    private int amount_;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Amount {
      get { return amount_; }
      set {
        amount_ = value;
      }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as PayOrder);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(PayOrder other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (OrderId != other.OrderId) return false;
      if (ProductId != other.ProductId) return false;
      if (Amount != other.Amount) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Only non-default fields feed the XOR, matching how Equals compares them, so two messages
      // that compare equal hash the same.
      if (OrderId.Length != 0) hash ^= OrderId.GetHashCode();
      if (ProductId.Length != 0) hash ^= ProductId.GetHashCode();
      if (Amount != 0) hash ^= Amount.GetHashCode();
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
      if (OrderId.Length != 0) {
        // Tag 10 is field 1 with the length-delimited wire type: (1 << 3) | 2; the 18 below is (2
        // << 3) | 2.
        output.WriteRawTag(10);
        output.WriteString(OrderId);
      }
      if (ProductId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ProductId);
      }
      if (Amount != 0) {
        // Tag 24 is (3 << 3) | 0, a varint; a negative amount is sign-extended and takes ten
        // bytes.
        output.WriteRawTag(24);
        output.WriteInt32(Amount);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (OrderId.Length != 0) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(OrderId);
      }
      if (ProductId.Length != 0) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(ProductId);
      }
      if (Amount != 0) {
        // The 1 is the single tag byte; for example, Amount 300 encodes as a two-byte varint,
        // adding 3 to the size.
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Amount);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(PayOrder other) {
      if (other == null) {
        return;
      }
      // Only fields set in other are copied, so {OrderId "a", Amount 5} merged with {ProductId
      // "p"} becomes {"a", "p", 5}; a zero or empty value in other never clears a value here.
      if (other.OrderId.Length != 0) {
        OrderId = other.OrderId;
      }
      if (other.ProductId.Length != 0) {
        ProductId = other.ProductId;
      }
      if (other.Amount != 0) {
        Amount = other.Amount;
      }
      _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at end of input, which ends the loop; a field that appears twice keeps
      // its last value.
      while ((tag = input.ReadTag()) != 0) {
        switch (tag) {
          default:
            _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            OrderId = input.ReadString();
            break;
          }
          case 18: {
            ProductId = input.ReadString();
            break;
          }
          case 24: {
            Amount = input.ReadInt32();
            break;
          }
        }
      }
    }
  }
}
