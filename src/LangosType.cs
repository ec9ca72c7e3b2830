/// <summary>
/// M = mayo, Ch = cheese, K = ketchup. PrepStation.ReturnLangosToPrep decodes the toppings from
/// this order.
/// </summary>
public enum LangosType {Langos, LangosCh, LangosChK, LangosK, LangosM, LangosMCh, LangosMChK, LangosMK}
