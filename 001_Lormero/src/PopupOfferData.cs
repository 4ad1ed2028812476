/// <summary>
/// Opt-in JSON object with no members, so it serializes as an empty object.
/// </summary>
[Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
public class PopupOfferData
{
    public PopupOfferData() { }
}
