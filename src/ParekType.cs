/// <summary>
/// P = parek, K = ketchup. Customers order only RohlikP and RohlikPK.
/// </summary>
public enum ParekType {Rohlik, RohlikP, RohlikPK}
