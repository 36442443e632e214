/// <summary>
/// Payload parsed from original json
/// </summary>
public class PurchasePayload {
  public PurchasePayload(string json, string signature) {
    this.Json = json;
    Signature = signature;
    ParsedJson = LitJson.JsonMapper.ToObject<PayloadJSON>(this.Json);
  }

  public PayloadJSON ParsedJson { get; private set; }

  public string Json { get; private set; }

  public string Signature { get; private set; }
}

/// <summary>
/// Payload json object parsed (from google play payload json)
/// </summary>
public class PayloadJSON {
  public string productId;
  public string orderId;
  public string purchaseToken;
  public string packageName;
  public long purchaseTime;
  public int purchaseState;
}
