/// <summary>
/// The value is the index into HoldingManager.holdItemPrefabs, so the order follows that field's
/// tooltip. FinalLangos, FinalParek and other have no prefab.
/// </summary>
public enum ItemType
{
    DoughBall, DoughRaw, DoughDone, DoughBurn,
    Cheese, Mayo, Ketchup, Parek,
    RohlikRaw, RohlikHole, RohlikDone,
    Cup, CupBez, CupMal, CupPiv,
    Mustard,
    FinalLangos, FinalParek, other
}
